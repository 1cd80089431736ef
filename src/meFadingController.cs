using UnityEngine;

/// <summary>
/// The screen fader. Each scene fades in; SetFadingInVar(false) fades the overlay out to opaque.
/// </summary>
public class meFadingController : MonoBehaviour {
	private static bool isFadingIn = true;
	public float fadeSpeed = 1.0f;
	public Color overlayColor = Color.black;

	public static void SetFadingInVar(bool fadingIn) {
		isFadingIn = fadingIn;
	}

	void Awake () {
		isFadingIn = true;
	}

	void Update () {
		overlayColor.a = Mathf.Lerp(overlayColor.a, isFadingIn ? 0.0f : 1.0f, fadeSpeed * Time.deltaTime);
		GetComponent<Renderer>().material.SetColor("_Color", overlayColor);
	}
}
