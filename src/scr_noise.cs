using System;
using UnityEngine;

//noise for grass shadow (when the night is coming)
public class scr_noise : MonoBehaviour {
	
	public float scrollSpeed;
	
	public void Update () {
		// A new random speed each frame makes the offset jump around rather than scroll smoothly.
		scrollSpeed = UnityEngine.Random.Range(-0.5f, 0.5f);
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(offset, offset);
	}
	
	public void Main () {
	
	}
}
