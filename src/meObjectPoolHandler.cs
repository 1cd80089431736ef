using System.Collections.Generic;
using UnityEngine;

public static class meObjectPoolHandler {
	public class Entity {
		public GameObject typeOfObject;
		public bool isActive;
	}

	public static int numberOfEntities;
	public static List<Entity> poolOfObjects;

	/// <summary>
	/// Each call replaces any existing pool. Every entry holds the same obj reference and starts
	/// inactive, and nothing is instantiated.
	/// </summary>
	public static void CreatePool (GameObject obj , int number) {
		//the requirement here is to create a list wherein you store as and when 
		//a certain particular number of bullets are present in the scene.
		//like for example, if a stage contains 10 bullets then nothing more that the 10 bullets should be stored in the system
		//so as to avoid wastage of space and the memory that will be required otherwise.
		poolOfObjects = new List<Entity>(number);
		for(int i = 0 ;i < number; i ++) {
			Entity entity = new Entity();
			entity.typeOfObject = obj;
			entity.isActive = false;
			poolOfObjects.Add(entity);
		}

		// For example, CreatePool(bullet, 10) gives ten entries and numberOfEntities 10. A number
		// of zero leaves an empty list.
		numberOfEntities = number;
	}

	public static void UpdatePool() {
		if(poolOfObjects != null) {
		}
	}
}
