using UnityEngine;

public class scr_camera_misc : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
	
		// Clearing to the fog colour lets distant geometry fade into the background instead of a
		// mismatched sky.
		camera.backgroundColor = RenderSettings.fogColor;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void Main () {
	
	}
}
