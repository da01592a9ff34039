/*
 * Extends the guarding enemy so that, while patrolling, it walks back and forth between its
 * starting position and the PathTo object. When the player comes near, the current position
 * becomes the new anchor and the base guarding movement takes over. Patrol resumes when the player
 * leaves.
 */
using UnityEngine;

public class EnemyPatrol : EnemyFollowProximity {

	public GameObject PathTo;
	private Vector3 StartPos;
	private bool movingTo = true;
	private bool patrolling = true;
	
	// Use this for initialization
	void Start () {
		StartPos = transform.position;
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	protected override Vector2 getAncillaryTarget(Vector2 defensiveTarget) {
		float step = getStep();
		float xdiff;
		float ydiff;
		Vector2 vect;
		if (movingTo) {
			xdiff = PathTo.transform.position.x - transform.position.x;
			ydiff = PathTo.transform.position.y - transform.position.y;
			// Arrived flips the leg once both offsets round up to 1 or less, so the next step
			// heads for the other end.
			Arrived(xdiff, ydiff);
		} else {
			xdiff = StartPos.x - transform.position.x;
			ydiff = StartPos.y - transform.position.y;
			Arrived(xdiff, ydiff);
		}
		vect = new Vector2 (xdiff, ydiff);
		vect = vect.normalized * step;
		// The patrol vector is always computed, and the leg can still flip, even on steps where
		// the defensive vector is returned.
		if (this.playerIsNear || !this.patrolling)
			return defensiveTarget;
		return vect;
	}
	
	protected override void onPlayerNear() {
		base.onPlayerNear ();
		// Re-anchoring here makes the enemy guard the spot where it met the player instead of
		// returning to its original post.
		this.AnchorPos = transform.position;
		this.patrolling = false;
	}
	
	protected override void onPlayerLeaveNear() {
		base.onPlayerLeaveNear ();
		this.patrolling = true;
	}
	
	protected override void onReturnToAnchor() {
		base.onReturnToAnchor ();
		if (!this.playerIsNear) {
			this.patrolling = true;
		}
	}

	private void Arrived(float h, float v) {
		// Rounding up makes the arrival box 1 unit on each axis: an offset of 0.8 rounds to 1 and
		// counts as arrived, while 1.2 rounds to 2 and does not.
		h = Mathf.Ceil (Mathf.Abs (h));
		v = Mathf.Ceil (Mathf.Abs (v));
		if (h <= 1f && v <= 1f) {
			movingTo = !movingTo;
		}
	}
}
