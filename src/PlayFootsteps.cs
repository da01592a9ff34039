/*
 * While the body has any velocity, starts a randomly chosen footstep clip whenever the audio
 * source is idle. Clips therefore play back to back during movement, and the current clip finishes
 * after the body stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayFootsteps : MonoBehaviour {

	public AudioSource source;
	public List<AudioClip> list;

	private System.Random rand;

	// Use this for initialization
	void Start () {
		source = this.GetComponent<AudioSource> ();
		rand = new System.Random ();
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 vect;
		vect = rigidbody2D.velocity;
		if (Mathf.Abs (vect.x) > 0f || Mathf.Abs (vect.y) > 0f) {
			if (!source.isPlaying) {
				// Next(Count) picks an index from 0 to Count - 1; an empty list makes this index
				// access throw.
				source.clip = list[rand.Next(list.Count)];
				source.Play ();
			}
		}
	}

	void FixedUpdate() {
	}
}
