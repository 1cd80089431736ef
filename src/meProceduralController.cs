/*
 * On Start, places one copy of objToInstantiate directly to the right of the prefab's own
 * position. The offset is the prefab's x scale times its BoxCollider's x size, so the prefab must
 * have a BoxCollider.
 */
using UnityEngine;

public class meProceduralController : MonoBehaviour {
	
	public struct Environment{
		
		public bool isActive;
		public GameObject envrn;
	}
	
	Environment[] environmentPool;
	
	GameObject mainEnvironment;
	
	public Transform referenceTransform;
	
	public GameObject objToInstantiate;
	
	Vector3 nextPosition;
	
	bool calledOnce;
	
	
	
	void Awake () {
	}
	
	void Start () {
		
		if(!calledOnce){
			
			GameObject obj = Instantiate(objToInstantiate);
			
			nextPosition = objToInstantiate.transform.position;
			
			BoxCollider boxCollider = objToInstantiate.transform.GetComponent<BoxCollider>();
			
			// For example, a prefab at x 0 with scale x 2 and box size x 10 puts the copy at x 20.
			nextPosition.x += objToInstantiate.transform.localScale.x * boxCollider.size.x;
			
			obj.transform.position = nextPosition;
			
			calledOnce = true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
