/*
 * Types a string into a GUIText on the physics step, adding one character per delay interval and
 * playing a click for each. After the last character, it disables itself, restores the original
 * delay, and tells the overlay manager that the next page may be requested.
 */
using UnityEngine;

public class TextManager : MonoBehaviour {

	public string displayText;
	public GUIText text;
	public AudioSource source;
	public AudioClip clip;
	public OverlayManager olManager;

	public float delay = 0.2f;
	public float originalDelay = 0.05f;
	private float currentTime;
	private char[] current;
	private int charIndex = 0;


	// Use this for initialization
	void Start () {
		text.text = string.Empty;
		text.transform.position = olManager.getMiddleOfScreen();
	}

	public float GetOriginalDelay()
	{
		return originalDelay;
	}

	/// <summary>
	/// Resets the typing state and re-enables this component, which FixedUpdate switches off at the
	/// end of each string.
	/// </summary>
	public void DisplayText(string newText)
	{
		charIndex = 0;
		currentTime = 0f;
		text.text = string.Empty;
		current = newText.ToCharArray ();
		this.enabled = true;

		text.enabled = true;
		text.transform.position = olManager.getMiddleOfScreen();
	}

	public void Hide()
	{
		text.enabled = false;
	}

	
	// Update is called once per frame
	void FixedUpdate () {			
			currentTime += Time.deltaTime;
			// Time.deltaTime inside FixedUpdate is the fixed step, so with a delay of 0.05 and a
			// 0.02 s step, a character appears on every third step.
			if (currentTime >= delay) {
				this.source.clip = clip;
				this.source.Play();
				this.text.text += this.current[charIndex];
				currentTime = 0f;
				charIndex++;
			}
			if (charIndex >= current.Length) {
				this.enabled = false;
				// Restoring originalDelay undoes the faster delay that OverlayManager sets when X
				// is pressed during typing.
				this.delay = this.originalDelay;
				olManager.SetPressNext(true);
			}
	}
}
