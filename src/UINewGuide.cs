/*
 * Runs the in-match tutorial as a step machine driven by the manager's current guide type and a
 * local step counter, newGuideStepIndex. CheckGuideState is the one dispatcher: it reads both
 * values, shows the matching panel (instruction popup, guide girl dialogue or hint board) and
 * turns match buttons back on as lessons unlock them. The counter moves forward through
 * BtnGrilClick, which the dialogue and mask buttons and the server's tutorial-complete and
 * tutorial-reset messages all call. SaveNewGuideType saves a new type and then calls the
 * dispatcher again. Update polls the player's raw control input to hide hint sprites once the
 * expected input appears.
 */
using message;
using System;
using System.Collections.Generic;
using System.Globalization;
using Game;
using TsiU;
using UnityEngine;

public class UINewGuide : BaseUI
{

	NewGuideUINode ui;

	/// <summary>
	/// Keywords that dialogue text can mark as #keyword#; ReplaceStringColor recolors each marked
	/// one. List order does not matter, because the # delimiters stop a shorter keyword from
	/// matching inside a longer one.
	/// </summary>
	List<string> NewGuide_TYPE;
	/// <summary>
	/// Color markup for highlighted keywords; boardNorStr wraps the whole dialogue, and each [-]
	/// closes one color.
	/// </summary>
	string boardKeyStr = "[f75d00]{0}[-]";
	string boardNorStr = "[000000FF]{0}[-]";
    UIPlayTween instructionPlayTween;
    TweenPosition boardPlayTween;
	NewGuideType curState;
    List<int> playerList;
    GameObject pointObj;
    /// <summary>
    /// Starts at 1 for the Welcome dialogue. Dribble steps are 2–8, pass steps 9–15, and 23 is the
    /// closing dialogue. CheckGuideState raises any value below a lesson's first step up to that
    /// step.
    /// </summary>
    int newGuideStepIndex = 1;
    List<Vector3> fromList = new List<Vector3>() {
     new Vector3(335,-77,0),
     new Vector3(187,-143,0),
     new Vector3(356,33,0)
    };

    List<Vector3> toList = new List<Vector3>() {
     new Vector3(358,-114,0),
     new Vector3(233,-163,0),
     new Vector3(396,0,0)
    };

	public UINewGuide()
	{
		NewGuide_TYPE = new List<string> ();
		NewGuide_TYPE.Add ("《街头球球》");
		NewGuide_TYPE.Add ("滑动摇杆");
		NewGuide_TYPE.Add ("左侧摇杆");
		NewGuide_TYPE.Add ("射门");
		NewGuide_TYPE.Add ("射门键");
		NewGuide_TYPE.Add ("长按");
		NewGuide_TYPE.Add ("绿色");
		NewGuide_TYPE.Add ("传球");
		NewGuide_TYPE.Add ("传球键");
		NewGuide_TYPE.Add ("合作是取胜关键");
		NewGuide_TYPE.Add ("要球键");
		NewGuide_TYPE.Add ("AI");
		NewGuide_TYPE.Add ("过人");
		NewGuide_TYPE.Add ("过人键");
		NewGuide_TYPE.Add ("铲球键");
		NewGuide_TYPE.Add ("铲球");
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		ui = new NewGuideUINode ();
		ui.InitListen (base.transform);
        // Server tutorial messages move the counter forward; OnClose must remove these with the
        // same delegates.
        NetManager.Instance.RegHandler<m_tutorial_complete_toc>((int)MsgType.TutorialComplete, onTutorialComplete);
        NetManager.Instance.RegHandler<m_tutorial_reset_toc>((int)MsgType.TutorialReset, onTutorialReset);

		// Closing the instruction moves to Welcome; the girl dialogue button and the board mask
		// both advance one step.
		ui.m_Button_CloseInstruction.onClick = new Action<BaseUIButton>(BtnInstructionClick);
		ui.m_Button_CloseGril.onClick = new Action<BaseUIButton> (BtnGrilClick);
        ui.m_Button_BoradMask.onClick = new Action<BaseUIButton>(BtnGrilClick);
		boardPlayTween = ui.GameObj_BoardRoot.GetComponent<TweenPosition>();
		instructionPlayTween = ui.GameObj_Instruction.GetComponent<UIPlayTween>();
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        // In tutorial mode the three action buttons start hidden. CheckGuideState shows Button1 at
        // step 5, Button2 at step 9 and Button3 when the tutorial ends.
        if (MatchData.CurrentMode == GameMode.Tutorial)
        {
            if (match != null)
            {
                match.node.m_Button_Button1.gameObject.SetActive(false);
                match.node.m_Button_Button2.gameObject.SetActive(false);
                match.node.m_Button_Button3.gameObject.SetActive(false);
            }
        }
		// Dispatches once at open so the panel for the saved guide type appears at once.
		CheckGuideState ();
	}

