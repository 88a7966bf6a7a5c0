using UnityEngine;

public class PoolObject : MonoBehaviour {
	public float LifeTime;
	public bool InUse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (LifeTime <= 0) {
			MatchPool.Instance.RecycleObj(gameObject);
			return;
		}
		LifeTime -= Time.deltaTime;
	}
}
