/*
 * Merges the child meshes into one mesh on this object, in its local space, hides each source
 * object, and draws the result with mat.
 */
using UnityEngine;
[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
public class meMeshCombineController : MonoBehaviour {
	public Material mat;
	void Start () {
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();
		Material material = meshRenderer.material;
		// The array has one slot fewer than the filters found, which include this object's own
		// filter; filters without a mesh are skipped and take no slot.
		CombineInstance[] combine = new CombineInstance[meshFilters.Length-1];
		
		int i=0;
		for(int j = 0; j < meshFilters.Length; j++) {
			if (meshFilters[j].sharedMesh == null) {
				continue;
			}
			combine[i].mesh = meshFilters[j].sharedMesh;
			combine[i++].transform = transform.worldToLocalMatrix * meshFilters[j].transform.localToWorldMatrix;
			meshFilters[j].gameObject.SetActive(false);
		}
		
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.GetComponent<MeshRenderer>().material = mat;
		transform.gameObject.SetActive(true);
	}

}
