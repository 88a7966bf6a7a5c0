/*
 * Tracks tutorial progress, using a server-side index kept in GameData and a local step id kept in
 * PlayerSetting. When the server index is -1, both checks force the default game mode and skip all
 * other work. CheckNewGuideFinish maps the local step to a game mode and caches it in
 * curGuideType. CheckOpenNewGuide reads that cached value, so it must run afterwards or it sees a
 * stale step. RequestPauseGame sends a pause or resume request through NetManager.
 */
using UnityEngine;

/// <summary>
/// 新手引导管理器
/// </summary>
public class NewGuideMgr : TsiU.TSingleton<NewGuideMgr>
{
    /// <summary>
    /// Index value that both IsFinishNewGuide and serverGuideOk treat as finished.
    /// </summary>
    public const int NewGuideMark_Finish = -1;

    /// <summary>
    /// 当前引导状态
    /// </summary>
    public NewGuideType curGuideType;

    /// <summary>
    /// 是否完成引导
    /// </summary>
    public bool IsFinishNewGuide
    {
        get
        {
            // The tutorial counts as finished when the server index equals -1 or the local step id
            // is at least 7, whichever comes first. The setter discards its value, so assignments
            // have no effect.
            if (Singleton<GameData>.Instance.NewGuideIndex == NewGuideMark_Finish || Singleton<PlayerSetting>.Instance.NewGuideId >= (int)NewGuideType.TutorialFinish)
            {
                return true;
            }
            return false;
        }
        private set
        {
            
        }
    }

    /// <summary>
    /// 服务器是否完成新手引导
    /// </summary>
    private bool serverGuideOk { get { return Singleton<GameData>.Instance.NewGuideIndex == NewGuideMark_Finish; } set { } }

    /// <summary>
    /// 根据新手引导进度设置游戏模式
    /// </summary>
    public void CheckNewGuideFinish()
    {
        if (serverGuideOk)
        {
            Singleton<GameModule>.Instance.gameModeDetail = message.GameModeDetail.Default;
            return;
        }

        // The cast does not check its input. A step id that matches none of the cases below leaves
        // gameModeDetail unchanged.
        curGuideType = (NewGuideType)Singleton<PlayerSetting>.Instance.NewGuideId;
        switch (curGuideType)
        {
            case NewGuideType.Instruction:
            case NewGuideType.Welcome:
            case NewGuideType.TutorialDribble:
                Singleton<GameModule>.Instance.gameModeDetail = message.GameModeDetail.TutorialDribble;
                break;
            case NewGuideType.TutorialPass1:
                Singleton<GameModule>.Instance.gameModeDetail = message.GameModeDetail.TutorialPassBase;
                break;
            case NewGuideType.TutorialFinish:
                Singleton<GameModule>.Instance.gameModeDetail = message.GameModeDetail.Default;
                break;
        }
    }

    /// <summary>
    /// 检查新手引导界面
    /// </summary>
    public void CheckOpenNewGuide()
    {
        if (serverGuideOk)
        {
            Singleton<GameModule>.Instance.gameModeDetail = message.GameModeDetail.Default;
            return;
        }

        // The screen opens only in Tutorial mode before the final step. In every other case it is
        // closed. When the server index is -1, the method returns early and leaves the screen as
        // it is.
        if (MatchData.CurrentMode == message.GameMode.Tutorial && curGuideType != NewGuideType.TutorialFinish)
        {
            Singleton<UIManager>.Instance.OpenUI<UINewGuide>();
        }
        else 
        {
            Singleton<UIManager>.Instance.CloseUI<UINewGuide>();
        }
    }

    /// <summary>
    /// 请求服务器暂停或继续游戏
    /// </summary>
    /// <param name="isPause">true:请求暂停游戏, false:继续游戏</param>
    public void RequestPauseGame(bool isPause)
    {
        var request = new message.m_pause_game_tos();
        request.yes = isPause;
        // The request goes out under message id 18 with yes set to the caller's flag.
        TsiU.TSingleton<Game.NetManager>.Instance.Send(18, request);
    }
}
