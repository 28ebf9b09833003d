using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools instances per prefab, with prefabs and pooled objects matched only by name.
/// </summary>
public class ObjectPoolNew : MonoBehaviour {
	// ObjectPoolNew sington Instance
	public static ObjectPoolNew instance;
	//Number of Object having prafabs
	public GameObject[] objectPrefabs;
	
	//List of all the pooledObjects
	public List<GameObject>[] pooledObjects;
	
	//Instantiation array
	public int[] amountToBuffer;
	
	public int defaultBufferAmount = 3;
	
	//GameObject containing
	protected GameObject containerObject;
	
	void Awake() {
		// The last pool to wake becomes the static instance.
		instance = this;
		
		containerObject = new GameObject("ObjectPool");
	
		int size = objectPrefabs.Length;
		
		pooledObjects = new List<GameObject>[size];
		
		int count = 0;

		foreach(GameObject objectPrefab in objectPrefabs) {
			pooledObjects[count] = new List<GameObject>();
			
			int bufferAmount;
			
			// Entries missing from amountToBuffer fall back to defaultBufferAmount, 3 by default.
			if(count < amountToBuffer.Length) {
				bufferAmount = amountToBuffer[count];
			} else {
				bufferAmount = defaultBufferAmount;
			 }
			for (int j = 0; j < bufferAmount; j ++) {
				GameObject obj = (GameObject) Object.Instantiate(objectPrefab);
				
				// Instances are renamed to the prefab name, dropping the "(Clone)" suffix, because
				// PoolObject finds the list by name.
				obj.name = objectPrefab.name;
				
				PoolObject(obj);
			}
		
			count++;
		}
	}//Awake
	/// <summary>
	/// Returns a pooled object moved to position and activated. When the list is empty, a new
	/// instance is made only if onlyPooled is false, named as the prefab and placed at position,
	/// so PoolObject takes it back later. An unknown type returns null.
	/// </summary>
	public GameObject GetObjectForType(string objectType, bool onlyPooled, Vector3 position){
		for(int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			if(prefab.name == objectType) {
				if(pooledObjects[i].Count > 0) {
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					pooledObject.transform.parent = null;
					pooledObject.transform.position = position;
					pooledObject.SetActive(true);
					return pooledObject;
				} else if(!onlyPooled) {
					Debug.Log("Not Pooled.......");
					GameObject obj = (GameObject) Object.Instantiate(objectPrefabs[i], position, Quaternion.identity);
					obj.name = prefab.name;
					return obj;
				}
				
				break;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// An object whose name matches no prefab is left as it is and not pooled.
	/// </summary>
	public void PoolObject( GameObject obj ) {
		
		for (int i = 0; i < objectPrefabs.Length; i++) {
			if (objectPrefabs[i].name == obj.name) {
				obj.SetActive(false);
				obj.transform.parent = containerObject.transform;
				pooledObjects[i].Add( obj );
				return;
			}
		}
	}
}
