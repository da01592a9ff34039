/*
 * Reads the input axes each frame into a stored movement vector and applies it to the body on the
 * physics step. It then sets the animator's isMoving flag and sets Direction from the larger axis.
 * Clearing canMove zeroes both the body's velocity and the stored movement.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public float speed = 200;
	public bool canMove = true;

	private Vector2 mov;

	// Use this for initialization
	void Start () {		

	}

	// Update is called once per frame
	void Update () {
		if (this.canMove) {
			// The value is scaled by the fixed step because it is applied as a velocity on the
			// physics step: full right input at speed 200 with a 0.02 s step gives 4.
			float horizontal = Input.GetAxis ("Horizontal") * speed * Time.fixedDeltaTime;
			float vertical = Input.GetAxis ("Vertical") * speed * Time.fixedDeltaTime;
			mov = new Vector2 (horizontal, vertical);
		}
	}

	void FixedUpdate ()
	{		
		Animator animator = this.GetComponent<Animator>();
			if (this.canMove) {
				rigidbody2D.velocity = mov;
			} else {
				rigidbody2D.velocity = Vector2.zero;
				mov = Vector2.zero;
				animator.SetBool("isMoving", false);
			}
		
		if (Mathf.Abs(mov.x) > 0f || Mathf.Abs(mov.y) > 0f) {
			animator.SetBool("isMoving", true);
		} else {
			animator.SetBool("isMoving", false);
		}

		// Ties, including no movement at all, go to the vertical branch, and zero on both axes
		// leaves Direction unchanged. The codes are 1 right, 3 left, 2 up and 0 down.
		if (Mathf.Abs (mov.x) > Mathf.Abs (mov.y)) {
			if(mov.x > 0f)
			{
				animator.SetInteger("Direction", 1);
			}
			if(mov.x < 0f)
			{
				animator.SetInteger("Direction", 3);
			}
		} else {
			if(mov.y > 0f)
			{
				animator.SetInteger("Direction", 2);
			}
			if(mov.y < 0f)
			{
				animator.SetInteger("Direction", 0);
			}
		}
	}
}
