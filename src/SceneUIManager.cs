/*
 * Lazily creates one persistent root object with a UIPanel for scene UI; later Init calls reuse
 * it.
 */
using UnityEngine; 

public class SceneUIManager : Singleton<SceneUIManager> {

	public GameObject UIRoot;

	public void Init()
	{
		if(UIRoot == null)
		{
			UIRoot  = new GameObject("SceneUIRoot");
			UIRoot.AddComponent<UIPanel>();
			GameObject.DontDestroyOnLoad(UIRoot);
		}

	}

}
