using UnityEngine;
/// <summary>
/// Jitters the mesh each frame it is visible and can brighten its emissive colour over time.
/// </summary>
public class meAnimatedTexture : MonoBehaviour {
	public float speed;
	public bool changeEmissiveColor ;
	Mesh meshObj ;
	Vector3[] vertices;
	Color newColor;
	// Use this for initialization
	void Start () {
		// Reading MeshFilter.mesh gives this object its own mesh copy, so other objects sharing
		// the mesh are not changed.
		meshObj = GetComponent<MeshFilter>().mesh;
		vertices = meshObj.vertices;
	}
	
	// Update is called once per frame
	void Update () {
		if(!GetComponent<Renderer>().isVisible) return;
		
		Vector3[] jittered = new Vector3[vertices.Length];
		for(int i=0; i<vertices.Length; i++) {
			// Offsets start each frame from the stored original vertices, so vertices jitter by up
			// to 0.02 in x and 0.01 in y around their place, while z stays fixed.
			jittered[i] = vertices[i] + new Vector3(Random.Range(-0.02f, 0.02f), Random.Range(-0.01f, 0.01f), 0);  
		}
		meshObj.vertices = jittered;
		meshObj.RecalculateNormals();
		
		if(changeEmissiveColor) {
		// Each channel grows by speed per second with no clamp.
		newColor.r += Time.deltaTime*speed;
		newColor.g += Time.deltaTime*speed;
		newColor.b += Time.deltaTime*speed;
		GetComponent<Renderer>().material.SetColor("_EmisColor",newColor);
		}
	}
}
