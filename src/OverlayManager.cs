using UnityEngine;
using System.Collections.Generic;

public class OverlayManager : MonoBehaviour {

	public GameObject overlay;
	public List<string> text;
	public AudioSource source;
	public AudioClip clip;
	public TextManager txtManager;
	public GameManager gManager;
	public GUIText pressX;
	public GUIText pressEnter;
	private SpriteRenderer render;
	private bool canPressNext;
	private int currentLine;
	private bool fadingOut;
	private bool fadingIn;
	private bool restarting;
	private bool returnPressed;
	private bool xPressed;

	// Use this for initialization
	void Start () {		
		overlay.renderer.enabled = true;
		// Line 0 shows at once; currentLine then points at the next line to page to.
		txtManager.DisplayText (text [currentLine]);
		render = overlay.GetComponent<SpriteRenderer>();

		currentLine++;


		pressX.transform.position = this.getMiddleOfScreen();
	}

	public void SetPressNext(bool val) {
		this.canPressNext = val;
		pressX.enabled = val;
		this.source.clip = this.clip;
		this.source.Play ();
	}

	public Vector3 getMiddleOfScreen() {
		return gManager.GetMiddleOfScreen ();
	}

	public void SetFadeIn(bool val) {
		this.fadingIn = val;
	}

	void Update()
	{
		// A key is down for one frame only, which may have no physics step; it waits for the next step.
		returnPressed |= Input.GetKeyDown (KeyCode.Return);
		xPressed |= Input.GetKeyDown (KeyCode.X);
	}

	void FixedUpdate()
	{
		// Enter either skips the overlay or, once restarting, reloads the current level.
		if (returnPressed) {	//	Exit the overlay or reload level and exit		
			if(!restarting)	//	Exit the overlay
			{
				fadingOut = true;
				pressX.enabled = false;
				pressEnter.enabled = false;
				txtManager.enabled = false;
				txtManager.text.text = string.Empty;
				
			}
			else{	//	Reload the level because it was a quick exit on restarting
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
		if (canPressNext) {	//	Take care of paging through text and exiting at end of text
			if (xPressed) {	//	Next page		
				canPressNext = false;			
				pressX.enabled = false;
				// X pages forward until the lines run out, then exits or restarts.
				if(currentLine < text.Count)	//	Prepare next sentence if available
				{			
					txtManager.DisplayText(text[currentLine]);
					currentLine++;
				}			
				else			//	Exit at end of sentences
				{	//	This is when it's at the end
					if(!restarting)
					{//	And when it's first started
						fadingOut = true;
						txtManager.Hide();
						pressEnter.enabled = false;

					}
					else{//	Reload the level because restart button was hit
						Application.LoadLevel(Application.loadedLevelName);
					}
				}
			}
			if(this.restarting)
			{
				if(currentLine >= text.Count)
				{
					pressX.text = "Press X to RESTART level.";
				}
			}
		} else {
			// X while text is still typing speeds it up, but only when delay equals the original
			// delay.
			if(txtManager.delay == txtManager.GetOriginalDelay() && xPressed)
			{
				txtManager.delay = 0.025f;	//	Fastest text
			}
		}

		//	Behaviors for fading
		if (fadingOut) {
			// Alpha drops 0.05 per physics step, so about 20 steps from fully opaque.
			render.color = new Color(render.color.r, render.color.g, render.color.b, render.color.a - 0.05f);
			if(render.color.a <= 0)
			{
				fadingOut = false;
				this.enabled = false;
				pressEnter.enabled = false;
				// Movement comes back only after the fade completes.
				gManager.SetPlayerMove(true);
			}
		}		
		if (fadingIn) {
			// Once a fade in begins, later Enter or final X presses reload the level instead of
			// closing the overlay.
			this.restarting = true;
			// Fading in forces black and raises alpha 0.009 per step, about 112 steps to opaque.
			render.color = new Color(0, 0, 0, render.color.a + 0.009f);
			if(render.color.a >= 1f)
			{
				fadingIn = false;
				txtManager.DisplayText("I came here to find someone I lost.");
				this.pressX.transform.position = gManager.GetMiddleOfScreen();
				this.pressEnter.transform.position = gManager.GetMiddleOfScreen();
				this.pressEnter.text = "Press ENTER to quick RESTART.";
				this.pressEnter.enabled = true;
				this.currentLine = 0;
				// The story lines are replaced by the death text; currentLine 0 lines it up as the
				// next page.
				this.text = new List<string>();
				this.text.Add("Maybe we're both lost.");
			}
		}
		returnPressed = xPressed = false;
	}
}
