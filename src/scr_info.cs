using UnityEngine;
//work with objects and info part.
public class scr_info : MonoBehaviour {
	
	public string obj_name = string.Empty;
	public string obj_info = string.Empty;
	/// <summary>
	/// Compared with the distance between transform positions, not to the ray hit point.
	/// </summary>
	public float obj_range;//object need to be in this range to show info
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void Main () {
		
	}
}
