/*
 * Builds a level's platform colliders from a text file in Resources/ColliderTextFiles named by
 * fileName. Awake reads the file line by line and parses each line into a type, local position,
 * rotation and scale. PlaceCollider then instantiates the matching prefab under parent with those
 * local values. A line whose type matches no case places nothing.
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class mePlatformColliderPlacement : MonoBehaviour {

	public GameObject upperGrid;
	public GameObject lowerGrid;
	public GameObject slopeUp;
	public GameObject slopeDown;
	public GameObject upperPadding;
	public GameObject lowerPadding;
	public GameObject ground;
	
	public Transform parent;
	
	public string fileName;
	
	string line;
	
	void PlaceCollider(string type, Vector3 pos, Quaternion rot, Vector3 scale){
		
		// Each case sets the parent first, so the position, rotation and scale that follow are
		// relative to parent, or to the world if parent is null.
		switch(type){
		case "UpperGrid" :
			GameObject inst = Instantiate(upperGrid);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "LowerGrid" :
			inst = Instantiate(lowerGrid);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "SlopeDown" :
			inst = Instantiate(slopeDown);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "SlopeUp" :
			inst = Instantiate(slopeUp);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "UpperPadding" :
			inst = Instantiate(upperPadding);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "LowerPadding" :
			inst = Instantiate(lowerPadding);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
			
		case "Ground" :
			inst = Instantiate(ground);
			
			inst.transform.parent = parent;
			inst.transform.localPosition = pos;
			inst.transform.localRotation = rot;
			inst.transform.localScale = scale;
			
			break;
		}	
	}
	
	void Awake(){
		
		// If the file is missing, script is null and the next line throws.
		TextAsset script = Resources.Load("ColliderTextFiles/" + fileName, typeof(TextAsset)) as TextAsset;
		
		StringReader reader = new StringReader (script.text);
		
		while((line = reader.ReadLine ()) != null){
			// Each line needs eleven fields separated by single spaces: type, position x y z,
			// quaternion x y z w, scale x y z. For example, "Ground 1.5 0 0 0 0 0 1 2 1 1" puts a
			// Ground collider at local (1.5, 0, 0) with identity rotation and scale (2, 1, 1). An
			// empty line, too few fields or a double space makes parsing throw.
			string[] splittedStr = line.Split (' ');
			
			string type = splittedStr[0];
			// The values are read with the invariant culture, so a dot is the decimal separator on
			// every system.
			Vector3 pos = new Vector3(float.Parse(splittedStr[1], CultureInfo.InvariantCulture), float.Parse(splittedStr[2], CultureInfo.InvariantCulture), float.Parse(splittedStr[3], CultureInfo.InvariantCulture));
			// The four values go to the constructor in x, y, z, w order.
			Quaternion rot = new Quaternion(float.Parse(splittedStr[4], CultureInfo.InvariantCulture), float.Parse(splittedStr[5], CultureInfo.InvariantCulture), float.Parse(splittedStr[6], CultureInfo.InvariantCulture),float.Parse(splittedStr[7], CultureInfo.InvariantCulture));
			Vector3 scale = new Vector3(float.Parse(splittedStr[8], CultureInfo.InvariantCulture), float.Parse(splittedStr[9], CultureInfo.InvariantCulture), float.Parse(splittedStr[10], CultureInfo.InvariantCulture));

			PlaceCollider(type, pos, rot, scale);
		} 
	}
}
