using UnityEngine;

public class PlayerInventory : MonoBehaviour {

	public bool hasBaseball = false;
	public Rigidbody2D projectile;

	// Use this for initialization
	void Start () {
		// The projectile template stays hidden and inert; only spawned copies are turned on.
		projectile.renderer.enabled = false;
		projectile.collider2D.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (hasBaseball) {
			if (Input.GetKeyDown (KeyCode.X)) {
				hasBaseball = false;
				//	Create a Rigidbody2D
				Rigidbody2D ball = Instantiate(projectile, this.transform.position, this.transform.rotation) as Rigidbody2D;
				// Thrown along the player's local +x at 10 units per second; the speed is fixed.
				ball.velocity = transform.TransformDirection(new Vector3(10f, 0f));
				ball.renderer.enabled = true;
				ball.collider2D.enabled = true;
			}
		}
	}
}
