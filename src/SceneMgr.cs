/*
 * Moves the game between login and the match scene. GoMatch initializes at once when the match
 * scene is already active. Otherwise it runs EnterMatch on GameCenter: bundle data, an async scene
 * load with progress text, audio preload, field size and camera setup, then MatchSceneInit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneMgr : Singleton<SceneMgr> {
	public const string MATCH = "zuqiu";
	public const string MATCH1 = "match002";

	public AsyncOperation LoadState;//当前场景加载信息
	/// <summary>
	/// Invoked without a null check, so it must be assigned before GoMatch.
	/// </summary>
	public System.Action onEnterMatchOK;
	public readonly string[] scns = { MATCH, MATCH1};

	public void GoLogin() {
		UIManager.Instance.OpenMain<UILogin>();
		GameData.Instance.CurrentState = GameState.Login;
		AudioManager.Instance.PlaySoundBack ("Music_menu", 1);
	}

	public void GoMatch() {

		if (SceneManager.GetActiveScene().name == CurScene) {
			Debuger.Log("进入比赛场景  CurScene :" + CurScene + "====");
			MatchSceneInit();
		} else {
			Debuger.Log("进入比赛场景  CurScene :*************");
			GameCenter.instance.StartCoroutine(EnterMatch());
			AudioManager.Instance.StopAllSound (1);
			AudioManager.Instance.PlaySoundBack ("Ambience_street", 1);
		}
	}

	IEnumerator EnterMatch() {
		Debuger.Log("进入比赛场景  加载场景数据中  *******");
		ResMgr.Instance.LoadSceneData(CurScene);

		UIManager.Instance.MsgUI.ShowLoading("加载场景数据中...");

		yield return 0;
		//加载场景异步
		LoadState = SceneManager.LoadSceneAsync(CurScene);
		while (!LoadState.isDone) {
			// Progress 0.9 shows as "90%".
			UIManager.Instance.MsgUI.ShowLoading("场景加载中" + (int)(LoadState.progress * 100) + "%");
			yield return 0;
		}
		PreloadAsset();
		yield return 0;

		var scenecfg = GameCfg.GameConfig.camera.GetSceneCfg(CurScene);
		// Overwrites MatchUtil.FieldSize so the half-field and area tests use this scene's size.
		MatchUtil.FieldSize = scenecfg.GetSceneF2("size", "mode0");
		Game.MatchCameraManager.Instance.InitMatch();
		UIManager.Instance.MsgUI.HideLoading();
        MatchSceneInit();

    }
	/// <summary>
	///  预加载一些比赛中会用到的资源
	/// </summary>
	void PreloadAsset() {
		AudioManager.Instance.PreloadAudio("Ambience_street", "Ambience_sea");
	}

	void MatchSceneInit() {
		// Adds GameStarter only once, even across repeated match entries.
		if (GameCenter.instance.gameObject.GetComponent<Game.GameStarter>() == null)
			GameCenter.instance.gameObject.AddComponent<Game.GameStarter>();
        GameData.Instance.CurrentState = GameState.Match;
        onEnterMatchOK();
	}

	public string CurScene {
		get {
            // Always the second scene, whatever is in scns.
            return MATCH1;
		}
	}
}