    protected override void OnClose()
    {
        base.OnClose();
        IsDestroy = true;
        // ShowPoint creates the pointer effect lazily, so it exists only if a step used it.
        if (pointObj != null)
        {
            GameObject.Destroy(pointObj);
        }
        NetManager.Instance.UnRegHandler<m_tutorial_complete_toc>((int)MsgType.TutorialComplete, onTutorialComplete);
        NetManager.Instance.UnRegHandler<m_tutorial_reset_toc>((int)MsgType.TutorialReset, onTutorialReset);
    }

	void Update ()
	{
		if (ui == null || ui.GameObj_Girl == null) {
			Debuger.Log ("---**************--------------");
		}
        // During input steps, reads the self player's raw control cache each frame and hides the
        // hint once the player acts: slot 0 or 1 at dribble step 3, slot 2 at dribble step 7, slot
        // 3 at pass steps 11 and 13. CheckGuideState shows these hints again when a step needs
        // them.
        if (TSingleton<NewGuideMgr>.Instance.curGuideType == NewGuideType.TutorialDribble && newGuideStepIndex == 3)
        {
            float[] ctrlData = GetRawDataCache();
            if (ctrlData[0] > 0 || ctrlData[1] > 0)
            {
                ui.GameObj_Board.SetActive(false);
            }
        }
        else if (TSingleton<NewGuideMgr>.Instance.curGuideType == NewGuideType.TutorialDribble && newGuideStepIndex == 7)
        {
            float[] ctrlData = GetRawDataCache();
            if (ctrlData[2] > 0)
            {
                ui.GameObj_BtnSprite1.SetActive(false);
            }
        }
        else if (TSingleton<NewGuideMgr>.Instance.curGuideType == NewGuideType.TutorialPass1)
        {
            if (newGuideStepIndex == 11 || newGuideStepIndex == 13)
            {
                float[] ctrlData = GetRawDataCache();
                if (ctrlData[3] > 0)
                {
                    ui.GameObj_BtnSprite2.SetActive(false);
                }
            }
        }
	}

	void BtnInstructionClick(BaseUIButton btn)
	{
        SaveNewGuideType(NewGuideType.Welcome);
	}

    void BtnGrilClick(BaseUIButton btn)
    {
        // Clicks and server messages share this one counter; CheckGuideState then picks the panel
        // for the new value.
        newGuideStepIndex += 1;
        CheckGuideState();
    }

    string ReplaceStringColor(string tempStr)
    {
        // Wraps the whole text in the normal color, then replaces each #keyword# with the keyword
        // in the highlight color. Example: "按#射门#" becomes "[000000FF]按[f75d00]射门[-][-]".
        string finalStr = string.Format(boardNorStr, tempStr);
        foreach (var item in NewGuide_TYPE)
        {
            string preStr = string.Format("#{0}#", item);
            if (finalStr.IndexOf(preStr) > -1)
            {
                string replaceStr = string.Format(boardKeyStr, item);
                finalStr = finalStr.Replace(preStr, replaceStr);
            }
        }
        return finalStr;
    }

