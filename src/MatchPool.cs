/*
 * Reuses instantiated objects per key under a child container. CreateObj returns the first entry
 * not in use, reset and given a new lifetime. Otherwise it instantiates a copy and adds a
 * PoolObject, which counts its lifetime down and hands itself back through RecycleObj. RecycleObj
 * deactivates the object and reparents it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchPool : MonoBehaviour {
	public static MatchPool Instance;
	private GameObject PoolContainer;
	private Dictionary<string,List<PoolObject> > pool = new Dictionary<string,List<PoolObject>  >();

	void Awake () {
		Instance = this;
		PoolContainer = new GameObject("PoolContainer");
		PoolContainer.transform.parent = transform;
	}

	public GameObject CreateObj(string key,GameObject obj,float lifetime) {
		if (pool.ContainsKey(key)) {
			List<PoolObject> g = pool[key];
			foreach (PoolObject go in g) {
				if (!go.InUse) {
					// ResetObj rewinds child particle systems and reactivates the object.
					ResetObj(go);
					go.LifeTime = lifetime;
					go.InUse = true;
					return go.gameObject;
				}
			}
		} else {
			pool[key] = new List<PoolObject>();
		}
		// A lifetime of 0 returns a plain instance that the pool does not track and will not
		// recycle.
		if (lifetime == 0) {
			return Instantiate(obj) as GameObject;
		}
		PoolObject newobj = Instantiate(obj).AddComponent<PoolObject>();
		newobj.transform.parent = PoolContainer.transform;
		newobj.InUse = true;
		newobj.enabled = true;
		newobj.LifeTime = lifetime;
		pool[key].Add(newobj);
		newobj.InUse = true;
		return newobj.gameObject;
	}

	//回收
	public void RecycleObj(GameObject obj) {
		if (obj == null) return;
		obj.GetComponent<PoolObject>().InUse = false;
		obj.SetActive(false);
		if (PoolContainer == null) { return;}
		obj.transform.parent = PoolContainer.transform;
	}

	public void Clear() {
		foreach (string key in pool.Keys) {
			List<PoolObject> g = pool[key];
			foreach (PoolObject go in g) {
				Destroy(go.gameObject);
			}
		}
		// Destroys every pooled object under every key, including objects still in use.
		pool.Clear();
	}
		
	private void ResetObj(PoolObject newobj) {
		ParticleSystem[] pss = newobj.gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in pss) {
			ps.time = 0;
			ps.playOnAwake = true;
		}
		newobj.gameObject.SetActive(true);
	}

}
