using UnityEngine;

public class scr_animate : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		// Plays the "Take 0010" clip at a fifth of its normal speed; Start throws if the legacy
		// Animation component has no clip by that name.
		animation["Take 0010"].speed = 0.2f;
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void Main () {
	
	}
}
