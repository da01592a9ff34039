// The host's part: loads the menu, runs frames from typed commands and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {

	const string Hint = "commands: x | return | right, left, up or down [frames] | wait [frames] | click <label>";

	static readonly Dictionary<string, (string axis, float value)> Moves = new Dictionary<string, (string, float)> {
		["right"] = ("Horizontal", 1), ["left"] = ("Horizontal", -1), ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1)
	};

	/// <summary>
	/// One frame runs before the first Show, so every enabled menu behaviour has had Start and one
	/// Update before anything is printed.
	/// </summary>
	public static void Main() {
		Levels.Register();
		Engine.Load("Menu");
		Engine.Frame();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
				Show();
			else
				Console.WriteLine(Hint);
		}
	}

	/// <summary>
	/// Returns false, which makes Main print the hint, for an empty line, an unknown verb, extra
	/// words, or a count that is not a positive whole number.
	/// </summary>
	static bool Run(string[] words) {
		if (words.Length == 0)
			return false;
		string verb = words[0].ToLower();
		if (verb == "click" && words.Length > 1) {
			// The label words are joined back with single spaces, so extra spaces between them are
			// ignored.
			Engine.Click(string.Join(" ", words.Skip(1)));
			return Frames(1);
		}
		if ((verb == "x" || verb == "return") && words.Length == 1) {
			Engine.Press(verb == "x" ? KeyCode.X : KeyCode.Return);
			// Engine.Frame clears pressed keys at its end, so the key is seen only during the
			// first of the two frames.
			return Frames(2);
		}
		int count = 1;
		// With no count one frame runs; "wait 5" runs five, while "wait 0", "wait -1" and "wait x"
		// are refused.
		if (words.Length > 2 || words.Length == 2 && !(int.TryParse(words[1], out count) && count > 0))
			return false;
		if (verb == "wait")
			return Frames(count);
		if (!Moves.TryGetValue(verb, out var move))
			return false;
		Engine.SetAxis(move.axis, move.value);
		Frames(count);
		// Resetting the axis keeps movement from carrying over to the next command.
		Engine.SetAxis(move.axis, 0);
		return true;
	}

	static bool Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
		return true;
	}

	/// <summary>
	/// Clearing Engine.played at the end limits "heard" to sounds played since the last Show. A
	/// missing camera prints a blank size.
	/// </summary>
	static void Show() {
		Camera camera = Engine.Parts<Camera>().FirstOrDefault(view => view.enabled);
		Console.WriteLine($"  level {Application.loadedLevelName}, camera size {camera?.orthographicSize:0.##}");
		foreach (GUIText label in Engine.Parts<GUIText>().Where(label => label.enabled && label.text != string.Empty))
			Console.WriteLine($"  text: {label.text}");
		PlayerMovement player = Engine.Parts<PlayerMovement>().FirstOrDefault();
		if (player != null)
			Console.WriteLine($"  player at ({player.transform.position.x:0.##}, {player.transform.position.y:0.##}), {(player.canMove ? "can move" : "cannot move")}");
		Console.WriteLine("  shown: " + string.Join(" ", Engine.Parts<Renderer>().Where(shown => shown.enabled && Tint(shown).a > 0).Select(Describe)));
		if (Engine.played.Count > 0)
			Console.WriteLine("  heard: " + string.Join(", ", Engine.played.GroupBy(clip => clip.name).Select(clips => clips.Count() > 1 ? $"{clips.Key} x{clips.Count()}" : clips.Key)));
		Engine.played.Clear();
	}

	/// <summary>
	/// The material colour is multiplied channel by channel with the sprite's colour, which counts
	/// as white for non-sprite renderers. A material with r 0.5 on a white sprite gives r 0.5, and
	/// a sprite with alpha 0 hides the renderer from Show.
	/// </summary>
	static Color Tint(Renderer shown) {
		Color color = shown.material.color;
		Color sprite = (shown as SpriteRenderer)?.color ?? new Color(1, 1, 1, 1);
		return new Color(color.r * sprite.r, color.g * sprite.g, color.b * sprite.b, color.a * sprite.a);
	}

	static string Describe(Renderer shown) {
		Color tint = Tint(shown);
		bool plain = tint.r == 1 && tint.g == 1 && tint.b == 1 && tint.a == 1;
		return plain ? shown.gameObject.name : $"{shown.gameObject.name}(rgb {tint.r:0.##} a {tint.a:0.##})";
	}
}
