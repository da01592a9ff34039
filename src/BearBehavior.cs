/*
 * When a collider tagged player, in any letter case, enters the trigger, plays this object's
 * sound, kills every enemy in hitList, hides and disables itself, and then shows and enables the
 * key object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BearBehavior : MonoBehaviour {

	public GameObject key;
	public AudioSource source;
	public List<EnemyFollowProximity> hitList;

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag.ToLower () == "player") {
			source = this.GetComponent<AudioSource>();
			source.Play();
			ExecuteHitList();

			collider2D.enabled = false;
			renderer.enabled = false;
			
			key.renderer.enabled = true;
			key.collider2D.enabled = true;
		}
	}

	/// <summary>
	/// Each Kill removes that enemy from the shared static enemy list; hitList itself is not
	/// changed while it is iterated.
	/// </summary>
	private void ExecuteHitList() {
		foreach(EnemyFollowProximity shadow in hitList) {
			shadow.Kill();
		}
	}
}