    void CheckGuideState()
    {
        // Coordinate rows are looked up by the guide type's integer value, not by step. If no row
        // exists, playerList keeps its previous value.
        NewGuideCoordConfig coord = GetNewGuideCoordByStepID((int)NewGuideMgr.Instance.curGuideType);
        if (coord != null)
        {
            playerList = ChangePlayerIDByStr(coord.BattlePlayers);
        }
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
		switch (NewGuideMgr.Instance.curGuideType) 
		{
		case NewGuideType.Instruction:
			NewGuideInstructionStep ();
			break;
		case NewGuideType.Welcome:
            // Step 1 shows the welcome dialogue. The next advance saves TutorialDribble, and
            // SaveNewGuideType then calls this method again, which raises the counter to 2.
            if (newGuideStepIndex == 1)
            {
                NewGuideGirlStep();
                ShowTutorialTitle("训练开始");
            }
            else
            {
                SaveNewGuideType(NewGuideType.TutorialDribble);
            }
			break;
        case NewGuideType.TutorialDribble:
            // A counter left at a Welcome value, or reset to 1 by onTutorialReset, jumps to this
            // lesson's first step.
            if (newGuideStepIndex < 2)
            {
                newGuideStepIndex = 2;
            }
            if (newGuideStepIndex == 2)
            {
                NewGuideGirlStep();
                // Places the first listed battle player at Coord_1 and the pointer effect at
                // Coord_2, both parsed from "x,y,z" text. playerList must hold at least one id
                // here.
                MatchPlayer player = MatchPlayerManager.Instance.GetPlayer(playerList[0]);
                player.transform.position = ChangeVector3ByStr(coord.Coord_1);
                Vector3 pointVec = ChangeVector3ByStr(coord.Coord_2);
                ShowPoint(true, pointVec);
                ShowTutorialTitle("移动练习");
            }
            else if (newGuideStepIndex == 3)
            {
                // Mask hidden so the player has to act, with the slide gesture shown.
                NewGuideJoyStep(false, true);
            }
            else if (newGuideStepIndex == 4)
            {
                NewGuideJoyStep(true);
            }
            else if (newGuideStepIndex == 5)
            {
                NewGuideJoyStep(true);
                match.node.m_Button_Button1.gameObject.SetActive(true);
            }
            else if (newGuideStepIndex == 6)
            {
                NewGuideGirlStep();
                ShowTutorialTitle("射门练习");
            }
            else if (newGuideStepIndex == 7)
            {
                NewGuideJoyStep(false);
                ui.GameObj_BtnSprite1.SetActive(true);
            }
            else if (newGuideStepIndex == 8)
            {
                NewGuideJoyStep(true);
            }
            else
            {
                // Past step 8, the pass lesson is saved as the guide type, the current match is
                // quit and Login_2 runs.
                ReLoginTutorial(NewGuideType.TutorialPass1);
            }
            break;
        case NewGuideType.TutorialPass1:
            if (newGuideStepIndex < 9)
            {
                newGuideStepIndex = 9;
            }
            if (newGuideStepIndex == 9)
            {
                // Pauses the game while the pass board explains; step 11 unpauses it when the
                // player must pass.
                NewGuideMgr.Instance.RequestPauseGame(true);
                NewGuideJoyStep(true);
                ShowTutorialTitle("传球练习");
                match.node.m_Button_Button1.gameObject.SetActive(true);
                match.node.m_Button_Button2.gameObject.SetActive(true);
            }
            else if (newGuideStepIndex == 10)
            {
                NewGuideGirlStep();
            }
            else if (newGuideStepIndex == 11)
            {
                NewGuideMgr.Instance.RequestPauseGame(false);
                // Steps 11 and 13 hide the mask and show BtnSprite2; Update hides that sprite
                // again once input slot 3 is above zero.
                NewGuideJoyStep(false, false, 2);
                ui.GameObj_BtnSprite2.SetActive(true);
            }
            else if (newGuideStepIndex == 12)
            {
                NewGuideJoyStep(true);
            }
            else if (newGuideStepIndex == 13)
            {
                NewGuideJoyStep(false, false, 2);
                ui.GameObj_BtnSprite2.SetActive(true);
            }
            else if (newGuideStepIndex == 14)
            {
                NewGuideJoyStep(true);
            }
            else if (newGuideStepIndex == 15)
            {
                // Jumps to 23 so the closing dialogue comes from step row 23. The next advance
                // gives 24, which falls through to the else branch.
                newGuideStepIndex = 23;
                NewGuideGirlStep();
                NewGuideMgr.Instance.RequestPauseGame(true);
                ShowTutorialTitle("训练结束");
            }
            else
            {
                // SaveNewGuideType returns early for TutorialFinish, so there is no further
                // dispatch. Then the match-end screen opens, Button3 is restored, the match UI is
                // hidden and this UI closes.
                SaveNewGuideType(NewGuideType.TutorialFinish);
                UIManager.Instance.OpenUI<UIMatchEnd>();
                if (match != null)
                {
                    match.node.m_Button_Button3.gameObject.SetActive(true);
                    match.gameObject.SetActive(false);
                }
                UIManager.Instance.CloseUI<UINewGuide>();
            }
            break;
        case NewGuideType.TutorialFinish:
            break;
		}
        // Runs after every dispatch, including nested ones, so the match HUD stays hidden while
        // the guide is active.
        HideMatchUI();
    }

