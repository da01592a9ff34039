/*
 * On each physics step, points the body's velocity straight at the PathTo object with length speed
 * × enemySpeedModifier × step time, for example 150 × 1 × 0.02 = 3. There is no arrival check; a
 * zero offset normalizes to zero velocity.
 */
using UnityEngine;

public class EnemyMoveTo : MonoBehaviour {

	public GameObject PathTo;
	public GameObject GameManager;
	public float speed = 150f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {
		float step, xdiff, ydiff;
		GameManager manager = GameManager.GetComponent<GameManager> ();
		step = (speed * manager.enemySpeedModifier) * Time.deltaTime;
		xdiff = PathTo.transform.position.x - transform.position.x;
		ydiff = PathTo.transform.position.y - transform.position.y;
		Vector2 vect = new Vector2 (xdiff, ydiff);
		rigidbody2D.velocity = (vect.normalized * step);
	}
}
