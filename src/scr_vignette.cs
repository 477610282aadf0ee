[System.Serializable]
public class scr_vignette : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color color1 = UnityEngine.Color.red;
	
	public UnityEngine.Color color2 = UnityEngine.Color.blue;
	
	public float duration = 3.0F;
	
	public virtual void Update()
	{
		// Cycles the material color back and forth between color1 and color2, each way taking
		// duration seconds, e.g. at 4.5 s with duration 3, t is 0.5.
		float t = UnityEngine.Mathf.PingPong(UnityEngine.Time.time, duration) / duration;
		renderer.material.color = UnityEngine.Color.Lerp(color1, color2, t);
	}
	
}
