using UnityEngine;

public class scr_creature_animation : MonoBehaviour {
	
	public object anim_state;
	
	// Use this for initialization
	public void Start () {
	
		// Slows the "walk" clip to 80% speed; the clip must exist on the legacy Animation
		// component or Start throws.
		animation["walk"].speed = 0.8f;
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void Main () {
	
	}
}
