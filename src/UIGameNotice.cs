/*
 * Shows a notice panel whose text is entry 1 of the notice config, and decides what happens when
 * it is closed. If GlobalCfg.useSendSever is set, closing starts a coroutine that fetches the
 * server-list page and only proceeds when the JSON reply's "succ" is not "-1". Otherwise closing
 * goes straight to EnterLogin. EnterLogin closes this popup before starting the SDK login.
 */
using UnityEngine;
using TsiU;
using DG.Tweening;
using Game;


using System.Collections;

public class UIGameNotice : BaseUI
{
	private GameNoticeUINode ui;

	protected override void OnAwake()
	{
		base.OnAwake();
		ui = new GameNoticeUINode();
		ui.InitListen(this.transform);
		
		ui.m_Button_CloseNoticeButton.onClick = OnCloseNoticeButton;
		ui.Label_NoticeText.text = GameUtil.ProcessNewLine(ConfigManager.noticeConfig.GetByID(1).fontDesc);
		
	}

	private void OnCloseNoticeButton(BaseUIButton btn)
	{
		AudioManager.Instance.PlaySoundOnce("ui_closenotice");
		if (GlobalCfg.useSendSever)
		{
			StartCoroutine(H_RequestSeverList());
		}
		else
		{
			EnterLogin();
		}

	}

	IEnumerator H_RequestSeverList()
	{
		Debuger.Log("H_RequestSeverList");
		System.Security.SecurityElement childVersion = GlobalCfg.globalcfg.SearchForChildByTag("version");

        // The port and page are fixed, so only GlobalCfg.ServerIP varies between builds.
        string severurl = GlobalCfg.ServerIP + ":9903/get_server_list.php";

        WWW www = new WWW(severurl);
		
		Debuger.Log(www.url);

		// Suspends the coroutine until the request finishes. Error and text are only read after
		// this point.
		yield return www;
		
		if (www.error==null&&www.text!=null)
        {
			
			SimpleJson.JsonObject data= SimpleJson.SimpleJson.DeserializeObject(www.text) as SimpleJson.JsonObject;
			
			// Only the exact string "-1" stops the flow. The reason is shown in a box and the
			// notice stays open so the player can retry. Any other value continues to login.
			if (data["succ"].ToString()=="-1")
			{
				UIMessageBox.ShowBox(data["reason"].ToString(),"系统通知",null,null,true);
			}
			else
			{
				EnterLogin();
			}


        }
        else
        {

			Debug.LogWarning("Error:" + www.error);
			// A network error also leaves the notice open, with the raw error text shown to the
			// player.
			UIMessageBox.ShowBox(www.error, "系统错误",null,null,true);
			

		}
	}

	private void EnterLogin()
	{
		Singleton<UIManager>.Instance.CloseUI<UIGameNotice>();
		Singleton<GameModule>.Instance.SDKLogin();
	}
}