    void ReLoginTutorial(NewGuideType mNewGuideType)
    {
        SaveNewGuideType(mNewGuideType);
        Game.MatchManager.Instance.QuitMatch(false);
        GameModule.Instance.Login_2();
    }
    void HideMatchUI()
    {
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        if (match == null)
        {
            return;
        }
        match.node.GameObj_Tips.SetActive(false);   
        match.node.GameObj_Top.SetActive(false);
        match.node.GameObj_Field.SetActive(false);
        match.node.GameObj_MatchStart.SetActive(false);
        match.node.GameObj_ActTip.SetActive(false);     
        match.node.GameObj_Goal.SetActive(false);
        match.node.GameObj_Goal2.SetActive(false);
        match.node.Label_GameStart.gameObject.SetActive(false); 
        match.node.GameObj_NetStat.SetActive(false);    
        match.node.GameObj_AITip.SetActive(false);      
        match.node.GameObj_Replay.SetActive(false);     
        match.node.GameObj_AttackAssist.SetActive(false);
        match.node.GameObj_IsOffSide.SetActive(false);  
        match.node.GameObj_WaitingTip.SetActive(false);
        match.node.GameObj_Voice.SetActive(false);  
    }
    void ShowPoint(bool isShow, Vector3 pointPos = default(Vector3))
    {
        // Created once and reused. Calling with false also moves it to the origin, since pointPos
        // defaults to zero.
        if (pointObj == null)
        {
            pointObj = ResMgr.Instance.GetObjInstance("Fx/Point");
        }
        pointObj.transform.position = pointPos;
        pointObj.SetActive(isShow);
    }

    void SaveNewGuideType(NewGuideType type)
    {
        // Saves the id and updates the manager before dispatching, so CheckGuideState sees the new
        // type.
        PlayerSetting.Instance.NewGuideId = (int)type;
        NewGuideMgr.Instance.curGuideType = type;
        if (type == NewGuideType.TutorialFinish)
        {
            return;
        }
        CheckGuideState();
    }

