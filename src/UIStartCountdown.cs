/*
 * Runs the kickoff sequences on the main UI's coroutines. At match start it counts down, then
 * shows the start text and fires StartMatch. At half time it shows the first-half text, counts
 * down, plays a black-background tween and then shows the second-half text. StartCountdown picks
 * the path from isMiddle, and the coroutines chain through shared fields: _countNum counts ticks
 * up to _maxstep. The countdown ticks once a second by starting a new coroutine for each tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;

// 比赛开始前显示倒数计时器
public class UIStartCountdown
{
	private MatchUINode node;
    private BaseUI mainui;

    private bool _isMiddle;
    private int _countNum;
    private int _maxstep;
    private UINumber countDownNumber;

    private UIPlayTween MatchStepText;

    private UIPlayTween MatchBgTween;


	public UIStartCountdown(MatchUINode node,BaseUI matchui)
	{
		this.node = node;
        mainui = matchui;
		node.GameObj_MatchStart.gameObject.SetActive(true);

		// The countdown number is added at runtime and kept hidden until the first tick.
		countDownNumber = node.GameObj_CountDown.AddComponent<UINumber> ();
		countDownNumber.Number = 10;
		countDownNumber.gameObject.SetActive(false);

        countDownNumber.gameObject.AddComponent<UIPlayTween>().enabled=false;

        node.Label_GameStart.gameObject.SetActive(false);

        MatchStepText = node.Label_GameStart.GetComponent<UIPlayTween>();
        // resetOnPlay makes each Play restart the tween from the beginning. The label is replayed
        // for each match step.
        MatchStepText.resetOnPlay = true;

        MatchBgTween = node.Sprite_BlackBG.GetComponent<UIPlayTween>();
        MatchBgTween.resetOnPlay = true;
	}

    //显示倒数动画
    //num倒数数字 最大 9
    //isMiddle是否中场开始倒数
	public void StartCountdown(int num,bool isMiddle=false)
	{
        _isMiddle = isMiddle;

        // The count is capped at 9. For example, StartCountdown(12) counts 9 down to 1.
        if (num > 9)
        {
            num = 9;           
        }
        _maxstep = num;

        _countNum = 0;
        node.GameObj_MatchStart.gameObject.SetActive(true);
        countDownNumber.Number = num;

        // For the match-start path, the coroutine runs its first tick before KickOff fires on the
        // next line. The half-time path starts with the first-half text instead.
        UIManager.Instance.GetMain<UIMatch>().ShowInput();

        if(isMiddle)
            MiddleBegin();
        else
            MatchBegin();

        MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.Camera_KickOff);

	}

    //比赛开始
    private void MatchBegin()
    {
        mainui.StartCoroutine(_CountdownTick());
    }

    //中场开始
    private void MiddleBegin()
    {
        mainui.StartCoroutine(_FirstHalfOver());
    }
   

    private IEnumerator _FirstHalfOver()
    {
        
        PlayMatchStep("上半场结束");
        yield return new WaitForSeconds(1.5f);//动画开始、演唱、结束

        MatchStepText.gameObject.SetActive(false);

        mainui.StartCoroutine(_CountdownTick());
        
    }

    private IEnumerator _CountdownTick()
    {
        // After the last tick, the start path goes to _MatchStart and the half-time path goes
        // straight to _CountdownEnd. The kickoff whistle plays on both paths. With num = 0 the
        // countdown is skipped.
        if (_countNum >= _maxstep)
        {
            if(_isMiddle)
                _CountdownEnd();
            else
                mainui.StartCoroutine(_MatchStart());
            //播放开场音效
            AudioManager.Instance.PlaySoundOnce("TempMatchSound/Whistling_KickOff", 0.5f);
            yield break;
        }

        AudioManager.Instance.PlaySoundOnce("Count_down", 0.5f);

        // Shows the remaining count. For example, with _maxstep 3 the ticks show 3, 2 and 1.
        countDownNumber.Number = _maxstep - _countNum;
        countDownNumber.gameObject.SetActive(true);
        _countNum++;
        yield return new WaitForSeconds(1);

        mainui.StartCoroutine(_CountdownTick());
    }

    private IEnumerator _MatchStart()
    {
        yield return new WaitForSeconds(0.5f);
        // The new-player guide check is skipped when GameModule reports isWindow.
        if (!GameModule.Instance.isWindow)
        {
            NewGuideMgr.Instance.CheckOpenNewGuide();
        }
        countDownNumber.gameObject.SetActive(false);
        PlayMatchStep("比赛开始");

        MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.Camera_Dribble);

        // StartMatch fires about 0.5 seconds after the last tick, as the start text begins.
        MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.StartMatch);

        yield return new WaitForSeconds(1.5f);//动画开始、演唱、结束

        MatchStepText.gameObject.SetActive(false);
        _CountdownEnd();
    }


    //显示下半场比赛开始
    private void _CountdownEnd()
    {
        // The root is hidden on both paths. Only the half-time path goes on to the second-half
        // text.
        node.GameObj_MatchStart.gameObject.SetActive(false);

        //中场开场
        if(_isMiddle)
        {
         
            MatchBgTween.gameObject.SetActive(true);
            MatchBgTween.Play(true);

            mainui.StartCoroutine(_SecondHalfStart());
         
        }
    }

    //显示下半场比赛开始
    private IEnumerator _SecondHalfStart()
    {
        
        yield return new WaitForSeconds(1f);//动画开始、演唱、结束
        MatchBgTween.gameObject.SetActive(false);


        PlayMatchStep("下半场开始");

        MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.Camera_Dribble);

        yield return new WaitForSeconds(1.5f);//动画开始、演唱、结束

        node.Label_GameStart.gameObject.SetActive(false);
          
    }

    //播放step 动画
    private void PlayMatchStep(string text)
    {
        //教学模式下 不显示 上/下半场
        if (MatchData.CurrentMode != message.GameMode.Tutorial)
        {
            node.Label_GameStart.text = text;
            node.Label_GameStart.gameObject.SetActive(true);
            MatchStepText.Play(true);
        }

    }
}
