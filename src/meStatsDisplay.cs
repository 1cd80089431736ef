/*
 * Caps the frame rate at 60 and draws a red debug overlay with a smoothed frames-per-second figure
 * and a count of game objects taken once at Start.
 */
using UnityEngine;

public class meStatsDisplay : MonoBehaviour {
	public float FPS;
	private int vertexCount;
	private int gameObjectCount;
	private int triangleCount;
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = 60;
	}

	void Start () {
		CalculateGameObjects();
	}
	void Update () {
		CalculateFPS();
	}

	void CalculateFPS() {
		float mDeltaTime = Time.smoothDeltaTime;
		if(mDeltaTime != 0) {
			// A smoothed delta of 0.02 s gives 50 FPS; a zero delta keeps the last value.
			FPS = 1.0f / mDeltaTime;
		}
	}

	void CalculateGameObjects() {
		var gameObjectList = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(var gameObj in gameObjectList) {
			gameObjectCount ++;
		}
	}

	void CalculateVertexAndTriangle(GameObject obj) {
		MeshFilter[] meshFilters = obj.GetComponentsInChildren<MeshFilter>();
		foreach(var meshFilter in meshFilters) {
			// Each triangle uses three indices, so 36 indices count as 12 triangles.
			triangleCount += meshFilter.sharedMesh.triangles.Length / 3;
			vertexCount += meshFilter.sharedMesh.vertexCount;
		}
	}

	void CalculateAudioCount(GameObject obj) {
	}

	void OnGUI() {
		float xOffset = 0.0f;
		float yOffset = 100.0f;
		GUILayout.BeginArea(new Rect(xOffset , yOffset , 200 , 100));
		GUI.color = Color.red;
		GUILayout.Label("FPS = " + FPS); 
		GUILayout.Label ("GameObject = " + gameObjectCount);
		GUILayout.EndArea();
	}
}
