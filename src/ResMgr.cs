/*
 * Loads assets either from Resources or from asset bundles, as GlobalCfg.useBundle selects. Each
 * result is cached under its lower-cased name. In bundle mode, Init must run first to load the
 * manifest that GetObj uses for dependencies.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;


public class ResMgr : Singleton<ResMgr> {
	Dictionary<string, Object> caches = new Dictionary<string, Object>();
	private AssetBundleManifest mainmf;


	public void Init() {
		if (!GlobalCfg.useBundle) {
			return;
		}
		var bundlepath = getBundlePath("gameassets");
		var mainAB = AssetBundle.LoadFromFile(bundlepath);


		foreach (var n in mainAB.GetAllAssetNames())
			Debug.Log("n:" + n);


		mainmf = mainAB.LoadAsset("assetbundlemanifest") as AssetBundleManifest;
	}


	//同步接口，需要预加载好
	public Object GetObj(string fname, bool isAsset = true) {
		fname = fname.ToLower();
		// A cached null is also returned, so a scene bundle or a failed load is not retried.
		if (caches.ContainsKey(fname)) {

			return caches[fname];
		}

		if (GlobalCfg.useBundle) {
			fname = fname.ToLower();
			foreach (var dep in mainmf.GetAllDependencies(fname))
				GetObj(dep);
			var bundlepath = getBundlePath(fname);
			if (bundlepath == null) {
				return null;
			}
			var gameAB = AssetBundle.LoadFromFile(bundlepath);
			if (isAsset) {
				string filename = Path.GetFileNameWithoutExtension(fname);
				caches[fname] = gameAB.LoadAsset(filename);
				return caches[fname];
			} else {
				// A bundle loaded only for its scene is cached as null to mark it as loaded.
				caches[fname] = null;
			}
		} else {
			if (isAsset) {
				caches[fname] = Resources.Load(fname);
				return caches[fname];
			} else {
				caches[fname] = null;
			}
		}
		return caches[fname];
	}

	public GameObject GetObjInstance(string fname, float lifetime = 0) {
		if(lifetime == 0)
		    return Object.Instantiate(GetObj(fname)) as GameObject;
		// A non-zero lifetime goes through MatchPool so the instance is recycled when it expires.
		return MatchPool.Instance.CreateObj(fname, GetObj(fname) as GameObject, lifetime);
	}

	//场景所需数据
	public void LoadSceneData(string fname) {
		if (GlobalCfg.useBundle) {
			GetObj(fname, false);
		}

	}

	//预加载所需数据
	public void PreloadAsset(params string[] fnamelist) {
		foreach (var fname in fnamelist)
			GetObj(fname);
	}

	private string getBundlePath(string fname) {
		fname = fname.ToLower();
		var filename = "gameassets/" + fname;
		var fileInfo = ResmgrNative.Instance.verLocal.groups["common"].listfiles;
		//先判断是否有这个文件
		if (!fileInfo.ContainsKey(filename))
			return null;
		var abInfo = fileInfo[filename];
		var hashfix = abInfo.ChangeFileHash(abInfo.hash);

		var bundlepath = Application.persistentDataPath + "/vercache/" + platform.platformString + "/common/gameassets/" + fname;

		var resourcespath = Application.dataPath + "!assets/" + platform.platformString + "/common/gameassets/" + fname + hashfix;

		//如果更新目录存在
		if (File.Exists(bundlepath)) {
			if (!File.Exists(resourcespath))//如果默认路径不存在返回缓存的
				return bundlepath;
			//判断时间
			var writData = File.GetLastWriteTime(bundlepath);
			var resData = File.GetLastWriteTime(resourcespath);
			// Uses the packaged copy, with the hash suffix, only when it is newer than the cached
			// copy. Otherwise the cached copy wins.
			if (resData > writData) {
				return resourcespath;
			} else {
				return bundlepath;
			}
		} else {
			return resourcespath;
		}
	}
}
