/*
 * Zooms the camera out by growing its orthographic size by an equal step each frame toward a
 * target that ShowFullScene sets. Start sets the first target to 5 and publishes this instance
 * through the static MainCamera field.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public static CameraController MainCamera;
	public float OrthographicSizeTarget;
	public float PreviousOrthographicSize;
	public float rateOfChange;
	public Camera camera;
	public bool isChanging;

	// Use this for initialization
	void Start () {
		camera = GetComponent<Camera>();
		OrthographicSizeTarget = 5;
		PreviousOrthographicSize = OrthographicSizeTarget;
		MainCamera = this;
	}

	public void ShowFullScene(int frames) {
		PreviousOrthographicSize = camera.orthographicSize;
		OrthographicSizeTarget = 10;
		float difference = OrthographicSizeTarget - PreviousOrthographicSize;
		// Spreads the change over the given frames: going from 5 to 10 over 50 frames gives 0.1
		// per frame. A frames value of zero gives an infinite rate, so the next Update snaps
		// straight to the target.
		rateOfChange = difference / frames;
		isChanging = true;
	}


	// Update is called once per frame
	void Update () {
		float size = camera.orthographicSize;
		if(size != OrthographicSizeTarget && isChanging) {
			// Clamps the last step so the size lands exactly on the target instead of passing it,
			// and then stops the change.
			if(size + rateOfChange > OrthographicSizeTarget) {
				camera.orthographicSize = OrthographicSizeTarget;
				isChanging = false;
			} else {						
				camera.orthographicSize = size + rateOfChange;
			}
		} 
	}
}
