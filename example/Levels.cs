// What the game's scenes and inspector would hold, built on the Unity stand-in: level Menu and level 1_Kitchen.
using System.Collections.Generic;
using UnityEngine;

public static class Levels {

	/// <summary>
	/// These names are the keys Engine.Load looks up by exact string, so they must match every name
	/// passed to Engine.Load or Application.LoadLevel. A name that is not registered makes the
	/// dictionary lookup throw.
	/// </summary>
	public static void Register() {
		Engine.Register("Menu", BuildMenu);
		Engine.Register("1_Kitchen", BuildKitchen);
	}

	/// <summary>
	/// The GameObject constructor adds each new object to Engine.scene, so creating it is all it
	/// takes to put it in the current level. The builders therefore run inside Engine.Load, after
	/// the old scene is cleared.
	/// </summary>
	static GameObject Make(string name, float x, float y) {
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y);
		return thing;
	}

	/// <summary>
	/// Length is in seconds of Time.time: after Play, the stub's AudioSource reports isPlaying
	/// until that much game time has passed.
	/// </summary>
	static AudioClip Clip(string name, float length) {
		return new AudioClip { name = name, length = length };
	}

	static GUIText Label(string name, string text, bool enabled) {
		GUIText label = Make(name, 0, 0).AddComponent<GUIText>();
		label.text = text;
		label.enabled = enabled;
		return label;
	}

	/// <summary>
	/// With the stub's default radius of 0.5 on both sides, this prop overlaps the player once
	/// their centres are within 1 unit. Its 0.5 s sound is named after it, such as ball-sound or
	/// key-sound, which is how the tests tell what was heard.
	/// </summary>
	static GameObject Thing(string name, float x, float y) {
		GameObject thing = Make(name, x, y);
		thing.AddComponent<Collider2D>();
		thing.AddComponent<SpriteRenderer>();
		thing.AddComponent<AudioSource>().clip = Clip(name + "-sound", 0.5f);
		return thing;
	}

	/// <summary>
	/// The Rigidbody2D makes the stub's physics step move this object by its velocity.
	/// </summary>
	static GameObject Shadow(string name, float x, float y) {
		GameObject shadow = Make(name, x, y);
		shadow.tag = "Enemy";
		shadow.AddComponent<Rigidbody2D>();
		shadow.AddComponent<Collider2D>();
		shadow.AddComponent<SpriteRenderer>();
		shadow.AddComponent<Animator>();
		return shadow;
	}

	/// <summary>
	/// The new() constraint lets AddComponent create T. Each guard gets the GameManager object, not
	/// the component.
	/// </summary>
	static T Guard<T>(string name, float x, float y, GameObject manager) where T : EnemyFollowProximity, new() {
		T guard = Shadow(name, x, y).AddComponent<T>();
		guard.GameManager = manager;
		return guard;
	}

	static void BuildMenu() {
		Make("Main Camera", 0, 0).AddComponent<Camera>();
		Make("menu-house", 0, 0).AddComponent<SpriteRenderer>();
		// Window i sits at x = i - 3.5, so the six run from -2.5 to 2.5, one unit apart, at height
		// 0.5.
		for (int i = 1; i <= 6; i++)
			Make("window" + i, i - 3.5f, 0.5f).AddComponent<SpriteRenderer>();
		GameObject menu = Make("menu", 0, 0);
		menu.AddComponent<AudioSource>().clip = Clip("door-creak", 1f);
		menu.AddComponent<Menu>();
	}

	static void BuildKitchen() {
		GameObject managerObject = Make("GameManager", 0, 0);
		GameObject player = Make("player", 0, 0);
		player.tag = "Player";
		GameManager manager = managerObject.AddComponent<GameManager>();
		manager.Player = player;
		// This must run before the ball is wired below, because the ball's inventory is looked up
		// on the player and would be null without it.
		BuildPlayer(player, manager);
		BuildView(player, manager);
		DialogManager dialog = Make("dialog", 0, 0).AddComponent<DialogManager>();
		dialog.text = Label("dialog-text", string.Empty, true);
		dialog.gameManager = manager;

		// The props lie along y = 0 to the right of the player: ball at 3, bear at 6, key at 9,
		// door at 12.
		GameObject door = Thing("door", 12, 0);
		GameObject key = Thing("key", 9, 0);
		// With its collider off, the key is skipped by the stub's trigger check until something
		// enables it.
		key.renderer.enabled = false;
		key.collider2D.enabled = false;
		KeyBehavior keyBehavior = key.AddComponent<KeyBehavior>();
		keyBehavior.door = door;
		keyBehavior.source = key.GetComponent<AudioSource>();
		BearBehavior bear = Thing("bear", 6, 0).AddComponent<BearBehavior>();
		bear.key = key;
		// Only these two guards are on the bear's list; shadow3, patrol and mover are not.
		bear.hitList = new List<EnemyFollowProximity> {
			Guard<EnemyFollowProximity>("shadow1", 5, -5, managerObject),
			Guard<EnemyFollowProximity>("shadow2", 8, -5, managerObject)
		};
		Thing("ball", 3, 0).AddComponent<BallBehavior>().inventory = player.GetComponent<PlayerInventory>();

		Guard<EnemyFollowProximity>("shadow3", 10, 5, managerObject);
		Guard<EnemyPatrol>("patrol", -6, -6, managerObject).PathTo = Make("patrol-point", -2, -6);
		// The mover is wired by hand rather than through Guard, and its point lies 12 units
		// straight below it.
		EnemyMoveTo mover = Shadow("mover", -12, 6).AddComponent<EnemyMoveTo>();
		mover.GameManager = managerObject;
		mover.PathTo = Make("mover-point", -12, -6);
	}

	static void BuildPlayer(GameObject player, GameManager manager) {
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Collider2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerMovement>().canMove = false;
		player.AddComponent<PlayFootsteps>().list = new List<AudioClip> { Clip("step1", 0.3f), Clip("step2", 0.3f), Clip("step3", 0.3f) };
		// The baseball waits at (0, -20), far from the rest of the level, which lies between y =
		// -6 and 6. Its Rigidbody2D, not the object, becomes the projectile. In the stub,
		// instantiating that Rigidbody2D copies the whole object as baseball(Clone).
		GameObject baseball = Make("baseball", 0, -20);
		baseball.AddComponent<Collider2D>();
		baseball.AddComponent<SpriteRenderer>();
		player.AddComponent<PlayerInventory>().projectile = baseball.AddComponent<Rigidbody2D>();
		PlayerEnemyCollision collision = player.AddComponent<PlayerEnemyCollision>();
		collision.manager = manager;
		collision.deathSound = Clip("scream", 1f);
	}

	static void BuildView(GameObject player, GameManager manager) {
		GameObject view = Make("view", 0, 0);
		view.transform.parent = player.transform;
		// Set after parenting, this is stored as an offset of (0, 0, -10) from the player at the
		// origin, so the view follows the player. That z is why the stub's WorldToViewportPoint
		// gives z = 10 for anything at z = 0.
		view.transform.position = new Vector3(0, 0, -10);
		view.AddComponent<Camera>();
		view.AddComponent<CameraController>();
		// A single AudioSource is shared by the overlay and the typing.
		AudioSource voice = view.AddComponent<AudioSource>();
		OverlayManager overlay = view.AddComponent<OverlayManager>();
		TextManager typing = view.AddComponent<TextManager>();
		overlay.overlay = Make("overlay", 0, 0);
		overlay.overlay.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
		overlay.text = new List<string> { "It is dark here.", "Find the key." };
		overlay.source = voice;
		overlay.clip = Clip("page", 0.2f);
		// The overlay and the text manager hold references to each other, both set here before any
		// frame runs.
		overlay.txtManager = typing;
		overlay.gManager = manager;
		overlay.pressX = Label("press-x", "Press X", false);
		overlay.pressEnter = Label("press-enter", "Press ENTER to skip.", true);
		typing.text = Label("story", string.Empty, true);
		typing.source = voice;
		typing.clip = Clip("type", 0.02f);
		typing.olManager = overlay;
	}
}
