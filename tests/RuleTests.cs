/*
 * Checks gameplay rules on the kitchen level through the Play helpers: renumbering and deferred
 * removal in the shadow list, when a shadow counts the player as near, where a patrol turns, how X
 * changes the typing delay, and restarting after death. Each test calls Load first, which clears
 * the static shadow lists, so no test sees shadows left by another.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests {

	[Fact]
	public void ShadowListRemovalRenumbersAndQueuesWhileRenumbering() {
		Load("1_Kitchen");
		// Copied so the asserts can still reach shadows after they leave the static list.
		List<EnemyFollowProximity> shadows = new List<EnemyFollowProximity>(EnemyFollowProximity.ShadowList);
		Assert.Equal(new[] { 0, 1, 2, 3 }, shadows.ConvertAll(shadow => shadow.shadowListIndex));
		shadows[0].Kill();
		Assert.Equal(new[] { 0, 1, 2 }, shadows.GetRange(1, 3).ConvertAll(shadow => shadow.shadowListIndex));
		// With the flag set, removal is only queued, so the count stays at three; the next removal
		// with the flag cleared also drains the queue, leaving shadows[2] alone at index 0.
		EnemyFollowProximity.rebuildingIndexes = true;
		EnemyFollowProximity.RemoveShadowFromList(shadows[3]);
		EnemyFollowProximity.rebuildingIndexes = false;
		Assert.Equal(3, EnemyFollowProximity.ShadowList.Count);
		EnemyFollowProximity.RemoveShadowFromList(shadows[1]);
		Assert.Equal(new[] { shadows[2] }, EnemyFollowProximity.ShadowList);
		Assert.Equal(0, shadows[2].shadowListIndex);
		Assert.Empty(EnemyFollowProximity.ShadowListRemovalQueue);
	}

	[Fact]
	public void ProximityIsASquareNotACircle() {
		Load("1_Kitchen");
		SkipIntro();
		EnemyFollowProximity shadow = Get<EnemyFollowProximity>("shadow3");
		Walk("Horizontal", 1, 105);
		Walk("Vertical", 1, 42);
		Vector2 player = Find("player").transform.position;
		Assert.True(shadow.playerIsNear);
		Assert.InRange((new Vector2(10, 5) - player).normalized.x, 0.6f, 0.8f);
		Assert.True(shadow.rigidbody2D.velocity.x < 0 && shadow.rigidbody2D.velocity.y < 0);
	}

	[Fact]
	public void PatrolTurnsOnlyWithinOneUnitOfItsEnd() {
		Load("1_Kitchen");
		EnemyPatrol patrol = Get<EnemyPatrol>("patrol");
		// Steps until the patrol stops moving right, capped at 400 frames.
		for (int i = 0; i < 400 && patrol.rigidbody2D.velocity.x > 0; i++)
			Frames(1);
		Assert.InRange(patrol.transform.position.x, -3f, -2.98f);
	}

	[Fact]
	public void XSpeedsTypingOnlyAtTheOriginalDelay() {
		Load("1_Kitchen");
		OverlayManager overlay = Get<OverlayManager>("view");
		Press(KeyCode.X);
		Assert.Equal(0.2f, overlay.txtManager.delay);
		TypeToEnd(overlay);
		Press(KeyCode.X);
		// The second press runs at a 0.01 frame time and must bring the delay to 0.025.
		Engine.FrameTime = 0.01f;
		Press(KeyCode.X);
		Assert.Equal(0.025f, overlay.txtManager.delay);
		TypeToEnd(overlay);
		Assert.Equal(overlay.txtManager.GetOriginalDelay(), overlay.txtManager.delay);
	}

	[Fact]
	public void EnterAfterDeathRestartsAtOnce() {
		Load("1_Kitchen");
		WalkIntoShadow();
		Assert.False(Find("player").collider2D.enabled);
		// Press runs two frames, so the restart must land within them.
		Press(KeyCode.Return);
		Assert.Equal(0f, Find("player").transform.position.x);
		Assert.True(Find("player").collider2D.enabled);
	}
}
