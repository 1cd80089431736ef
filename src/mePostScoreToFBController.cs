using UnityEngine;

/// <summary>
/// Both methods are empty, so attaching this has no runtime effect.
/// </summary>
public class mePostScoreToFBController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
