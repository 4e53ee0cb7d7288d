using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
	//prefab of the objects that are being instantiated and reused
	[SerializeField] private GameObject pooledObjectPrefab;

	private List<GameObject> pooledObjectList;
	private int pooledAmount = 1;
	private bool willGrow = true;

	void Start ()
	{
		//create list 
		pooledObjectList = new List<GameObject> ();

		for (int i = 0; i < pooledAmount; i++) {
			//create gameobject
			GameObject pooledObject = Instantiate (pooledObjectPrefab);
			//group with pooler
			pooledObject.transform.SetParent (transform);
			//deactivate pooled objects
			pooledObject.SetActive (false);
			//add to list for easy recall
			pooledObjectList.Add (pooledObject);
		}
	}

	public GameObject InstantiatePooledObject (Vector3 position, Quaternion rotation)
	{
		GameObject pooledObject = GetPooledObject ();
		pooledObject.transform.position = position;
		pooledObject.transform.rotation = rotation;
		pooledObject.SetActive (true);

		return pooledObject;
	}

	public GameObject InstantiateAndDeactivatePooledObject (Vector3 position, Quaternion rotation, float time)
	{
		GameObject pooledObject = GetPooledObject ();
		pooledObject.transform.position = position;
		pooledObject.transform.rotation = rotation;
		pooledObject.SetActive (true);

		DeactivatePooledObjectAfterDelay (pooledObject, time);

		return pooledObject;
	}

	//returns next availble object
	private GameObject GetPooledObject ()
	{

		for (int i = 0; i < pooledObjectList.Count; i++) {
			//going through list checking if active
			if (!pooledObjectList [i].activeInHierarchy) {
				//if inactive return that object
				return pooledObjectList [i];
			}
		}

		//if will grow is true and no inactive object is left, a new one is added to the pool
		if (willGrow) {
			//create gameobject
			GameObject pooledObject = Instantiate (pooledObjectPrefab);
			//group with pooler
			pooledObject.transform.SetParent (transform);
			//add to list for easy recall
			pooledObjectList.Add (pooledObject);
			return pooledObject;
		}

		return null;
	}

	//starts delayed deactivation
	private void DeactivatePooledObjectAfterDelay (GameObject go, float time)
	{
		StartCoroutine (DisableGameObject (go, time));
	}

	//handles actual deactivation
	private IEnumerator DisableGameObject (GameObject go, float time)
	{
		yield return new WaitForSeconds (time);
		go.SetActive (false);
	}

}