    void ShowTutorialTitle(string title)
    {
        ui.Label_Title.text = title;
        ui.GameObj_TutoriaTitle.SetActive(true);
        GameObject click = ui.GameObj_TutoriaTitle;
        TweenPosition tp = click.GetComponent<TweenPosition>();
        // Resets before playing so the title slides in again each time, even after an earlier
        // tween has finished.
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    void NewGuideInstructionStep()
    {
        ui.GameObj_Girl.SetActive(false);
        ui.GameObj_Board.SetActive(false);
        ui.GameObj_Instruction.SetActive(true);
        if (instructionPlayTween != null)
        {
            // Starts at half scale with resetOnPlay so the popup animates from the same state
            // every time.
            ui.GameObj_Instruction.transform.localScale = Vector3.one * 0.5f;
            instructionPlayTween.resetOnPlay = true;
            instructionPlayTween.Play(true);
        }
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        if (match != null)
        {
            match.SetJoyStickDepth(1, 0.35f);
        }
    }

    void NewGuideGirlStep()
    {
        ui.GameObj_Girl.SetActive(true);
        ui.GameObj_Board.SetActive(false);
        ui.GameObj_Instruction.SetActive(false);
        // The typewriter is off while the text is replaced, then reset, so new dialogue types out
        // from its first character. GetNewGuideStepByID returns null for an unknown id, so every
        // counter value shown here needs a step row.
        TypewriterEffect typewriter = ui.Label_GirlContent.GetComponent<TypewriterEffect>();
        typewriter.enabled = false;
        NewGuideStepConfig step = GetNewGuideStepByID(newGuideStepIndex);
        ui.Label_GirlContent.text = ReplaceStringColor(step.Dialogue);
        typewriter.enabled = true;
        typewriter.ResetToBeginning();
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        if (match != null)
        {
            match.SetJoyStickDepth(1, 0.35f);
        }
        
    }

    public void NewGuideJoyStep(bool showBtn = false, bool showGesture = false, int posIndex = 1)
    {
        ui.GameObj_Girl.SetActive(false);
        ui.GameObj_Board.SetActive(true);
        ui.GameObj_Instruction.SetActive(false);
        // With showBtn true, the mask is visible so a tap advances, and the joystick gets depth 1.
        // With showBtn false, the mask is hidden so the player must act, and the joystick gets
        // depth 54.
        ui.m_Button_BoradMask.gameObject.SetActive(showBtn);
        ui.GameObj_SlideGesture.SetActive(showGesture);
        NewGuideStepConfig step = GetNewGuideStepByID(newGuideStepIndex);
        ui.Label_BoardContent.text = ReplaceStringColor(step.Dialogue);
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        if (match != null)
        {
            if (showBtn)
            {
                match.SetJoyStickDepth(1, 0.35f);
            }
            else
            {
                match.SetJoyStickDepth(54, 0.35f);
            }
        }
        if (boardPlayTween != null)
        {
            boardPlayTween.ResetToBeginning();
            boardPlayTween.PlayForward();
        }
    }

    float[] GetRawDataCache()
    {
        // Falls back to six zeros when there is no self player or its cache is null or empty, so
        // Update reads zeros instead of failing.
        float[] ctrlData = new float[6];
        MatchPlayer player = MatchPlayerManager.Instance.SelfPlayer;
        if (player != null)
        {
            float[] data = player.UserControlRawDataCache;
            if (data != null && data.Length > 0)
            {
                ctrlData = data;
            }
        }
        return ctrlData;
    }

    void onTutorialReset(m_tutorial_reset_toc arg)
    {
        Debug.LogWarning("重置：" + arg.tutorial_id);
        // Only the saved id changes; curGuideType is left as it is. A counter of 0 plus
        // BtnGrilClick's increment gives 1, which CheckGuideState raises to the lesson's first
        // step (2 or 9). Other ids leave the counter unchanged.
        switch ((message.GameModeDetail)arg.tutorial_id)
        {
            case message.GameModeDetail.TutorialDribble:
                PlayerSetting.Instance.NewGuideId = (int)NewGuideType.TutorialDribble;
                newGuideStepIndex = 0;
                break;
            case message.GameModeDetail.TutorialPassBase:
                PlayerSetting.Instance.NewGuideId = (int)NewGuideType.TutorialPass1;
                newGuideStepIndex = 0;
                break;
        }
        ShowBlackBG();
        BtnGrilClick(null);
    }

    void ShowBlackBG()
    {
        UIMatch match = UIManager.Instance.GetMain<UIMatch>();
        // Replays the match's black background tween from its start.
        match.node.Sprite_BlackBG.gameObject.SetActive(true);
        UIPlayTween playTween = match.node.Sprite_BlackBG.GetComponent<UIPlayTween>();
        playTween.resetOnPlay = true;
        playTween.Play(true);
    }
    void onTutorialComplete(m_tutorial_complete_toc arg)
    {
        // Dribble server step 1 also hides the pointer effect; step 2 only advances.
        if (arg.tutorial_id == (int)GameModeDetail.TutorialDribble && arg.step == 1)
        {
            ShowPoint(false);
            BtnGrilClick(null);
        }
        else if (arg.tutorial_id == (int)GameModeDetail.TutorialDribble && arg.step == 2)
        {
            BtnGrilClick(null);
        }
        else if (arg.tutorial_id == (int)GameModeDetail.TutorialPassBase)
        {
            // Pass server step 1 only logs. Any other pass step stores the reward exp and sets
            // level 2 with the level-up flag before advancing.
            if (arg.step == 1)
            {
                Debug.LogWarning("传球完成" + arg.step);
            }
            else
            {
                Debug.LogWarning("要球完成" + arg.step);
                MatchData.Instance.matchEndrewardExp = arg.reward_exp;
                MatchData.Instance.level = 2;
                MatchData.Instance.isLevelUP = true;
            }
            BtnGrilClick(null);
        }
    }

    Vector3 ChangeVector3ByStr(string str)
    {
        Vector3 vec;
        vec = new Vector3();
        if (!string.IsNullOrEmpty(str))
        {
            // Expects invariant-culture "x,y,z", so "1.5,0,-2" gives (1.5, 0, -2). Null or empty
            // gives Vector3.zero; fewer than three parts throws.
            string[] sourceStrArray = str.Split(',');
            vec.x = float.Parse(sourceStrArray[0], CultureInfo.InvariantCulture);
            vec.y = float.Parse(sourceStrArray[1], CultureInfo.InvariantCulture);
            vec.z = float.Parse(sourceStrArray[2], CultureInfo.InvariantCulture);
        }
        return vec;
    }

    List<int> ChangePlayerIDByStr(string str)
    {
        List<int> tempList = new List<int>();
        // "3,7" gives [3, 7]; null or empty gives an empty list.
        if (!string.IsNullOrEmpty(str))
        {
            string[] sourceStrArray = str.Split(','); ;
            foreach (var item in sourceStrArray)
            {
                tempList.Add(int.Parse(item));
            }
        }
        return tempList;
    }

    NewGuideStepConfig GetNewGuideStepByID(int id)
    {
        // Linear scan that returns the first row with a matching Id, or null.
        List<NewGuideStepConfig> newGuideStepList = ConfigManager.newGuideStepConfig.GetList();
        foreach (var item in newGuideStepList)
        {
            if (item.Id == id)
            {
                return item;
            }
        }
        return null;
    }

    NewGuideCoordConfig GetNewGuideCoordByStepID(int stepID)
    {
        // Same linear lookup over coordinate rows; null when no row matches.
        List<NewGuideCoordConfig> newGuideCoordList = ConfigManager.newGuideCoordConfig.GetList();
        foreach (var item in newGuideCoordList)
        {
            if (item.Id == stepID)
            {
                return item;
            }
        }
        return null;
    }
}
