using UnityEngine;

/// <summary>
/// Start and Update are empty, so it does nothing at run time.
/// </summary>
public class meSelectTextureFromAtlas : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
