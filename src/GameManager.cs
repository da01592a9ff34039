/*
 * Holds the player object and the speed modifier that enemies multiply into their step. It also
 * offers helpers that freeze the player, disable the player's collider, play a clip through the
 * player's audio source, start the overlay fade, and return the player's viewport position.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject Player;
	public float enemySpeedModifier = 1f;

	public void SetPlayerMove(bool val) {
		Player.GetComponent<PlayerMovement> ().canMove = val;
		if (!val)
			Player.rigidbody2D.velocity = Vector2.zero;
	}

	public void KillPlayer() {
		Player.GetComponent<Collider2D> ().enabled = false;
	}

	public void PlayPlayerSound(AudioClip clip) {
		Player.GetComponent<AudioSource> ().clip = clip;
		Player.GetComponent<AudioSource> ().Play ();
	}

	public void FadeToBlack() {
		Player.GetComponentInChildren<OverlayManager> ().enabled = true;	
		Player.GetComponentInChildren<OverlayManager> ().SetFadeIn (true);
	}

	public Vector3 GetMiddleOfScreen() {
		// Returns the player's position in the child camera's viewport, from 0 to 1 on each axis.
		// This matches the screen middle only while that camera is centred on the player.
		return Player.GetComponentInChildren<Camera> ().WorldToViewportPoint (Player.transform.position);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
