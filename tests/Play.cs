using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's levels on the stand-in engine and drives them as a player would.
/// </summary>
public static class Play {

	public static void Load(string level) {
		EnemyFollowProximity.ShadowList.Clear();
		EnemyFollowProximity.ShadowListRemovalQueue.Clear();
		Engine.FrameTime = 0.02f;
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
		Levels.Register();
		Engine.Load(level);
		Frames(1);
		Engine.played.Clear();
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>Presses a key for one frame; the overlay takes it in a physics step after that frame.</summary>
	public static void Press(KeyCode key) {
		Engine.Press(key);
		Frames(2);
	}

	/// <summary>Holds an axis for the given frames, then lets go; the last step lands a frame later.</summary>
	public static void Walk(string axis, float value, int frames) {
		Engine.SetAxis(axis, value);
		Frames(frames);
		Engine.SetAxis(axis, 0);
		Frames(1);
	}

	public static void SkipIntro() {
		Press(KeyCode.Return);
		Frames(25);
	}

	/// <summary>Walks from the start past the door and up into the shadow that guards there.</summary>
	public static void WalkIntoShadow() {
		SkipIntro();
		Walk("Horizontal", 1, 125);
		Walk("Vertical", 1, 45);
		Frames(40);
	}

	public static void TypeToEnd(OverlayManager overlay) {
		for (int i = 0; i < 1000 && !overlay.pressX.enabled; i++)
			Engine.Frame();
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static T Get<T>(string name) where T : Component {
		return Find(name).GetComponent<T>();
	}

	public static bool Heard(string clip) {
		return Engine.played.Any(played => played.name == clip);
	}
}
