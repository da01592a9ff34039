/*
 * Moves a guarding enemy on each physics step. It chases the player while the player is within
 * proximity of its anchor point, stands still when the player is near the enemy but not the
 * anchor, and otherwise walks back to the anchor. The vector from getDefensiveTarget passes
 * through the overridable getAncillaryTarget and is zeroed when the enemy is stopped; the
 * resulting velocity then sets the animator's Direction. Started instances register in the static
 * ShadowList, whose stored indexes are renumbered after each removal, so Kill and the static
 * activate and deactivate helpers reach the live enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyFollowProximity : MonoBehaviour {

	//	Misc instance variables
	public GameObject GameManager;

	//	Misc settings
	public float speed = 30;
	/// <summary>
	/// This is the half-width of a square around the enemy and around its anchor, because x and y
	/// are compared separately rather than as a circle distance.
	/// </summary>
	public float proximity = 2f;	//	Number of space units from the enemy
	public bool atAnchor = true;
	public bool defensiveStance = true;
	public bool playerIsNear = false;
	public bool hidden = false;
	public bool stopped = false;
	protected float velocityChangeDelay = 0.1f;	//	Delay for minor changes to velocity so the enemies don't stop-start

	//	Instance variables
	protected float nextVelocityChange = 0;	//	Countdown timer
	protected Vector2 AnchorPos;	//	This is the position that they will return to if the player's not close

	//	Shadow List management
	public static List<EnemyFollowProximity> ShadowList = new List<EnemyFollowProximity> ();
	/// <summary>
	/// True only while ReissueShadowIndexes runs; removals requested during that time go to
	/// ShadowListRemovalQueue instead.
	/// </summary>
	public static bool rebuildingIndexes = false;
	public static List<EnemyFollowProximity> ShadowListRemovalQueue = new List<EnemyFollowProximity> ();
	/// <summary>
	/// Position of this enemy in ShadowList, or -1 until Start registers it. RemoveShadowFromList
	/// removes by this value, so it must be current.
	/// </summary>
	public int shadowListIndex = -1;

	protected void Start () {
		this.AnchorPos = transform.position;
		delayNextVelocityChange();
		// Registration happens in Start, so an enemy is absent from ShadowList and from the
		// all-shadow helpers until it starts.
		this.shadowListIndex = AddToShadowList(this);
	}

	public static int AddToShadowList(EnemyFollowProximity shadow) {
		// The count before adding is the index the new entry receives: with 3 entries, the new one
		// lands at index 3.
		int retVal = EnemyFollowProximity.ShadowList.Count;
		EnemyFollowProximity.ShadowList.Add(shadow);
		return retVal;
	}

	public static void RemoveShadowFromList(EnemyFollowProximity shadow) {
		if (EnemyFollowProximity.rebuildingIndexes == false) {
			// Removing by index shifts each later entry down by one, so every stored index is
			// renumbered straight after.
			EnemyFollowProximity.ShadowList.RemoveAt (shadow.shadowListIndex);
			EnemyFollowProximity.ReissueShadowIndexes ();
			// Takes one queued removal per call; the recursive call handles the rest in queue
			// order.
			if (EnemyFollowProximity.ShadowListRemovalQueue.Count > 0) {
				EnemyFollowProximity deleteTarget = EnemyFollowProximity.ShadowListRemovalQueue[0];
				EnemyFollowProximity.ShadowListRemovalQueue.RemoveAt(0);
				EnemyFollowProximity.RemoveShadowFromList(deleteTarget);
			}
		} else {
			EnemyFollowProximity.ShadowListRemovalQueue.Add(shadow);
		}
	}

	public static void ReissueShadowIndexes() {
		int x = 0;
		EnemyFollowProximity.rebuildingIndexes = true;
		foreach (EnemyFollowProximity shadow in EnemyFollowProximity.ShadowList) {
			shadow.shadowListIndex = x;
			x++;
		}
		EnemyFollowProximity.rebuildingIndexes = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {

		// Order matters: the defensive step fires the near and leave hooks, and subclasses read
		// the state those hooks set inside getAncillaryTarget.
		Vector2 myVectDefensive = getDefensiveTarget ();
		Vector2 myVectTarget = getAncillaryTarget(myVectDefensive);
		setVelocityVector (myVectTarget);
		setAnimationState ();
	}

	private void delayNextVelocityChange() {
		this.nextVelocityChange = Time.time + this.velocityChangeDelay;
	}

	public static void DeactivateAllShadows() {
		Debug.Log ("Deactivating all shadows");
		Debug.Log (EnemyFollowProximity.ShadowList.Count);
		foreach (EnemyFollowProximity shadow in EnemyFollowProximity.ShadowList) {
			shadow.Deactivate ();
		}
	}

	public static void ActivateAllShadows() {
		foreach (EnemyFollowProximity shadow in EnemyFollowProximity.ShadowList) {
			shadow.Activate();
		}
	}

	/// <summary>
	/// Hides and stops the enemy, then takes it out of ShadowList so the all-shadow helpers no
	/// longer reach it.
	/// </summary>
	public void Kill() {
		this.Deactivate ();
		RemoveShadowFromList (this);
		Destroy (rigidbody);
	}

	public void Deactivate() {
		this.hidden = true;
		this.stopped = true;
		this.collider2D.enabled = false;
		this.renderer.enabled = false;
	}

	public void Activate() {
		this.hidden = false;
		this.stopped = false;
		this.collider2D.enabled = true;
		this.renderer.enabled = true;
	}

	protected virtual void setVelocityVector(Vector2 vect) {
		if (this.stopped) {
			// A stopped enemy is held at zero velocity on every step, whatever target a subclass
			// produced.
			vect = Vector2.zero;
		}
		rigidbody2D.velocity = vect;
	}
	
	protected virtual void onPlayerNear() {
		
	}
	
	protected virtual void onPlayerLeaveNear() {
		
	}
	
	protected virtual void onReturnToAnchor() {
		
	}
	
	/// <summary>
	/// Hook for subclasses; the base enemy uses the defensive vector unchanged.
	/// </summary>
	protected virtual Vector2 getAncillaryTarget(Vector2 defensiveTarget) {
		return defensiveTarget;
	}

	protected Vector2 getDefensiveTarget() {
		Vector2 retVector;
		bool nearPlayer = IsPlayerNearMe ();
		bool nearStation = IsPlayerNearMyStation ();
		// onPlayerNear fires once, on the step where the player first comes near either the enemy
		// or its anchor; playerIsNear keeps it from repeating.
		if (nearStation || nearPlayer) {
			if(!this.playerIsNear) {
				this.onPlayerNear();
				this.playerIsNear = true;
			}
		}
		// The anchor test takes priority: a player inside the anchor square is chased even when it
		// is also beside the enemy.
		if (nearStation) {
			retVector = MoveTowardsPlayer();
		} else if (nearPlayer) {
			// The player is beside the enemy but outside the anchor square, so the enemy holds
			// still instead of leaving its post to chase.
			retVector = Vector2.zero;
		} else if (!IsAtAnchorPosition()) {	//	If not at anchor position, move towards it
			// Leaving is reported only after the player is near neither point, and only once per
			// approach.
			if(playerIsNear) {
				this.onPlayerLeaveNear ();
				this.playerIsNear = false;
			}
			retVector = MoveTowardsPosition(this.AnchorPos);
		} else {	//	Already at anchor position
			if(playerIsNear) {
				this.onPlayerLeaveNear ();
				this.playerIsNear = false;
			}
			retVector = Vector2.zero;
		}
		return retVector;
	}

	protected void setAnimationState() {
		float vertical;
		float horizontal;
		Animator animator;
		vertical = rigidbody2D.velocity.y;
		horizontal = rigidbody2D.velocity.x;
		animator = this.GetComponent<Animator>();
		// Vertical wins only when it is strictly larger than horizontal. Velocity (1, -2) gives 3,
		// (2, 1) gives 1, (-2, 1) gives 2, and zero gives 0.
		if (Mathf.Abs (vertical) > 0 && Mathf.Abs (vertical) > Mathf.Abs (horizontal)) {
			animator.SetInteger ("Direction", 3);
		} else if (horizontal > 0) {
			animator.SetInteger("Direction", 1);
		} else if (horizontal < 0) {
			animator.SetInteger("Direction", 2);
		} else {
			animator.SetInteger("Direction", 0);
		}
	}

	protected float getStep() {
		// Distance per step: speed 30 with modifier 1 and a 0.02 s fixed step gives 0.6, which
		// callers use directly as the velocity length.
		return (this.speed * this.getManager ().enemySpeedModifier) * Time.deltaTime;
	}

	/// <summary>
	/// Looks up the GameManager component on the assigned object on every call.
	/// </summary>
	protected GameManager getManager() {
		return this.GameManager.GetComponent<GameManager> ();
	}

	Vector2 MoveTowardsPlayer() {
		return MoveTowardsPosition (getManager ().Player.transform.position);
	}
	
	Vector2 MoveTowardsPosition(Vector2 pos) {
		float xdiff, ydiff;
		float step = this.getStep ();
		xdiff = pos.x - transform.position.x;
		ydiff = pos.y - transform.position.y;
		// Within 0.3 on both axes counts as arrived and gives zero. Otherwise the offset is
		// normalized so the speed does not depend on distance: an offset of (3, 4) becomes (0.6,
		// 0.8) times the step.
		if (!IsAtPosition (pos)) {
			Vector2 vect = new Vector2 (xdiff, ydiff);
			return vect.normalized * step;
		} else {
			return Vector2.zero;
		}
	}

	/// <summary>
	/// This is a square test: a point 1.5 away on both axes is inside radius 2 even though its true
	/// distance is about 2.12.
	/// </summary>
	bool IsPositionWithinRadius(Vector2 pos, float radius) {
		float xdiff, ydiff;
		xdiff = Mathf.Abs (pos.x - transform.position.x);
		ydiff = Mathf.Abs (pos.y - transform.position.y);
		return (xdiff <= radius && ydiff <= radius);
	}
	
	bool IsPositionWithinRadiusOfAnchorPosition(Vector2 pos, float radius) {
		float xdiff, ydiff;
		xdiff = Mathf.Abs (pos.x - this.AnchorPos.x);
		ydiff = Mathf.Abs (pos.y - this.AnchorPos.y);
		return (xdiff <= radius && ydiff <= radius);
	}
	
	bool IsAtPosition(Vector2 pos) {
		float xdiff, ydiff;
		xdiff = Mathf.Abs (pos.x - transform.position.x);
		ydiff = Mathf.Abs (pos.y - transform.position.y);
		return (xdiff <= .3f && ydiff <= .3f);
	}
	
	protected bool IsPlayerNearMe() {
		return IsPositionWithinRadius(getManager ().Player.transform.position, this.proximity);
	}
	
	protected bool IsPlayerNearMyStation() {
		return IsPositionWithinRadiusOfAnchorPosition(getManager ().Player.transform.position, this.proximity);
	}
	
	bool IsAtAnchorPosition() {
		// The hook runs whenever atAnchor is false, before the position test rather than on
		// arrival. The flag is then set so that the hook does not run again until the flag is
		// cleared.
		if (!this.atAnchor) {
			this.onReturnToAnchor();
			this.atAnchor = true;
		}
		return IsAtPosition (AnchorPos);
	}
}
