/// <summary>
/// Fades this object's material in from transparent at 0.15 alpha per second, about 6.7 seconds to
/// full. It then clamps alpha to 1 and, after one more second, loads scene_snow.
/// </summary>
[System.Serializable]
public class scr_splashscreen : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Color c = renderer.material.color;
		c.a = 0;
		renderer.material.color = c;
	}
	
	public virtual void Update()
	{
		float a = renderer.material.color.a + 0.15F*UnityEngine.Time.deltaTime;
		UnityEngine.Color c = renderer.material.color;
		c.a = a;
		renderer.material.color = c;
		if(renderer.material.color.a > 1.0F)
		{	
			c = renderer.material.color;
			c.a = 1.0F;
			renderer.material.color = c;
			StartCoroutine(EndSplashScreen());
		}
	}
	
	public virtual System.Collections.IEnumerator EndSplashScreen()
	{
		yield return new UnityEngine.WaitForSeconds(1);
		UnityEngine.Application.LoadLevel("scene_snow");
	}
	
}
