/*
 * Makes inactive copies of the configured prefabs under this object and hands them out by prefab
 * name instead of instantiating each time. Start fills the list, and the two Instantiate methods
 * take a free copy from GetPooledObject, place it and activate it. One of them switches the copy
 * off again after a delay, which makes it free for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPooler : MonoBehaviour
{
    public static ObjectsPooler instance;

    [SerializeField] private Prefab[] pooledObjectPrefabs;
    private List<GameObject> pooledObjectList;

	void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The pool is built in Start, so any call made before Start runs finds pooledObjectList unset.
    /// </summary>
    void Start()
    {
        pooledObjectList = new List<GameObject>();

        for (int i = 0; i < pooledObjectPrefabs.Length; i++)
        {
            // pooledAmount copies of each prefab are made, parented to this object and switched
            // off, so every copy begins free.
            for (int j = 0; j < pooledObjectPrefabs[i].pooledAmount; j++)
            {
                GameObject gObj = Instantiate(pooledObjectPrefabs[i].obj);
                gObj.transform.SetParent(transform);
                gObj.SetActive(false);
                pooledObjectList.Add(gObj);
            }
        }
    }

    public GameObject InstantiatePooledObject(string prefabName, Vector3 position, Quaternion rotation)
    {
        // prefabName must be a pooled prefab's name. If no copy is free and that prefab cannot
        // grow, GetPooledObject returns null and the next line throws.
        GameObject gObj = GetPooledObject(prefabName);
        gObj.transform.position = position;
        gObj.transform.rotation = rotation;
        gObj.SetActive(true);
        return gObj;
    }

    public GameObject InstantiateAndDeactivatePooledObject(string prefabName, Vector3 position, Quaternion rotation, float time)
    {
        GameObject gObj = GetPooledObject(prefabName);
        gObj.transform.position = position;
        gObj.transform.rotation = rotation;
        gObj.SetActive(true);
        // The copy stays active for time seconds and is then switched off by a coroutine running
        // on this pooler.
        DeactivatePooledObjectAfterDelay(gObj, time);
        return gObj;
    }

    /// <summary>
    /// Getting pooled Object from List if it's not in hierarchy or else instantiate from PooPrefab if it's enabled for growing in the Inspector.
    /// </summary>
    /// <param name="prefabName">Prefab name.</param>
    /// <returns>Returns GameObject</returns>
    GameObject GetPooledObject(string prefabName)
    {
        // Unity names an instantiated copy after its prefab with "(Clone)" appended, so a prefab
        // named Bullet is matched by copies named Bullet(Clone).
        string _objectName = prefabName + "(Clone)";

        for (int item = 0; item < pooledObjectList.Count; item++)
        {
            // An inactive copy counts as free, and the first free match in list order is the one
            // reused.
            if (!pooledObjectList[item].activeInHierarchy && pooledObjectList[item].name == _objectName)
            {
                return pooledObjectList[item];
            }
        }

        for (int item = 0; item < pooledObjectPrefabs.Length; item++)
        {
            // The pool grows only for prefabs marked willGrow, and the new copy joins the list so
            // it can be reused later.
            if (pooledObjectPrefabs[item].obj.name == prefabName && pooledObjectPrefabs[item].willGrow)
            {
                GameObject gObj = Instantiate(pooledObjectPrefabs[item].obj);
                gObj.transform.SetParent(transform);
                pooledObjectList.Add(gObj);
                return gObj;
            }
        }

        return null;
    }

    void DeactivatePooledObjectAfterDelay(GameObject go, float time)
    {
        StartCoroutine(DisableGameObject(go, time));
    }

    IEnumerator DisableGameObject(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }
}

/// <summary>
/// One pool entry holds the prefab, the number of copies made in Start, and whether more copies may
/// be created on demand.
/// </summary>
[System.Serializable]
public struct Prefab
{
    public GameObject obj;
    public int pooledAmount;
    public bool willGrow;
}
