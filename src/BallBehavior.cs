/*
 * When a collider tagged player, in any letter case, enters the trigger, plays this object's
 * sound, hides and disables the ball, and sets the inventory's baseball flag.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour {

	public GameObject key;
	public AudioSource source;
	public PlayerInventory inventory;

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag.ToLower() == "player")
		{
			source = this.GetComponent<AudioSource> (); 
			source.Play ();
			collider2D.enabled = false;
			renderer.enabled = false;
			
			inventory.hasBaseball = true;
		}
	}
}
