using UnityEngine;

public class DialogManager : MonoBehaviour {

	public GUIText text;
	public GameManager gameManager;

	// Use this for initialization
	void Start () {
		// Places the text at the player's viewport point, which tracks the player rather than the
		// true screen centre.
		text.transform.position = gameManager.GetMiddleOfScreen ();
	}

	public Vector3 getMiddleOfScreen() {
		return gameManager.GetMiddleOfScreen ();
	}
	
	// Update is called once per frame
	void Update () {
		text.transform.position = gameManager.GetMiddleOfScreen ();
		text.text = "Hello Nurse";
	}
}
