/*
 * Fixed-size object pools keyed by prefab instance ID, stored in dictionaries that callers own and
 * pass in. CreatePool fills a queue with inactive instances parented under this manager.
 * ReuseObject cycles through the queue, reactivating the next instance at a given pose. Pools must
 * be created before reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoolManager : MonoBehaviour
{
    private static SpawnPoolManager _Script;
    /// <summary>
    /// Lazily finds the first manager in the scene on first access and caches it. It returns null
    /// if none exists.
    /// </summary>
    public static SpawnPoolManager instance
    {
        get
        {
            if (_Script == null)
                _Script = FindObjectOfType<SpawnPoolManager>();
            return _Script;
        }
    }
    public void CreatePool(GameObject prefab, int poolSize, Dictionary<int, Queue<GameObject>> poolDictionary)
    {
        int _prefabID = prefab.GetInstanceID();

        // An existing pool for the prefab is left unchanged, so a second call with a larger size
        // does not grow it.
        if (!poolDictionary.ContainsKey(_prefabID))
        {
            poolDictionary.Add(_prefabID, new Queue<GameObject>());

            for (int x = 0; x < poolSize; x++)
            {
                GameObject newSpawn = Instantiate(prefab, gameObject.transform);
                newSpawn.SetActive(false);
                poolDictionary[_prefabID].Enqueue(newSpawn);
            }
        }
    }

    /// <summary>
    /// Round-robin reuse: the dequeued instance goes straight back to the end of the queue. With a
    /// pool of 3, the fourth call moves the first instance even if it is still in use. A pool
    /// created with size 0 makes Dequeue throw. An unknown prefab does nothing.
    /// </summary>
    public void ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation, Dictionary<int, Queue<GameObject>> poolDictionary)
    {
        int _prefabID = prefab.GetInstanceID();

        if (poolDictionary.ContainsKey(_prefabID))
        {
            GameObject _object = poolDictionary[_prefabID].Dequeue();
            _object.transform.position = position;
            _object.transform.rotation = rotation;
            _object.SetActive(true);
            poolDictionary[_prefabID].Enqueue(_object);
        }
    }
}
