/*
 * When a collider tagged enemy enters the player's trigger, freezes the player, starts the fade to
 * black, disables the player's collider and plays the death clip.
 */
using UnityEngine;

public class PlayerEnemyCollision : MonoBehaviour {

	public GameManager manager;
	public AudioClip deathSound;

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag.ToLower () == "enemy") {
			manager.SetPlayerMove(false);
			manager.FadeToBlack();
			manager.KillPlayer ();	
			manager.PlayPlayerSound(this.deathSound);
		}
	}
}
