/*
 * xUnit facts that build the menu or the kitchen level from Levels on the stub engine, feed
 * clicks, keys and axes between frames through the Play helpers, and check positions, velocities,
 * visibility, GUI text and the sounds heard. Engine state is static and shared between tests.
 * Engine.Load clears the scene, the started behaviours and the contacts, but it does not clear
 * Engine.played, the axes or Time.time. Tests that change Engine.FrameTime set it back to 0.02
 * themselves. At 0.02 s a frame, each frame runs exactly one physics step, and a player moving at
 * 4 units a second covers 0.08 units a step; the frame counts below can be checked against these
 * numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class JobTests {

	[Fact]
	public void MenuDarkensWindowsThenPlayZoomsIntoTheKitchen() {
		Load("Menu");
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(0f, Find("window" + i).renderer.material.color.a));
		// The stub's Debug.Log writes with Console.WriteLine, so redirecting Console captures what
		// the Options and About buttons log. Output goes back to standard output before the
		// assertions, and stripping carriage returns lets the comparison hold with either line
		// ending.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Engine.Click("Options");
		Frames(1);
		Engine.Click("About");
		Frames(1);
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Equal("Options clicked.\nAbout clicked.\n", log.ToString().Replace("\r", ""));
		Assert.Empty(Engine.played);

		Engine.Click("Play");
		Frames(1);
		Assert.True(Heard("door-creak"));
		// The Play frame plus these 50 frames make 1.02 s of game time, so the camera and the
		// house are checked partway while the level is still Menu. After 55 more frames, 2.12 s in
		// all, the kitchen is expected. The stub switches levels only at the end of the frame in
		// which LoadLevel was called.
		Frames(50);
		Camera camera = Find("Main Camera").camera;
		Assert.InRange(camera.orthographicSize, 2.9f, 3.1f);
		Assert.InRange(Find("menu-house").renderer.material.color.r, 0.45f, 0.55f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Frames(55);
		Assert.Equal("1_Kitchen", Application.loadedLevelName);
	}

	[Fact]
	public void IntroTypesPagesAndFadesOutOrSkipsWithEnter() {
		Load("1_Kitchen");
		OverlayManager overlay = Get<OverlayManager>("view");
		GUIText story = overlay.txtManager.text;
		// 100 frames are 2 s of game time, by which the story is expected to show its first nine
		// characters.
		Frames(100);
		Assert.Equal("It is dar", story.text);
		Assert.False(overlay.pressX.enabled);
		TypeToEnd(overlay);
		Assert.Equal("It is dark here.", story.text);
		Engine.FrameTime = 0.01f;	// every other frame has no physics step, the press's frame among them
		Press(KeyCode.X);
		Assert.False(overlay.pressX.enabled);
		Engine.FrameTime = 0.02f;
		TypeToEnd(overlay);
		Assert.Equal("Find the key.", story.text);
		Press(KeyCode.X);
		// 25 frames are 0.5 s, expected to be enough for the cover to fade out and for control to
		// pass to the player.
		Frames(25);
		Assert.True(overlay.overlay.GetComponent<SpriteRenderer>().color.a <= 0);
		Assert.False(story.enabled);
		Assert.False(overlay.enabled);
		Assert.True(Get<PlayerMovement>("player").canMove);

		Load("1_Kitchen");
		overlay = Get<OverlayManager>("view");
		// Right after Load the stub's leftover step time is 0, so a 0.01 s frame runs Update
		// without any FixedUpdate.
		Engine.FrameTime = 0.01f;
		Press(KeyCode.Return);
		Engine.FrameTime = 0.02f;
		Assert.Equal(string.Empty, overlay.txtManager.text.text);
		Assert.False(overlay.pressEnter.enabled);
		Frames(25);
		Assert.True(Get<PlayerMovement>("player").canMove);
	}

	[Fact]
	public void PlayerMovesOnlyWhenAllowedAndFacesItsWay() {
		Load("1_Kitchen");
		GameObject player = Find("player");
		// Before the intro ends, pushing right must leave the player still.
		Walk("Horizontal", 1, 10);
		Assert.Equal(Vector2.zero, player.rigidbody2D.velocity);
		Assert.Equal(0f, player.transform.position.x);

		SkipIntro();
		Animator animator = player.GetComponent<Animator>();
		Engine.SetAxis("Horizontal", 1);
		Frames(10);
		Assert.Equal(new Vector2(4, 0), player.rigidbody2D.velocity);
		// The range holds 0.72, which is nine 0.02 s steps at 4 units a second.
		Assert.InRange(player.transform.position.x, 0.7f, 0.75f);
		Assert.True(animator.GetBool("isMoving"));
		Assert.Equal(1, animator.GetInteger("Direction"));
		float x = player.transform.position.x;
		Engine.FrameTime = 0.01f;
		Walk("Horizontal", 1, 20);
		Assert.Equal(x + 0.8f, player.transform.position.x, 3);	// 0.2 s at 4 a second, as at 0.02 s a frame
		Engine.FrameTime = 0.02f;
		Walk("Horizontal", -1, 2);
		// The Direction codes asserted here are 1 for right, 3 for left, 2 for up and 0 for down.
		Assert.Equal(3, animator.GetInteger("Direction"));
		Walk("Vertical", 1, 2);
		Assert.Equal(2, animator.GetInteger("Direction"));
		Walk("Vertical", -1, 2);
		Assert.Equal(0, animator.GetInteger("Direction"));
		Frames(1);
		Assert.False(animator.GetBool("isMoving"));
	}

	[Fact]
	public void WalkingStartsAFootstepStandingDoesNot() {
		Load("1_Kitchen");
		SkipIntro();
		Frames(20);
		Assert.DoesNotContain(Engine.played, clip => clip.name.StartsWith("step"));
		Walk("Vertical", -1, 2);
		Assert.Contains(Engine.played, clip => Get<PlayFootsteps>("player").list.Contains(clip));
	}

	[Fact]
	public void TouchingTheBallPicksItUp() {
		Load("1_Kitchen");
		SkipIntro();
		// The ball is at x = 3 and both radii are 0.5, so contact needs x ≥ 2. That is 25 steps of
		// 0.08, and 26 frames leave one to spare.
		Walk("Horizontal", 1, 26);
		GameObject ball = Find("ball");
		Assert.True(Heard("ball-sound"));
		Assert.False(ball.renderer.enabled);
		Assert.False(ball.collider2D.enabled);
		Assert.True(Get<PlayerInventory>("player").hasBaseball);
	}

	[Fact]
	public void XThrowsTheBaseballOnlyWhenHeld() {
		Load("1_Kitchen");
		SkipIntro();
		Press(KeyCode.X);
		Assert.Null(Find("baseball(Clone)"));
		Walk("Horizontal", 1, 26);
		Press(KeyCode.X);
		GameObject thrown = Find("baseball(Clone)");
		Assert.Equal(new Vector2(10, 0), thrown.rigidbody2D.velocity);
		Assert.True(thrown.renderer.enabled);
		Assert.True(thrown.collider2D.enabled);
		Assert.False(Find("baseball").renderer.enabled);
		float x = thrown.transform.position.x;
		Frames(5);
		// At 10 units a second, five 0.02 s steps move the clone 1 unit.
		Assert.Equal(x + 1, thrown.transform.position.x, 3);
		Assert.False(Get<PlayerInventory>("player").hasBaseball);
	}

	[Fact]
	public void BearKillsItsHitListAndRevealsTheKey() {
		Load("1_Kitchen");
		SkipIntro();
		// The bear at x = 6 is touched once the player reaches x = 5, about 63 steps of 0.08,
		// within 64 frames.
		Walk("Horizontal", 1, 64);
		foreach (EnemyFollowProximity shadow in Get<BearBehavior>("bear").hitList) {
			Assert.True(shadow.stopped);
			Assert.False(shadow.renderer.enabled);
			Assert.DoesNotContain(shadow, EnemyFollowProximity.ShadowList);
			Assert.Equal(Vector2.zero, shadow.rigidbody2D.velocity);
		}
		// Guard builds four EnemyFollowProximity objects, EnemyPatrol among them by its
		// constraint; once the bear's two are removed, two are expected to remain.
		Assert.Equal(2, EnemyFollowProximity.ShadowList.Count);
		Assert.False(Find("bear").renderer.enabled);
		Assert.True(Find("key").renderer.enabled);
		Assert.True(Find("key").collider2D.enabled);
	}

	[Fact]
	public void KeyOpensTheDoor() {
		Load("1_Kitchen");
		SkipIntro();
		// The key at x = 9 is touched at x = 8, 100 steps in. The door at 12 is never reached, yet
		// it is expected to end hidden.
		Walk("Horizontal", 1, 101);
		Assert.True(Heard("key-sound"));
		Assert.False(Find("door").renderer.enabled);
		Assert.False(Find("door").collider2D.enabled);
		Assert.False(Find("key").renderer.enabled);
		Assert.False(Find("key").collider2D.enabled);
	}

	[Fact]
	public void ShadowGuardsChasesHoldsAndWalksHome() {
		Load("1_Kitchen");
		SkipIntro();
		EnemyFollowProximity shadow = Get<EnemyFollowProximity>("shadow3");
		// 125 frames bring the player to about x = 10, straight below shadow3 at (10, 5), which is
		// expected to still stand there.
		Walk("Horizontal", 1, 125);
		Assert.Equal(Vector2.zero, shadow.rigidbody2D.velocity);
		Assert.Equal(5f, shadow.transform.position.y);
		Walk("Vertical", 1, 38);
		Frames(20);
		Assert.Equal(-0.6f, shadow.rigidbody2D.velocity.y, 4);
		Find("GameManager").GetComponent<GameManager>().enemySpeedModifier = 10;
		Frames(4);
		Walk("Vertical", -1, 3);
		Assert.Equal(Vector2.zero, shadow.rigidbody2D.velocity);
		Assert.True(shadow.playerIsNear);
		Walk("Vertical", -1, 12);
		// The expected 6 is ten times the earlier 0.6, matching enemySpeedModifier 10.
		Assert.Equal(6f, shadow.rigidbody2D.velocity.y, 4);
		Assert.False(shadow.playerIsNear);
		Assert.True(Find("player").collider2D.enabled);

		EnemyFollowProximity.DeactivateAllShadows();
		Assert.All(EnemyFollowProximity.ShadowList, listed => Assert.False(listed.renderer.enabled || listed.collider2D.enabled));
		Frames(1);
		Assert.Equal(Vector2.zero, shadow.rigidbody2D.velocity);
		EnemyFollowProximity.ActivateAllShadows();
		Assert.All(EnemyFollowProximity.ShadowList, listed => Assert.True(listed.renderer.enabled && listed.collider2D.enabled && !listed.stopped));
	}

	[Fact]
	public void PatrolStopsForThePlayerAndResumesWhenItLeaves() {
		Load("1_Kitchen");
		SkipIntro();
		EnemyPatrol patrol = Get<EnemyPatrol>("patrol");
		// The patrol starts heading right toward its point at (-2, -6).
		Assert.Equal(0.6f, patrol.rigidbody2D.velocity.x, 4);
		Walk("Horizontal", -1, 50);
		Walk("Vertical", -1, 52);
		Frames(2);
		Vector2 spotted = patrol.transform.position;
		Frames(3);
		Assert.True(patrol.rigidbody2D.velocity.y > 0);
		// AnchorPos is private and read by reflection, so renaming that field breaks this test
		// only when it runs.
		Vector2 anchor = (Vector2)typeof(EnemyFollowProximity).GetField("AnchorPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(patrol);
		Assert.Equal(spotted.x, anchor.x, 1);
		Walk("Vertical", 1, 20);
		Assert.False(patrol.playerIsNear);
		Assert.True(patrol.rigidbody2D.velocity.x > 0 && patrol.rigidbody2D.velocity.y <= 0);
	}

	[Fact]
	public void EnemyMoveToHeadsForItsPoint() {
		Load("1_Kitchen");
		Find("GameManager").GetComponent<GameManager>().enemySpeedModifier = 2;
		// There is no SkipIntro here; one frame in, the mover at (-12, 6), with its point at (-12,
		// -6) and modifier 2, is expected to head straight down at 6.
		Frames(1);
		Assert.Equal(new Vector2(0, -6), Find("mover").rigidbody2D.velocity);
	}

	[Fact]
	public void ShadowKillsThePlayerWhoRestartsWithX() {
		Load("1_Kitchen");
		WalkIntoShadow();
		GameObject player = Find("player");
		Assert.False(player.collider2D.enabled);
		Assert.False(player.GetComponent<PlayerMovement>().canMove);
		Assert.Equal(Vector2.zero, player.rigidbody2D.velocity);
		Assert.True(Heard("scream"));
		OverlayManager overlay = Get<OverlayManager>("view");
		SpriteRenderer cover = overlay.overlay.GetComponent<SpriteRenderer>();
		Assert.Equal(0f, cover.color.r);
		TypeToEnd(overlay);
		Assert.True(cover.color.a >= 1);
		Assert.Equal("I came here to find someone I lost.", overlay.txtManager.text.text);
		Assert.True(overlay.pressEnter.enabled);
		Assert.Equal("Press ENTER to quick RESTART.", overlay.pressEnter.text);
		Press(KeyCode.X);
		TypeToEnd(overlay);
		Assert.Equal("Maybe we're both lost.", overlay.txtManager.text.text);
		Assert.Equal("Press X to RESTART level.", overlay.pressX.text);
		Press(KeyCode.X);
		Assert.Equal("1_Kitchen", Application.loadedLevelName);
		// X after the last page reloads the level, so the player is rebuilt at x = 0 with its
		// collider on.
		Assert.Equal(0f, Find("player").transform.position.x);
		Assert.True(Find("player").collider2D.enabled);
	}

	[Fact]
	public void CameraGrowsToTenOverTheGivenFrames() {
		Load("1_Kitchen");
		CameraController.MainCamera.ShowFullScene(7);
		Frames(1);
		// Going from the stub's default size 5 to 10 over 7 frames gives 5 + 5/7 ≈ 5.714 after one
		// frame. Ten more frames, past the seventh, are expected to end at exactly 10.
		Assert.Equal(5.714f, Find("view").camera.orthographicSize, 3);
		Frames(10);
		Assert.Equal(10f, Find("view").camera.orthographicSize);
	}

	[Fact]
	public void DialogShowsAtThePlayersViewportPoint() {
		Load("1_Kitchen");
		SkipIntro();
		Walk("Vertical", -1, 10);
		GUIText dialog = Get<DialogManager>("dialog").text;
		Assert.Equal("Hello Nurse", dialog.text);
		// The view sits on the player with a z offset of -10, so the stub gives the player's
		// viewport point as the centre (0.5, 0.5) at depth 10.
		Assert.Equal(new Vector3(0.5f, 0.5f, 10), dialog.transform.position);
	}
}
