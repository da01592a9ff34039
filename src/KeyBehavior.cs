/*
 * When a collider tagged player, in any letter case, enters the trigger, plays the assigned sound,
 * then hides and disables both the door and this key.
 */
using UnityEngine;

public class KeyBehavior : MonoBehaviour {

	public GameObject door;
	public AudioSource source;

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag.ToLower() == "player")
		{
			source.Play();
			door.renderer.enabled = false;
			door.collider2D.enabled = false;
			renderer.enabled = false;
			collider2D.enabled = false;
		}
	}
}
