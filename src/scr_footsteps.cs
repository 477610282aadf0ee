using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//Plays random step sounds
public class scr_footsteps : MonoBehaviour {

	public AudioClip[] walkSounds; //the array of audio clips
	public float audioStepLength = 0.3f; //how many seconds for each public AudioClip
	
	//you can adjust these values in the inspector
	
	// Use this for initialization
	public void Start () {
		StartCoroutine(PlayStepSounds());
	}
	
	// Update is called once per frame
	public void Update () {

	}
	
	//play the sounds
	public IEnumerator PlayStepSounds() {
		CharacterController controller;//our player
		controller = (CharacterController)GetComponent(typeof(CharacterController)); //and we get the character controller for movement
		while(true){ //yield statements only work inside iterators, and are required for coroutines
			// The 0.3 speed threshold keeps small sliding or settling from triggering steps.
			if (controller.isGrounded && controller.velocity.magnitude > 0.3f){ //if the player is on the ground and moving faster than a certain velocity
				// An empty walkSounds array makes Range(0, 0) return 0 and the index throws.
				audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)]; audio.Play();
				// One clip per audioStepLength seconds, so this value sets the step rate rather
				// than clip length.
				yield return new UnityEngine.WaitForSeconds (audioStepLength); //causes the function to "sleep" for the amount of seconds specified by audioStepLength
			}
			else{ //otherwise do nothing
				yield return null; //returning null causes the function to "sleep" until the next frame
			}
		}
	}
	
	public void Main () {
		
	}
}
