using UnityEngine;

/// <summary>
/// playerPower is only ever set to zero here.
/// </summary>
public class mePlayerPower : MonoBehaviour {
    
   public float playerPower { get; private set; }
	// Use this for initialization
	void Start () {
        playerPower     =   0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
