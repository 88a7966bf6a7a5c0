/*
 * Runs the client's online flow and routes its server messages. On agent builds the platform SDK
 * logs in first; other builds skip it. An HTTP login_1 then returns a key, an HTTP request returns
 * the gateway address, and a socket login to the gateway is kept alive with heartbeats. An HTTP
 * login_2 returns the match server address and key, and a NetManager connection then carries
 * match, microphone, honor-hall and ping traffic. Init registers handlers once and Update runs
 * every frame. Each step reads fields written by the step before it, so the steps only work in
 * this order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using UnityEngine;
using Game;
using message;
using GNetwork;
using ProtoBuf;
using SimpleJson;
using TsiU;
using NetManager = Game.NetManager;

public class GameModule : Singleton<GameModule>
{

    #region 标题1
    /// <summary>
    /// Set only in FNSdkInit, so it stays null on non-agent builds.
    /// </summary>
    private FNSdkCallbackUnity mFNSdkCallbackUnity;
    /// <summary>
    /// Key/value pairs parsed from the last LoginComplete message; the name, uid and ext entries
    /// are copied into GameData from here.
    /// </summary>
    public Dictionary<string, string> FNSdkLoginDic { get; private set; }
    /// <summary>
    /// The listeners map the SDK's callback names to the handlers below. Init registers them before
    /// anything can call SDKLogin, so the login result has somewhere to arrive.
    /// </summary>
    private void FNSdkInit()
    {
        if (!GlobalCfg.IsAgent)
        {
            return;
        }
        Debuger.Log("FNSdkInit");
        mFNSdkCallbackUnity = FNSdkCallbackUnity.Instance;
        mFNSdkCallbackUnity.AddListener("FnSdkInitFailed", FnSdkInitFailed);
        mFNSdkCallbackUnity.AddListener("LoginError", LoginError);
        mFNSdkCallbackUnity.AddListener("LoginCancel", LoginCancel);
        mFNSdkCallbackUnity.AddListener("LoginComplete", LoginComplete);
        mFNSdkCallbackUnity.AddListener("LoginOutSuccess", LoginOutSuccess);
        mFNSdkCallbackUnity.AddListener("FnSdkNotNewVersion", FnSdkNotNewVersion);
        mFNSdkCallbackUnity.AddListener("FnSdkPaySuccess", FnSdkPaySuccess);
        mFNSdkCallbackUnity.AddListener("FnSdkInitSupprotFunction", FnSdkInitSupprotFunction);
    }
    private void FNSdkUpdate() { }
    private void FNSdkQuit()
    {
        FNSdk.Instance().ReleaseSDKAndExitApp();
    }
    #region 登陆 User Login
    /// <summary>
    /// Start of the login chain and the target of ReLogin. Agent builds wait for the SDK's
    /// LoginComplete callback, which then calls Login_1. Other builds go straight to Login_1 with
    /// the account and password saved in PlayerSetting.
    /// </summary>
    public void SDKLogin()
    {
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("4399登陆中...");
        if (GlobalCfg.IsAgent)
        {
            FNSdk.Instance().Login();
        }
        else
        {
            Login_1();
        }
    }
    /// <summary>
    /// Turns an SDK message into key/value pairs. Pairs are split on '@' when the text has one,
    /// otherwise on the SDK's separator char, and each pair is split at '='. For example
    /// "name=bob@uid=42" gives name→bob and uid→42. A repeated key keeps its last value. Only the
    /// first two parts of a pair are read, so a value that itself contains '=' is cut at that sign.
    /// </summary>
    private Dictionary<string, string> ParseMsg(string msg)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Keeps everything up to and including the last '}', dropping any trailing characters; a
        // message with no '}' is used whole.
        int lastIndex = msg.LastIndexOf('}');
        if (lastIndex != -1)
        {
            msg = msg.Substring(0, lastIndex + 1);
        }
        string[] datas;
        if (msg.Contains("@"))
        {
            datas = msg.Split('@');
        }
        else
        {
            datas = msg.Split(FNSdkCallbackUnity.SeparatorChar);
        }
        foreach (string data in datas)
        {
            string[] d = data.Split('=');
            string key = d[0].Trim();
            string value = d[1].Trim();
            dic[key] = value;
        }
        return dic;
    }
    private void FnSdkInitFailed(string msg)
    {
        Debuger.Log("FnSdkInitFailed:" + msg);
    }
    /// <summary>
    /// Stores the SDK identity in GameData for the login_1 form and then continues the chain. The
    /// message must contain name, uid and ext, since the dictionary indexer throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    private void LoginComplete(string msg)
    {
        Singleton<UIManager>.Instance.MsgUI.HideLoading();
        FNSdk.Instance().HideFloatBar();
        FNSdkLoginDic = ParseMsg(msg);
        mGameData.Agent_Uname = FNSdkLoginDic["name"];
        mGameData.Agent_UID = FNSdkLoginDic["uid"];
        mGameData.Agent_ext = FNSdkLoginDic["ext"];
        // With an empty user name the whole raw SDK reply is kept as Agent_Msg, which Login_1
        // sends in its msg field.
        if (string.IsNullOrEmpty(mGameData.Agent_Uname))
        {
            mGameData.Agent_Msg = msg;
        }
        Login_1();
    }
    private void LoginError(string msg)
    {
        Debuger.Log("LoginError:" + msg);
        Singleton<UIManager>.Instance.MsgUI.HideLoading();
    }
    private void LoginCancel(string msg)
    {
        Debuger.Log("LoginCancel:" + msg);
        Singleton<UIManager>.Instance.MsgUI.HideLoading();
    }
    /// <summary>
    /// Clears the saved account and password so the next Login_1 does not send the logged-out
    /// credentials, then on agent builds reopens the SDK login.
    /// </summary>
    private void LoginOutSuccess(string msg)
    {
        Debuger.Log("LoginOutSuccess:" + msg);
        Singleton<PlayerSetting>.Instance.Account = string.Empty;
        Singleton<PlayerSetting>.Instance.Pwd = string.Empty;
        if (GlobalCfg.IsAgent)
        {
            FNSdk.Instance().Login();
        }
    }
    private void FnSdkNotNewVersion(string msg)
    {
        Debuger.Log("FnSdkNotNewVersion:" + msg);
    }
    private void FnSdkPaySuccess(string msg)
    {
        Debuger.Log("FnSdkPaySuccess:" + msg);
    }
    private void FnSdkInitSupprotFunction(string msg)
    {
        Debuger.Log("FnSdkInitSupprotFunction:" + msg);
    }
    #endregion

    #endregion

    /// <summary>
    /// Must be called once before any traffic. It registers the SDK listeners and every socket
    /// handler by command number on netMgr, which the constructor already cached.
    /// </summary>
    public void Init()
    {
        FNSdkInit();
        InitLogin();
        InitMatch();
        InitSystem();
        InitGameCenter();
        InitGWLoginNet();
        InitMic();
    }
    /// <summary>
    /// Must run every frame: it pumps the gateway socket and drives both the LostCheck timer and
    /// the heartbeat schedule.
    /// </summary>
    public void Update()
    {
        NetUpdate();
    }
    /// <summary>
    /// On the gateway, command 403 is the heartbeat and 402 the login reply; SendGWHeratBeat and
    /// SendReqGWLogin send under the same numbers.
    /// </summary>
    private void InitGWLoginNet()
    {
        NetReqGWLoginManager.Instance.ListenClose(OnLostConnect);
        NetReqGWLoginManager.Instance.RegHandler<message.GWHeartBeat>(403, OnGWHeratBeat);
        NetReqGWLoginManager.Instance.RegHandler<message.RetGWLoginToc>(402, OnGWLogin);

    }
    /// <summary>
    /// Received gateway packets are handled first, so a heartbeat reply in this frame updates
    /// ReviceHeartTime before SendHeartPack measures the gap.
    /// </summary>
    private void NetUpdate()
    {
        NetReqGWLoginManager.Instance.Update();
        LostCheck();
        SendHeartPack();
    }
    //app进入后台与回到前台
    public void OnApplicationPause(bool paused)
    {
        // On resume with the gateway already dropped, only GameData.ReLogin is set; reconnecting
        // is left to code that reads that flag.
        Debuger.Log("----******  OnApplicationPause RequestGWAddr " + paused, LogColor.WHITE);
        if (paused)
        {
            Debuger.Log("程序进入后台时 RequestGWAddr " + paused, LogColor.YELLOW);
        }
        else
        {
            if (!NetReqGWLoginManager.Instance.IsConnected)
            {
                Debuger.Log("**********  程序从后台进入前台时 网关已经断开****** " + paused, LogColor.RED);
                Singleton<GameData>.Instance.ReLogin = true;
            }
            else
            {
                Debuger.Log("**********  程序从后台进入前台时 网关-------Ok ****** ", LogColor.YELLOW);
            }
        }
    }
    /// <summary>
    /// Ticks about once a second: curTime adds up frame deltas, and once it passes 1 the wall-clock
    /// gap since the previous tick is compared with SleepWaitTime (600 s). Frames stop while the
    /// app is suspended but wall-clock time keeps running, so a gap above 600 s means a long
    /// suspension. It is logged only when the gateway is connected and at least LOGIN_PENDING.
    /// </summary>
    private void LostCheck()
    {
        if (curTime > 1f)
        {
            // Wall-clock time is used because it keeps advancing while no frames run, which frame
            // time does not.
            double diffseconds = (DateTime.Now - cutTime).TotalSeconds;
            if (NetReqGWLoginManager.CurrentGWState >= GWLoginState.LOGIN_PENDING && NetReqGWLoginManager.Instance.IsConnected && diffseconds > SleepWaitTime)
            {
                Debuger.Log("LostCheck 程序从后台进入前台时 超过600 s  Destory  ", LogColor.YELLOW);
            }
            cutTime = DateTime.Now;
            curTime = 0;
        }
        curTime += Time.deltaTime;
    }
    /// <summary>
    /// diff is the number of seconds since the last heartbeat reply. After LOGIN_OK, while diff
    /// stays within five heartbeat periods, a heartbeat is sent each time the scheduled send time
    /// arrives and the schedule is moved forward. Once diff passes five periods at a due send time,
    /// the gateway is disconnected instead. For example, with HeartPackTime 10 a gap of 50 s still
    /// sends and a gap of 51 s disconnects.
    /// </summary>
    private void SendHeartPack()
    {
        float diff = Time.realtimeSinceStartup - NetReqGWLoginManager.Instance.ReviceHeartTime;
        if (NetReqGWLoginManager.CurrentGWState >= GWLoginState.LOGIN_OK && diff <= NetReqGWLoginManager.HeartPackTime * 5)
        {

            if (NetReqGWLoginManager.Instance.IsConnected && Time.realtimeSinceStartup >= NetReqGWLoginManager.Instance.SendHeartTime)
            {
                SendGWHeratBeat();
                NetReqGWLoginManager.Instance.SetSendHeartTime();
            }
        }
        else if (NetReqGWLoginManager.CurrentGWState >= GWLoginState.LOGIN_OK && NetReqGWLoginManager.Instance.IsConnected && Time.realtimeSinceStartup >= NetReqGWLoginManager.Instance.SendHeartTime && diff > NetReqGWLoginManager.HeartPackTime * 5)
        {
            Debuger.Log("---->>发送心跳包  ********  RequestGWAddr  Time.realtimeSinceStartup  " + Time.realtimeSinceStartup + " NetReqGWLoginManager.Instance.SendHeartTime : " + NetReqGWLoginManager.Instance.SendHeartTime + "  diff  " + diff, LogColor.RED);
            NetReqGWLoginManager.Instance.Disconnect(false);
        }
    }

    /// <summary>
    /// Close callback of the gateway socket. After LOGIN_OK each call adds one to LinkCount, and
    /// the 51st call latches isLostConnect, resets the count and disconnects. While the latch is
    /// set, further calls only log, until RequestGWNetAddr clears it for a new connection.
    /// </summary>
    private void OnLostConnect()
    {
        if (!isLostConnect)
        {
            if (NetReqGWLoginManager.CurrentGWState >= GWLoginState.LOGIN_OK)
            {
                LinkCount++;
                if (LinkCount > 50)
                {
                    Debuger.Log("当本地网络断开  OnLostConnect  LinkCount > 50 " + LinkCount, LogColor.WHITE);
                    isLostConnect = true;
                    LinkCount = 0;
                    Debuger.Log("**********网关 当本地网络断开  Disconnect ", LogColor.WHITE);
                    NetReqGWLoginManager.Instance.Disconnect(false);
                }
            }
        }
        else
        {
            Debuger.Log("---->>> vvvvv  OnLostConnect   isLostConnect  " + isLostConnect + " NetReqGWLoginManager.CurrentGWState " + NetReqGWLoginManager.CurrentGWState);
        }
    }
    /// <summary>
    /// 发送心跳包
    /// </summary>
    public void SendGWHeratBeat()
    {
        // The heartbeat has no body, so a null message is sent under command 403.
        NetReqGWLoginManager.Instance.Send(403, null);
    }
    /// <summary>
    /// 登陆服务器
    /// </summary>
    public void SendReqGWLogin(Action loginOk)
    {
        // Logs into the gateway with the nickname and the key from login_1. loginOk is kept in
        // onLoginOk and runs when OnGWLogin sees return code 0; a second call before that reply
        // replaces the pending callback.
        message.ReqGWLoginTos t = new message.ReqGWLoginTos();
        t.Name = Singleton<PlayerSetting>.Instance.NickName;
        t.Key = Singleton<GameData>.Instance.Login1Key;
        NetReqGWLoginManager.Instance.Send(402, t);
        onLoginOk = loginOk;
    }

    /// <summary>
    /// Stamping ReviceHeartTime resets the reply gap that SendHeartPack checks against five
    /// heartbeat periods.
    /// </summary>
    private void OnGWHeratBeat(message.GWHeartBeat get)
    {
        Debuger.Log("OnGWLoginHeratBeat " + Time.realtimeSinceStartup);
        NetReqGWLoginManager.Instance.ReviceHeartTime = Time.realtimeSinceStartup;
        linkTotalTimes = 0;
    }
    /// <summary>
    /// On success the callback runs once and is then cleared, so a repeated success reply does
    /// nothing. On failure it stays pending and only a tip with the return code is shown.
    /// </summary>
    private void OnGWLogin(message.RetGWLoginToc get)
    {
        if (get.RetCode == 0)
        {
            if (onLoginOk != null)
            {
                onLoginOk();
                onLoginOk = null;
            }
        }
        else
        {
            Debuger.Log("OnGWLogin failure");
            Singleton<UIManager>.Instance.ShowTip("OnGWLogin failure !!! " + get.RetCode);
        }
    }

    #region 进入比赛前的相关数据
    /// <summary>
    /// Pending continuation of the gateway login, set by SendReqGWLogin and consumed by OnGWLogin.
    /// </summary>
    private Action onLoginOk;
    /// <summary>
    /// Set when Login_2 found no login_1 result and restarted login. OnGWNetLoginOk then clears it
    /// and goes on to RetLastLoginGSInfo.
    /// </summary>
    private bool ContinueLogin2;
    /// <summary>
    /// Reply of the last successful login_1. OnLogin_2 reuses its account and password, and Login_2
    /// treats a null value or empty account as not logged in.
    /// </summary>
    private message.RetLoginMsg Login1Msg;
    /// <summary>
    /// The last error reply of any HTTP step that returned command 101; all parsers write the same
    /// field.
    /// </summary>
    private message.RetErrorMsg Login1Error;

    /// <summary>
    /// Counts consecutive failed gateway socket connects. It is reset on a successful connect and
    /// whenever a gateway-address or last-login HTTP reply is parsed.
    /// </summary>
    private int connectGatewayTime;

    public message.SelectRole CurrentSelectRoleJob { get; private set; }
    public void SetSelectRoleJob(message.SelectRole e)
    {
        CurrentSelectRoleJob = e;
    }

    private List<int> curSelectSkillList;
    /// <summary>
    /// Never returns null: with no list set, each read returns a new empty list, so anything added
    /// to that list is not kept.
    /// </summary>
    public List<int> CurrentSelectSkillList
    {
        get
        {
            if (curSelectSkillList == null)
            {
                return new List<int>();
            }
            return curSelectSkillList;
        }
        private set { }
    }

    public void SetSelecSkillList(List<int> list)
    {
        curSelectSkillList = list;
    }
    /// <summary>
    /// Each HTTP step keeps its URL and form in fields so its retry path can resend exactly the
    /// same request.
    /// </summary>
    private string login_1_httpsrv;
    private WWWForm login_1_form;
    private string retLastLoginGSInfo_httpsrv;
    private WWWForm retLastLoginGSInfo_form;
    /// <summary>
    /// Increased on every send of the last-login request, retries included.
    /// </summary>
    private int retLastLoginGSInfo_times = 0;

    private string login_2_httpsrv;
    private WWWForm login_2_form;
    private string gwnet_httpsrv;
    private WWWForm gwnet_form;
    private IEnumerator GWCoroutine;
    /// <summary>
    /// EnterMatchSceneOK reads its Address entry, which must have host:port form.
    /// </summary>
    public JsonObject login2Data; //登录成功后的数据
    public string loginkey; //用loginkey才能进入房间
    /// <summary>
    /// Result of the last match server connect; cleared before connecting and set by
    /// onConnectedRet.
    /// </summary>
    private bool inConnentedRet;
    /// <summary>
    /// On the match server, command 1 is the room login reply.
    /// </summary>
    protected void InitLogin()
    {
        netMgr.RegHandler<message.m_login_toc>(1, onLoginToc);
    }

    /// <summary>
    ///  登陆 获取登陆key    
    /// </summary>
    void Login_1()
    {
        // Sends the saved account and password together with the SDK identity. On a first run
        // these may be empty; the reply then supplies the credentials the client stores.
        Debuger.Log("自动登陆中:  ", LogColor.YELLOW);
        string c = 1.ToString();
        string account = Singleton<PlayerSetting>.Instance.Account;
        string md5 = Singleton<PlayerSetting>.Instance.Pwd;
        string ver = GameCfg.GameConfig.Version;
        string dev = SystemInfo.deviceUniqueIdentifier;
        string device = MatchUtil.GetPlatform();
        string r = "0";
        // The signature covers c, account, version, device id, platform and MD5Key, joined in that
        // order; the password is not part of it. The server has to build the same string, so
        // changing any of these values or their order breaks login.
        string signs = c + account + ver + dev + device + MD5Key;
        string sign = GameUtil.EnycptData(Encoding.ASCII.GetBytes(signs));
        // Agent builds send debug=0 and all other builds debug=1.
        string dOrR = GlobalCfg.IsAgent ? "0" : "1";

        // Command-style requests all go to ServerIP:ServerPORT plus the /msg path, with the
        // command number in field c; only login_2 uses /login.
        login_1_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN0;
        login_1_form = new WWWForm();
        login_1_form.AddField("c", c);
        login_1_form.AddField("a", account);
        login_1_form.AddField("p", md5);
        login_1_form.AddField("ver", ver);
        login_1_form.AddField("dev", dev);
        login_1_form.AddField("device", device);  //设备型号：ios,pc,android...
        login_1_form.AddField("r", r);
        login_1_form.AddField("sign", sign);
        login_1_form.AddField("platform_id", GlobalCfg.AgentID);
        login_1_form.AddField("debug", dOrR);
        // On non-agent builds these fields send whatever GameData holds, possibly empty strings.
        login_1_form.AddField("name", mGameData.Agent_Uname);
        login_1_form.AddField("uid", mGameData.Agent_UID);
        login_1_form.AddField("ext", mGameData.Agent_ext);
        login_1_form.AddField("msg", mGameData.Agent_Msg);
        H_Login_1();
    }

    /// <summary>
    /// Queues the request and starts the queue. This is also the retry target of OnLogin_1_Error,
    /// which resends the stored form unchanged, including its earlier signature.
    /// </summary>
    private void H_Login_1()
    {
        HttpManager.Request m = new HttpManager.Request(login_1_httpsrv, OnH_Login_1, OnLogin_1_Error, login_1_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("自动登陆中...");
    }
    private void OnLogin_1_Error(string error)
    {
        Debuger.Log("*******  OnLogin_1TimeOutError ****** " + error, LogColor.YELLOW);
        UIMessageBox.ShowBox("连接超时，请检查网络后重试!", "连接错误", () =>
        {
            H_Login_1();
        });
    }
    private void OnH_Login_1(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.Log("***** _Login_1  登陆错误: " + www.error, LogColor.RED);
        }
        else
        {
            int cmd;
            byte[] buff;
            NetUtil.ParseHeader(www.bytes, out cmd, out buff);
            MemoryStream ms = new MemoryStream(buff);
            if (cmd == 101)
            {
                Login1Error = Serializer.Deserialize<message.RetErrorMsg>(ms);
                Debuger.Log("Login1 ErrCode:" + Login1Error.RetCode);
                Singleton<UIManager>.Instance.ShowTip("Login1 ErrCode:" + Login1Error.RetCode);
                {
                    string showTex = "数据错误，请删除本地缓存，重新请求! Login1Error: " + Login1Error.RetCode;
                    ShowReLogin_1UI(showTex);
                }
            }
            else if (cmd == 1)
            {
                Login1Msg = Serializer.Deserialize<message.RetLoginMsg>(ms);
                Singleton<PlayerSetting>.Instance.Account = Login1Msg.Account;
                Singleton<PlayerSetting>.Instance.Pwd = Login1Msg.Password;
                // Login1Key is the credential for every later step: the gateway login, the
                // last-login query, the gateway address request and login_2.
                Singleton<GameData>.Instance.Login1Key = Login1Msg.Key;
                Debuger.Log(" *****  GameData.Instance.Login1Key received", LogColor.WHITE);
                Singleton<GameData>.Instance.NewGuideIndex = Login1Msg.guideId;
                Login_1EndLog();

                RequestGWNetAddr();
            }
            else
            {
                Debuger.Log("UnKnown CMD:" + cmd);
            }
        }
    }
    /// <summary>
    /// Agent builds report login, server choice and game entry to the SDK, plus role creation at
    /// level 1 for a newbie. The account string is passed as both role id and role name.
    /// </summary>
    void Login_1EndLog()
    {
        if (GlobalCfg.IsAgent)
        {
            FNSdk.Instance().LogLoginFinish(mGameData.Agent_UID);
            string roleId = Uri.EscapeDataString(GlobalCfg.AgentID + "_" + mGameData.Agent_UID); //角色ID： 开发商ID+用户ID
            string level = Singleton<MatchData>.Instance.level.ToString();  //等级
            string severId = mGameData.ServerID.ToString(); //AreaId ：服务器ID
            string severName = "server" + mGameData.ServerID; //ServerName ：服务器名称
            FNSdk.Instance().LogSelectServer(level, GlobalCfg.AgentID.ToString(), severId);
            FNSdk.Instance().LogEnterGame(Login1Msg.Account, Login1Msg.Account, level, severId, "server" + severId);
            if (Login1Msg.IsNewbie)
            {
                FNSdk.Instance().LogCreateRole(Login1Msg.Account, Login1Msg.Account, severId, severName);
                FNSdk.Instance().LogRoleLevel("1", severId);
            }
        }
    }
    /// <summary>
    /// Command 26 asks the server about the player's last match session. With no login key it shows
    /// the reconnect dialog and sends nothing; c and a are added to the form before that check, but
    /// the form is only sent once the key is present.
    /// </summary>
    public void RetLastLoginGSInfo()
    {
        string c = 26.ToString();
        string account = Singleton<PlayerSetting>.Instance.Account;
        retLastLoginGSInfo_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN0;
        retLastLoginGSInfo_form = new WWWForm();
        retLastLoginGSInfo_form.AddField("c", c);
        retLastLoginGSInfo_form.AddField("a", account);
        if (string.IsNullOrEmpty(Singleton<GameData>.Instance.Login1Key))
        {
            string showTex = "数据错误，请重新请求! ";
            ShowReLogin_1UI(showTex);
            return;
        }
        retLastLoginGSInfo_form.AddField("key", Singleton<GameData>.Instance.Login1Key);
        H_RetLastLoginGSInfo();
    }

    private void H_RetLastLoginGSInfo()
    {
        retLastLoginGSInfo_times++;
        HttpManager.Request m = new HttpManager.Request(retLastLoginGSInfo_httpsrv, OnH_RetLastLoginGSInfo, OnH_RetLastLoginGSInfo_Error, retLastLoginGSInfo_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("连接比赛网关");
    }

    /// <summary>
    /// For command 26 the flag is stored in GameData. A nonzero flag together with a job that
    /// differs from the saved choice shows the reconnect dialog. The role chooser is opened for
    /// every command 26 reply, including a mismatch.
    /// </summary>
    void OnH_RetLastLoginGSInfo(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<UIManager>.Instance.ShowTip("OnH_RetLastLoginGSInfo www.error :  " + www.error);
        }
        else
        {
            int cmd;
            byte[] buff;
            NetUtil.ParseHeader(www.bytes, out cmd, out buff);
            MemoryStream ms = new MemoryStream(buff);
            connectGatewayTime = 0;
            if (cmd == 101)
            {
                Login1Error = Serializer.Deserialize<message.RetErrorMsg>(ms);
                Debuger.Log("登录检测错误，请检查网络状态后重试！ ErrCode:" + Login1Error.RetCode, LogColor.RED);
                string showTex = "登录检测错误，请检查网络状态后重试！";
                ShowReLogin_1UI(showTex);
            }
            else if (cmd == 26)
            {
                message.RetLastLoginGSInfo msg_toc = Serializer.Deserialize<message.RetLastLoginGSInfo>(ms);
                Singleton<GameData>.Instance.SetLastLoginFlagType(msg_toc.flag);
                Debuger.Log("---->>> *********   msg_toc.flag  " + msg_toc.flag, LogColor.WHITE);
                Debuger.Log("---->>> *********   msg_toc.job  " + msg_toc.job, LogColor.WHITE);
                if (msg_toc.flag != 0 && Singleton<PlayerSetting>.Instance.SelectRoleJob != msg_toc.job)
                {
                    string showTex = "当前职业与上次职业不匹配!";
                    ShowReLogin_1UI(showTex);
                }

                Singleton<UIManager>.Instance.OpenUI<UIRoleChoose>();
            }
        }
    }
    void OnH_RetLastLoginGSInfo_Error(string error)
    {
        // Error "58" is read as a finished match, the same code onLoginToc receives as reason 58;
        // any other error closes the role chooser.
        if (error == "58")
        {
            Singleton<UIManager>.Instance.ShowTip("比赛已结束！请确认开始新赛事.");
            Singleton<UIManager>.Instance.MsgUI.HideLoading();
            HideChooseRoleLoading();
        }
        else
        {
            Singleton<UIManager>.Instance.ShowTip("数据检测失败!  Error :  " + error);
            Singleton<UIManager>.Instance.CloseUI<UIRoleChoose>();
        }

    }

    //账号验证阶段,获取比赛系统服务器地址并连接
    public void Login_2()
    {
        // Needs a live gateway. Without one it shows the reconnect dialog and, when the game must
        // be continued, returns to the login screen. With the gateway up but no login_1 result, it
        // sets ContinueLogin2 and restarts login, so OnGWNetLoginOk later resumes at
        // RetLastLoginGSInfo. Otherwise it goes straight to OnLogin_2.
        if (!NetReqGWLoginManager.Instance.IsConnected)
        {
            Debuger.Log("----->>>  !!!Login_2   !NetReqGWLoginManager.Instance.IsConnected*******  网关断开,请重新连接!");
            string showTex = "网关断开,请重新连接!";
            ShowReLogin_1UI(showTex);
            if (Singleton<GameData>.Instance.NeedContinueGame)
            {
                Singleton<UIManager>.Instance.OpenMain<UILogin>();
            }
        }
        else
        {
            if (Login1Msg == null || string.IsNullOrEmpty(Login1Msg.Account) || NetReqGWLoginManager.Instance.IsConnected == false)
            {
                ContinueLogin2 = true;
                //重新登陆
                SDKLogin();
            }
            else
            {
                OnLogin_2();
            }
        }
    }

    void OnLogin_2()
    {

        // Second login, against /login, using the account and password from login_1. Its signature
        // covers account, version, device id, platform and MD5Key without any command number, and
        // the version is fixed at 1. Any platform other than iPhone is reported as android.
        string account = Login1Msg.Account;
        string password = Login1Msg.Password;
        string ver = "1";
        string dev = SystemInfo.deviceUniqueIdentifier;
        string device = Application.platform == RuntimePlatform.IPhonePlayer ? "ios" : "android";  //设备型号
        string model = "0";  //机型
        string osid = string.Empty;  //会话
        string ticket = string.Empty;  //唯一标识
        string signs = account + ver + dev + device + MD5Key;
        string sign = GameUtil.EnycptData(Encoding.ASCII.GetBytes(signs));
        login_2_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN1;
        login_2_form = new WWWForm();
        login_2_form.AddField("a", account); //使用 login_1返回值 中的账号
        login_2_form.AddField("p", password); //使用 login_1返回值 中的密码
        login_2_form.AddField("ver", ver);
        login_2_form.AddField("dev", dev);  //设备唯一标识
        login_2_form.AddField("device", device);  //设备型号：ios,pc,android...

        login_2_form.AddField("model", model);
        login_2_form.AddField("oid", osid);
        login_2_form.AddField("ticket", ticket);
        login_2_form.AddField("sign", sign);
        login_2_form.AddField("key", Singleton<GameData>.Instance.Login1Key);
        GameUtil.AddSystemInfo(login_2_form);
        H_Login_2();
    }

    private void H_Login_2()
    {
        HttpManager.Request m = new HttpManager.Request(login_2_httpsrv, OnH_Login_2, OnH_Login_2_Error, login_2_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("连接比赛网关");
    }

    /// <summary>
    /// Unlike the other steps, this reply is JSON text rather than a protobuf with a header. A Key
    /// entry means success and moves to the match scene; otherwise the first entry is logged as the
    /// error code. The success log reads entries by position 0 to 3, so it expects at least four of
    /// them.
    /// </summary>
    void OnH_Login_2(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<UIManager>.Instance.ShowTip("OnH_Login_2 www.error :  " + www.error);
        }
        else
        {
            login2Data = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(www.text);
            if (login2Data.ContainsKey("Key"))
            {
                Debuger.Log("Login2 Sucess:" + login2Data[0] + " " + login2Data[1] + " " + login2Data[2] + " " + login2Data[3]);
                GoMatchAndConnect();
            }
            else
            {
                Debuger.Log("Login2 ErrCode:" + login2Data[0], LogColor.RED);
                string showTex = "登陆错误,请重新连接!";
                ShowReLogin_1UI(showTex);
            }
        }
    }

    void OnH_Login_2_Error(string error)
    {
        Debuger.Log("登陆错误：" + error);
        string showTex = "房间登陆错误,请检查网络状态!";
        ShowReLogin_1UI(showTex);
    }


    /// <summary>
    /// 请求网关服务器地址
    /// </summary>
    public void RequestGWNetAddr()
    {
        // The current gateway connection is always dropped first, so each address request starts a
        // new gateway session. If the key check fails, the gateway stays disconnected.
        NetReqGWLoginManager.Instance.Disconnect(false);
        if (string.IsNullOrEmpty(Singleton<GameData>.Instance.Login1Key))
        {
            Debuger.Log("---->>!!!!!!!! ********  RequestGWAddr  获取网关服务器地址 Login1Key error   ", LogColor.RED);
            string showTex = "获取网关服务器地址错误，请重新连接!";
            ShowReLogin_1UI(showTex);
            return;
        }
        Debuger.Log(" ***** RequestGWNetAddr", LogColor.YELLOW);
        // Re-arms OnLostConnect for the connection about to be opened.
        isLostConnect = false;
        string c = 401.ToString();
        string account = Singleton<PlayerSetting>.Instance.Account;
        gwnet_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN0;
        gwnet_form = new WWWForm();
        gwnet_form.AddField("c", c);
        gwnet_form.AddField("a", account);
        gwnet_form.AddField("key", Singleton<GameData>.Instance.Login1Key);
        H_RequestGWNetAddr();
    }

    private void H_RequestGWNetAddr()
    {
        HttpManager.Request m = new HttpManager.Request(gwnet_httpsrv, OnH_GWNetAddr, OnH_GWNetAddr_Error, gwnet_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("获取网关服务器地址...");
    }

    /// <summary>
    /// Command 401 returns the gateway as host:port; for example "host:9000" sets the ip to host
    /// and the port to 9000. An address without ':' is dropped without any message, leaving the
    /// loading display up, and int.Parse throws on a non-numeric port.
    /// </summary>
    private void OnH_GWNetAddr(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<UIManager>.Instance.ShowTip("OnH_GWNetAddr www.error :  " + www.error);
        }
        else
        {
            int cmd;
            byte[] buff;
            NetUtil.ParseHeader(www.bytes, out cmd, out buff);
            MemoryStream ms = new MemoryStream(buff);
            connectGatewayTime = 0;

            if (cmd == 101)
            {
                Login1Error = Serializer.Deserialize<message.RetErrorMsg>(ms);
                Debuger.Log("网关链接错误 RequestGWAddr ErrCode:" + Login1Error.RetCode, LogColor.RED);
                string showTex = "网关链接错误，请重新连接!";
                ShowReLogin_1UI(showTex);
            }

            else if (cmd == 401)
            {
                message.RetGWAddr msg_toc = Serializer.Deserialize<message.RetGWAddr>(ms);
                string addrStr = msg_toc.Address;
                if (!addrStr.Contains(":"))
                    return;
                var arr = addrStr.Split(':');
                NetReqGWLoginManager.Instance.SetIp(arr[0]);
                NetReqGWLoginManager.Instance.SetPort(int.Parse(arr[1]));
                Debuger.Log("获取网关服务器地址 success ...ad " + addrStr, LogColor.WHITE);
                // CONNECT_PENDING is set before Connect, and it stays below LOGIN_PENDING and
                // LOGIN_OK, so the state checks in SendHeartPack and LostCheck stay inactive until
                // login succeeds.
                NetReqGWLoginManager.Instance.SetGWState(GWLoginState.CONNECT_PENDING);
                NetReqGWLoginManager.Instance.Connect(OnConnectedGWNetAddr);
            }
        }

    }
    private void OnH_GWNetAddr_Error(string error)
    {
        Debuger.Log("---->>!!!!!!!! ********  获取网关服务器错误 ", LogColor.RED);
        string showTex = "获取网关服务器地址错误,请检查网络状态!";
        ShowReLogin_1UI(showTex);
    }
    /// <summary>
    /// A failed connect retries at once, and connectGatewayTime counts the failures. Failures 1 to
    /// 5 each retry, and the sixth shows a timeout dialog. A success sends the gateway login with
    /// OnGWNetLoginOk as its continuation and clears the counter.
    /// </summary>
    private void OnConnectedGWNetAddr(bool isConnected)
    {
        if (isConnected)
        {
            Debuger.Log("连接网关服务器成功 .OnConnectedGWAddr..isConnected", LogColor.WHITE);
            SendReqGWLogin(OnGWNetLoginOk);
            connectGatewayTime = 0;
        }
        else
        {
            Debuger.Log("连接网关服务器失败.    ERROR..**********", LogColor.RED);
            connectGatewayTime++;
            if (connectGatewayTime <= 5)
            {
                Debuger.Log("连接网关服务器失败.    ERROR..********** connectGatewayTime " + connectGatewayTime, LogColor.RED);
                NetReqGWLoginManager.Instance.Connect(OnConnectedGWNetAddr);
            }
            else
            {
                string showTex = "连接网关服务器超时";
                ShowReLogin_1UI(showTex);
            }
        }

    }

    /// <summary>
    /// Setting LOGIN_OK turns on heartbeats. The receive time is stamped now so the first gap check
    /// counts from this login and not from a reply on an older connection.
    /// </summary>
    void OnGWNetLoginOk()
    {
        Debuger.Log("  OnGWLoginOk   连接网关服务器登录成功", LogColor.YELLOW);
        Singleton<UIManager>.Instance.MsgUI.HideLoading();
        NetReqGWLoginManager.Instance.SetGWState(GWLoginState.LOGIN_OK);
        NetReqGWLoginManager.Instance.ReviceHeartTime = Time.realtimeSinceStartup;
        if (ContinueLogin2)
        {
            Debuger.Log("  OnGWLoginOk   ContinueLogin2", LogColor.YELLOW);
            ContinueLogin2 = false;
            RetLastLoginGSInfo();
        }
    }

    /// <summary>
    /// 进入匹配界面，请求比赛服务器登陆--跳转到比赛匹配场景-->匹配完成后进入比赛
    /// </summary>
    public void GoMatchAndConnect()
    {
        // The scene manager calls EnterMatchSceneOK once the match scene is ready. The callback is
        // assigned before GoMatch, so it is already in place when loading ends.
        Singleton<SceneMgr>.Instance.onEnterMatchOK = EnterMatchSceneOK;
        Singleton<SceneMgr>.Instance.GoMatch();
    }

    public void EnterMatchSceneOK()
    {

        // Splits login2Data's Address into host and port. The earlier match connection is closed
        // before connecting, and onConnectedRet receives the result. If the reply has no Key,
        // loginkey keeps its previous value.
        string[] strs = login2Data["Address"].ToString().Split(':');
        if (login2Data.ContainsKey("Key"))
        {
            loginkey = login2Data["Key"].ToString();
        }
        Singleton<MatchData>.Instance.IP = login2Data["Address"].ToString();
        string host = strs[0];
        int port = int.Parse(strs[1]);
        Debuger.Log("EnterMatchSceneOK  GameHost:" + host + ":" + port);
        if (!Singleton<GameModule>.Instance.isWindow)
        {
            TSingleton<NewGuideMgr>.Instance.CheckNewGuideFinish();
        }
        inConnentedRet = false;
        Debuger.Log("------>>>--------  ************ 正在连接比赛服务器 NetManager.Instance.Connect " + NetManager.Instance.IsConnected);
        Singleton<UIManager>.Instance.MsgUI.ShowLoading("正在连接比赛服务器");
        NetManager.Instance.Disconnect();
        NetManager.Instance.Connect(host, port, onConnectedRet);

    }
    /// <summary>
    /// Once connected, sends command 1 with the nickname, loginkey, game mode, chosen role and
    /// skills. Any gameModeDetail other than Default selects Tutorial, otherwise Free3v3, and
    /// MatchData.CurrentMode is set before the request is built. A null serialization result or a
    /// failed connect shows the reconnect dialog.
    /// </summary>
    private void onConnectedRet(bool isConnected)
    {
        inConnentedRet = isConnected;
        Debuger.Log("------>>>  ************ 连接比赛服务器成功后，发送登陆请求服务器分配房间 " + isConnected);

        if (isConnected)
        {
            //连上远程服务器后，请求登陆，获取服务器为分配的房间
            message.m_login_tos tos = new message.m_login_tos();
            tos.name = Singleton<PlayerSetting>.Instance.NickName;
            tos.key = loginkey;

            if (gameModeDetail != message.GameModeDetail.Default)
            {
                UnityEngine.Debug.LogWarning("教学模式:" + gameModeDetail.ToString());
                MatchData.CurrentMode = message.GameMode.Tutorial;
            }
            else
            {
                UnityEngine.Debug.LogWarning("比赛模式:" + gameModeDetail.ToString());
                MatchData.CurrentMode = message.GameMode.Free3v3;//比赛模式（正常3v3/挑战赛,友谊赛...）
            }
            tos.game_mode = MatchData.CurrentMode;
            tos.game_mode_detail = gameModeDetail;
            tos.select_role = CurrentSelectRoleJob;
            // CurrentSelectSkillList never returns null, so with no skills chosen AddRange gets an
            // empty list.
            tos.skill_list.AddRange(CurrentSelectSkillList);
            Debuger.Log("---->>> <<< ********   SaveSetting  job  请求进入比赛  CurrentSelectRoleJob    " + CurrentSelectRoleJob.ToString() + "  " + (int)CurrentSelectRoleJob, LogColor.WHITE);

            // The packet is serialized here and sent as raw bytes, whereas the other sends pass a
            // command number and a message.
            NetPacketSend p = new NetPacketSend(1, tos);
            byte[] data = MessageParser.Write(p);
            if (data != null)
            {
                NetManager.Instance.Send(data);
                Debuger.Log("send m_login_tos  :", LogColor.YELLOW);
                Debuger.Log("请求进入比赛", LogColor.YELLOW);
            }
            else
            {
                Debuger.Log("请求进入比赛  失败", LogColor.YELLOW);
                string showTex = "进入比赛失败，请重试!";
                ShowReLogin_1UI(showTex);
            }
        }
        else
        {
            Singleton<UIManager>.Instance.MsgUI.HideLoading();
            UnityEngine.Debug.LogWarning("Connect Failed");
            string showTex = "进入比赛失败，请重试!";
            ShowReLogin_1UI(showTex);
        }
    }

    /// <summary>
    /// Latched by OnLostConnect after its 51st call and cleared by RequestGWNetAddr.
    /// </summary>
    private bool isLostConnect;
    int LinkCount;
    /// <summary>
    /// Reset to 0 by every heartbeat reply.
    /// </summary>
    int linkTotalTimes;

    #endregion

    #region 登陆后进入房间的事件
    /// <summary>
    /// Reason 58 means the match has ended: the match connection is closed and the role chooser is
    /// shut. Any other nonzero reason shows the reconnect dialog. Zero starts the match: MatchData
    /// is initialised, the ping loop starts, and total match time is multiplied by 1000 (300 gives
    /// 300000). The match UI then opens with count_down minus one, and its second argument is true
    /// when state is nonzero.
    /// </summary>
    private void onLoginToc(m_login_toc get)
    {
        if (get.reason == 58)
        {
            Singleton<UIManager>.Instance.ShowTip("比赛已结束,请开启新赛事!");
            Singleton<UIManager>.Instance.MsgUI.HideLoading();
            netMgr.Disconnect();
            Singleton<UIManager>.Instance.CloseUI<UIRoleChoose>();
        }
        else if (get.reason != 0)
        {
            Debuger.Log(string.Format("onAuthKey Failed：{0}", get.reason), LogColor.RED);
            string showTex = "进入比赛失败，请重试! error code :" + get.reason;
            ShowReLogin_1UI(showTex);
        }
        else //login success ,change scene. not back login scene any more
        {
            Singleton<MatchData>.Instance.InitData(get);
            StartPing();
            Singleton<MicData>.Instance.ID = get.role_id;
            mGameData.MatchTotalTime = get.total_match_time * 1000;
            MatchTimer.Instance.RealTime = get.cur_game_time;
            Singleton<MatchManager>.Instance.StartMatch(get);
            if (MatchData.CurrentMode != GameMode.Tutorial)
            {
                Singleton<UIManager>.Instance.MsgUI.ShowTip("进入游戏服务器成功");
            }
            Singleton<UIManager>.Instance.MsgUI.HideLoading();

            Singleton<UIManager>.Instance.OpenMain<UIMatch>();
            Singleton<UIManager>.Instance.GetMain<UIMatch>().StartMatch(get.count_down - 1, !(get.state == 0));
        }
    }
    /// <summary>
    /// Common failure exit: hides any loading display and shows a dialog whose reconnect choice
    /// runs ReLogin.
    /// </summary>
    private void ShowReLogin_1UI(string showTex)
    {
        Singleton<UIManager>.Instance.MsgUI.HideLoading();
        ///弹出连接错误 ReLogin_1 
        UIMessageBox.ShowBox(showTex, "网络连接错误", "重新连接", "关闭", ReLogin);
    }

    /// <summary>
    /// Drops the match connection and restarts the chain at SDKLogin. The gateway is reset later,
    /// when login_1 succeeds and RequestGWNetAddr runs.
    /// </summary>
    void ReLogin()
    {
        NetManager.Instance.Disconnect();
        SDKLogin();
        Singleton<UIManager>.Instance.CloseUI<UIRoleChoose>();
    }

    private void HideChooseRoleLoading()
    {
        // The role chooser may not be open, so a null result is skipped.
        var ui = Singleton<UIManager>.Instance.GetUI<UIRoleChoose>();
        if (ui != null)
        {
            ui.HideLoading();
        }
    }
    #endregion

    #region 比赛相关处理事件
    protected void InitMatch()
    {
        // These command numbers must match the match server's; the send methods below also use 10
        // and 22 to 25 for client-to-server messages.
        netMgr.RegHandler<message.m_entity_synchronization_event_toc>(5, onEntitySynchronizationEventToc);
        netMgr.RegHandler<message.m_entity_anim_event_toc>(13, onEntityAnimEventToc);
        netMgr.RegHandler<message.m_adduser_toc>(2, onAddUser);
        netMgr.RegHandler<message.m_removeuser_toc>(3, onRemoveUser);
        netMgr.RegHandler<message.m_midfielder_toc>(7, onMiddle);
        netMgr.RegHandler<message.m_match_end_toc>(8, onMatchEnd);
        netMgr.RegHandler<message.m_cutscenes_toc>(9, onCut);
        netMgr.RegHandler<message.m_finish_cutscenes_toc>(10, onCutFinish);
        netMgr.RegHandler<message.m_triggering_event_toc>(11, onTrigger);
        netMgr.RegHandler<message.m_evaluation_event_toc>(12, onEvaluation);
        netMgr.RegHandler<message.m_aimanaged_toc>(16, onAIManaged);
        netMgr.RegHandler<message.m_system_broadcast_toc>(301, onSystemBoardcast);
        netMgr.RegHandler<message.m_kicked_out_toc>(17, KickedOut);  //踢除
        netMgr.RegHandler<message.m_userinput_charging_toc>(21, UserInputCharging);  //超时蓄力
        netMgr.RegHandler<message.m_userinput_charging_sync_toc>(24, UserInputChargingSync);  //超时蓄力同步
    }
    /// <summary>
    /// 实体同步
    /// </summary>
    private void onEntitySynchronizationEventToc(message.m_entity_synchronization_event_toc get)
    {
        MatchTimer.Instance.RealTime = get.timestamp;
        int i = 0;
        // Movement events come in player-slot order: entry i goes to player i and its energy to
        // slot i in MatchData, all stamped with the message's timestamp.
        foreach (message.p_movement_event e in get.movement_event_list)
        {
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(i);
            if (p == null) return;
            mMatchData.UpdateEnegry(i, e.energy);
            p.SetMovementEvent(new MovementEvent(e, get.timestamp));
            i++;
        }
        Ball.instance.SetMovementEvent(new BallMovementEvent(get.ball_movement_event, get.timestamp));
    }
    /// <summary>
    /// 实体动作
    /// </summary>
    private void onEntityAnimEventToc(message.m_entity_anim_event_toc get)
    {
        // Unlike the synchronization message, players here are looked up by each event's own
        // player_id.
        foreach (message.p_animation_event e in get.anim_event_list)
        {
            MatchPlayer p = MatchPlayerManager.Instance.GetPlayer(e.player_id);
            if (p == null) return;
            p.PlayAction(new Game.AnimationEvent(e, get.timestamp));
        }
    }
    private void onAddUser(message.m_adduser_toc get)
    {
        // The NPC name is generated before the info is stored, so both MatchData and the player
        // get the generated name. The NewPlayer event carries 1 in val0 for a join, the player id
        // in val1 and the name in msg0.
        MatchUtil.GenerateNPCName(get.user_info);
        mMatchData.UpdateUserInfo(get.user_info);
        MatchPlayer player = MatchPlayerManager.Instance.GetPlayer(get.user_info.player_id);
        if (player == null) return;
        player.SetInfo(get.user_info.id, get.user_info.name, get.user_info.is_npc);
        MatchEventData data = new MatchEventData();
        data.val0 = 1;
        data.val1 = get.user_info.player_id;
        data.msg0 = get.user_info.name;
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.NewPlayer, data);
    }
    private void onRemoveUser(message.m_removeuser_toc get)
    {
        MatchUtil.GenerateNPCName(get.user_info);
        mMatchData.UpdateUserInfo(get.user_info);
        MatchPlayer player = MatchPlayerManager.Instance.GetPlayer(get.user_info.player_id);
        if (player == null) return;
        // The old name and id are read before SetInfo overwrites them, so the event reports who
        // left; val0 -1 marks a removal on the same NewPlayer event.
        string n = player.Name;
        int i = player.PlayerID;
        player.SetInfo(get.user_info.id, get.user_info.name, get.user_info.is_npc);
        MatchEventData data = new MatchEventData();
        data.val0 = -1;
        data.val1 = i;
        data.msg0 = n;
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.NewPlayer, data);
    }
    private void onMiddle(message.m_midfielder_toc get)
    {
        MatchUtil.StopAllPlayer(true);
        // Halftime sets the clock to half the total match time, for example 300000 ms gives
        // 150000.
        MatchTimer.Instance.RealTime = mGameData.MatchTotalTime / 2;
        MatchEventData data = new MatchEventData();
        data.val0 = get.count_down;
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.MiddleMatch, data);
    }
    private void onMatchEnd(message.m_match_end_toc get)
    {
        MatchUtil.StopAllPlayer(true);
        MatchTimer.Instance.RealTime = mGameData.MatchTotalTime;
        Singleton<MatchData>.Instance.curExp = (int)get.cur_exp;
        Singleton<MatchData>.Instance.matchEndrewardExp = get.reward_exp;
        // isLevelUP compares the new level with the stored one, so it has to be set before level
        // is overwritten below.
        if (get.level > Singleton<MatchData>.Instance.level)
        {
            Singleton<MatchData>.Instance.isLevelUP = true;
        }
        else
        {
            Singleton<MatchData>.Instance.isLevelUP = false;
        }
        Singleton<MatchData>.Instance.level = get.level;
        Singleton<MatchData>.Instance.playerStatistic = get.statistic_list;
        Singleton<MatchData>.Instance.HomeTeam.teamStatistic = get.home_statistic;
        Singleton<MatchData>.Instance.AwayTeam.teamStatistic = get.away_statistic;
        Singleton<MatchData>.Instance.mvpPlayerID = get.mvp_id;
        Singleton<MatchData>.Instance.UpdateGoal(get.statistic_list);
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.EndMatch, null);
        Singleton<UIManager>.Instance.OpenMain<UIMatchEnd>();
        Singleton<UIManager>.Instance.CloseUI<UINewGuide>();
    }

    /// <summary>
    /// The last cutscene received; SkipCut sends its type back. It stays null until the first
    /// cutscene arrives.
    /// </summary>
    private message.m_cutscenes_toc CurCutscene;

    private void onCut(message.m_cutscenes_toc get)
    {
        CurCutscene = get;
        // Type 1 is a goal: it is always stored as lastgoal, but the goal replay only plays in
        // Default mode.
        if (get.type == 1)
        {
            Singleton<MatchData>.Instance.lastgoal = get;
            if (gameModeDetail == GameModeDetail.Default) //离岗教学模式 进球不播放演示
            {
                Singleton<OutMatchManager>.Instance.PlayGoalCut(get);
            }

        }
    }
    private void onTrigger(message.m_triggering_event_toc get)
    {
        // Maps server trigger ids to local match events, with start_id in val0 and, for shots and
        // several others, end_id in val1. Ids not listed here are ignored.
        MatchEventData data = new MatchEventData();
        data.val0 = get.start_id;

        if (get.event_id == TriggerEventId.Dribble)
        {
            // An event for the player who already holds the ball is dropped, so OwnerChange and
            // the sector update happen only on a real change of holder.
            if (Singleton<MatchData>.Instance.CurrentHolder == get.start_id) { return; }
            Singleton<MatchData>.Instance.CurrentHolder = get.start_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.OwnerChange, data);
            Singleton<MatchScene>.Instance.UpdateSector(get.start_id);
        }
        else if (get.event_id == TriggerEventId.Pass)
        {
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Pass, data);
        }
        else if (get.event_id == TriggerEventId.Shoot)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Shoot, data);
        }
        else if (get.event_id == TriggerEventId.SlidingTackle)
        {
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.SlidingTackle, data);
        }
        else if (get.event_id == TriggerEventId.Dash)
        {
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Dash, data);
            // Dash, SkillDribble and ShootStart by the local player also raise Camera_Action.
            if (Singleton<MatchData>.Instance.IsSelf(get.start_id)) //自己使用的可加特效
                Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Camera_Action, data);
        }
        else if (get.event_id == TriggerEventId.SkillDribble)
        {
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.SkillDribble, data);
            if (Singleton<MatchData>.Instance.IsSelf(get.start_id)) //自己使用的可加特效
                Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Camera_Action, data);
        }
        else if (get.event_id == TriggerEventId.ShortOfEnergy)  //体力用完
        {
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.ShortOfEnergy, data);
        }
        else if (get.event_id == TriggerEventId.ShootStart)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.ShootStart, data);
            if (Singleton<MatchData>.Instance.IsSelf(get.start_id)) //自己使用的可加特效
                Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Camera_Action, data);
        }
        else if (get.event_id == TriggerEventId.ShowThroughPassPoint)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.ShowThroughPassPoint, data);
        }
        else if (get.event_id == TriggerEventId.ShowLongPassPoint)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.ShowLongPassPoint, data);
        }
        else if (get.event_id == TriggerEventId.SprintStart)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.SpeedBuff, data);
        }
        else if (get.event_id == TriggerEventId.KeepBalance)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.KeepBalance, data);
        }
        else if (get.event_id == TriggerEventId.CurvedShoot)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.CurvedShoot, data);
        }
        else if (get.event_id == TriggerEventId.InSprintMode)
        {
            data.val1 = get.end_id;
            Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Boost, data);
        }
    }

    private void onCutFinish(message.m_finish_cutscenes_toc get)
    {
        Debuger.Log("cut finish");
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.Cut_Finish, null);
        // The cutscene-finish message is what puts the match back into Playing.
        Singleton<MatchManager>.Instance.SwitchStatus(MatchStatus.Playing);
    }

    private void onEvaluation(message.m_evaluation_event_toc get)
    {
        Debuger.Log("onEvaluation");
        MatchEventData data = new MatchEventData();
        data.val0 = get.player_id;
        data.val1 = get.event_result;
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.ActTip, data);
    }
    private void onAIManaged(message.m_aimanaged_toc get)
    {
        // Ignored unless the match is Playing, so an AI takeover sent during a cutscene or pause
        // is not applied.
        if (Singleton<MatchManager>.Instance.currentStatus != MatchStatus.Playing) return;
        mGameData.IsAIManaged = get.yes;
        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.AIManaged, null);
    }
    private void onSystemBoardcast(message.m_system_broadcast_toc arg)
    {
        // Each broadcast is appended to the list and the notice UI is opened again.
        Singleton<MatchData>.Instance.broadcastList.Add(arg.content);
        Singleton<UIManager>.Instance.OpenUI<UISystemNotice>();
    }

    public void SkipCut()
    {
        // Does nothing until a cutscene has been received; otherwise asks the server, under
        // command 10, to finish it.
        if (CurCutscene == null) return;
        message.m_finish_cutscenes_tos tos = new message.m_finish_cutscenes_tos();
        tos.type = CurCutscene.type;
        netMgr.Send(10, tos);
    }
    public void SkipGoal()
    {
        message.m_finish_cutscenes_tos tos = new message.m_finish_cutscenes_tos();
        // Always sends type 1 (goal), whatever CurCutscene holds.
        tos.type = 1;
        netMgr.Send(10, tos);
    }

    private void KickedOut(message.m_kicked_out_toc get)
    {
        // The match is quit before the notice is shown; the dialog has no button callbacks.
        Singleton<MatchManager>.Instance.QuitMatch(true);
        string showTex = "离开比赛时间过长，被踢出本场比赛。";
        Debuger.Log("----->>>  ****** 离开比赛时间过长，被踢出本场比赛。 ******* ", LogColor.WHITE);
        UIMessageBox.ShowBox(showTex, "挂机提醒", null, null);
    }
    //超时蓄力
    private void UserInputCharging(message.m_userinput_charging_toc get)
    {
        Debuger.Log("------>> <<   UserInputCharging v1 " + get.value_1 + "  v2  " + get.value_2 + " max  " + get.max_charging_time, LogColor.YELLOW);
        // Copies the charge limits into NGUIButtonHandler's static fields, then StrengthStart
        // tells listeners to begin charging.
        NGUIButtonHandler.STRENGTH_MAX = get.max_charging_time;
        if (get.value_1 <= get.value_2)
        {
            NGUIButtonHandler.STRENGTH_VALUE_1 = get.value_1;
            NGUIButtonHandler.STRENGTH_VALUE_2 = get.value_2;
        }
        else if (get.value_1 > get.value_2)
        {
            NGUIButtonHandler.STRENGTH_VALUE_1 = get.value_1;
            NGUIButtonHandler.STRENGTH_VALUE_2 = get.value_2;
        }

        Singleton<MatchEventDispatcher>.Instance.TrigerEvent(MatchEventKey.StrengthStart, null);
    }
    //超时蓄力同步
    private void UserInputChargingSync(message.m_userinput_charging_sync_toc get)
    {
    }

    public void RequestUserInputChargingFinish(float value, int area)
    {
        // Command 25 reports the final charge value and the area it landed in.
        message.m_userinput_charging_finished_tos tos = new message.m_userinput_charging_finished_tos();
        tos.value = value;
        tos.area = area;
        netMgr.Send(25, tos);
        Debuger.Log("---->>> 蓄力结束 UserInputChargingFinished  value " + value + " area  " + area, LogColor.YELLOW);
    }

    //优化的 发送gesture
    public void SendUserTouch(message.GestureType gtype, Vector3 direct, float strength, int playerid)
    {
        // Command 22; the direction is copied into the protobuf vector component by component and
        // playerid goes in common_value. Strength is scaled by 100 and truncated, so 0.756 is sent
        // as 75.
        message.m_user_gestureinput_tos tos = new m_user_gestureinput_tos();
        tos.gesture_type = gtype;
        p_vector3 tmpvec = new p_vector3();
        tmpvec.x = direct.x;
        tmpvec.y = direct.y;
        tmpvec.z = direct.z;
        tos.direction = tmpvec;
        tos.power = (int)(strength * 100f);    //因为计算是strength/100f,这里需要调回，发服务端
        tos.common_value = playerid;
        netMgr.Send(22, tos);
    }
    //发送输入模式
    public void SendInputMode(message.MatchInputMode mode)
    {
        // Command 23 sets the match input mode on the server.
        message.m_set_match_mode_tos tos = new m_set_match_mode_tos();
        tos.curr_mode = mode;
        netMgr.Send(23, tos);
    }
    #endregion

    #region MIC sth.

    #region 麦克风自动登录处理
    protected void InitMic()
    {
        // Commands 501 to 503 carry the voice room info, the permission to speak and the current
        // speaker.
        netMgr.RegHandler<message.RetVoiceInfo>(501, OnRetVoiceInfo);
        netMgr.RegHandler<message.RetToSpeak>(502, OnToSpeak);
        netMgr.RegHandler<message.RetSpeakUser>(503, OnRetSpeakUser);
    }

    public void ToSpeak(Action<int> OnOk)//麦克风发送
    {
        Debuger.Log("ToSpeak");
        // The callback waits for the 502 reply; a second call before that reply replaces it.
        ToSpeakFinish = OnOk;
        NetManager.Instance.Send(502, new message.ReqToSpeak());
    }
    private Action<int> ToSpeakFinish;
    private void OnRetVoiceInfo(message.RetVoiceInfo info)
    {
        // Ignored while the microphone is off. Otherwise it sets the voice address and room and
        // registers the microphone only when talk is on.
        if(!MicPhoneCenter.isOpenMic)
        {
            return;
        }
        Debuger.Log("OnRetVoiceInfo:" + info.Address);
        MicPhoneCenter.instance.SetIP(info.Address);
        Singleton<MicData>.Instance.MicRoomID = info.RoomId;
        if (Singleton<MicData>.Instance.IsTalkON)
        {
            MicPhoneCenter.instance.RegisterMic();
        }
    }

    private void OnToSpeak(message.RetToSpeak speak)
    {
        if (!MicPhoneCenter.isOpenMic)
        {
            return;
        }
        // Only the real local player acts on this reply. Return code 0 starts recording for
        // speak.Time, passes Money to the pending callback once, and starts sending through the
        // plugin path or the built-in path.
        if (Singleton<MicData>.Instance.isRealSelf)
        {
            Debuger.Log("OnToSpeak:" + speak.RetCode);
            if (speak.RetCode == 0)
            {
                MicPhoneCenter.instance.StartRecordMic(speak.Time);
                if (ToSpeakFinish != null)
                {
                    ToSpeakFinish((int)speak.Money);
                    ToSpeakFinish = null;
                }
                if (MicPhoneCenterPlugins.isUsePluginsAudio)
                {
                    MicPhoneCenterPlugins.instance.StartSendNetSpeak();
                }
                else
                {
                    MicPhoneCenter.instance.StartSendNetSpeak();
                }

            }
        }
    }

    ///麦克风其他人进行发送
    private void OnRetSpeakUser(message.RetSpeakUser user)
    {
        if(!MicPhoneCenter.isOpenMic)
        {
            return;
        }
        // The server's name is replaced with the local name for player_id. Every client shows the
        // ball microphone icon, but only speech from other players is played, with OverTime set to
        // now plus NeedTm. Received audio starts only when talk is on.
        user.Name = Singleton<MatchData>.Instance.GetPName((int)user.player_id);
        Debuger.Log("OnRetSpeakUser:" + user.Name);
        MicPhoneCenter.instance.TalkingPlayerID = user.Id;
        MicPhoneCenter.instance.TalkingPlayerName = user.Name;
        if (string.IsNullOrEmpty(user.Name))
        {
            UnityEngine.Debug.LogWarning("OnRetSpeakUser:" + user.Name);
        }
        Singleton<MicData>.Instance.ShowBallMic(true, user.Id, user.NeedTm);
        if (user.Id != Singleton<MicData>.Instance.ID)
        {
            MicPhoneCenter.instance.OverTime = Time.time + user.NeedTm;
            MicPhoneCenter.instance.StartPlayMic(user.TotalTm, user.NeedTm);
            if (Singleton<MicData>.Instance.IsTalkON)
            {
                if (MicPhoneCenterPlugins.isUsePluginsAudio)
                {
                    MicPhoneCenterPlugins.instance.StartReciveNetSpeak(user.TotalTm);
                }
                else
                {
                        MicPhoneCenter.instance.StartReciveNetSpeak();
                }
            }
        }
    }

    #endregion
    #endregion
    #region 荣誉馆查询相关

    protected void InitGameCenter()
    {
        // Commands 14 and 15 deliver the honor-hall role list and role statistics.
        netMgr.RegHandler<message.m_view_role_list_toc>(14, OnViewRoleListToc);
        netMgr.RegHandler<message.m_view_role_statistic_toc>(15, OnViewRoleStatisticToc);
    }

    //接受个人信息
    private void OnViewRoleListToc(message.m_view_role_list_toc get)
    {
        Debuger.Log("onLoginToc", LogColor.YELLOW);
        // Used both by the socket handler and by the HTTP reply path below; it keeps only the
        // latest list.
        m_viewRoleList = get;
    }
    //接受统计信息
    private void OnViewRoleStatisticToc(message.m_view_role_statistic_toc get)
    {
        m_viewRoleStatistic = get;
    }

    /// <summary>
    /// Http请求荣誉馆个人信息
    /// </summary>
    public void RequestInitUserCenter()
    {
        // Sends command 14 over HTTP; the reply goes through OnViewRoleListToc just like a socket
        // message.
        string c = 14.ToString();
        string account = Singleton<PlayerSetting>.Instance.Account;
        SecurityElement findnodeData = GlobalCfg.globalcfg.SearchForChildByTag("version");
        user_init_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN0;
        user_init_form = new WWWForm();
        user_init_form.AddField("c", c);
        user_init_form.AddField("a", account);
        Debuger.Log("RequestInitGameCenter");
        H_RequestRoleCenterData();
    }

    private string user_init_httpsrv;
    private WWWForm user_init_form;
    private void H_RequestRoleCenterData()
    {
        HttpManager.Request m = new HttpManager.Request(user_init_httpsrv, OnFinishRequestRoleCenter, OnRoleCenter_Error, user_init_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
    }

    void OnRoleCenter_Error(string error)
    {
        Debuger.Log("******个人数据  超时  ", LogColor.YELLOW);
        // The dialog depth is set before showing, and the retry resends the stored form unchanged.
        UIMessageBox.SetTransDepth(-180);
        UIMessageBox.ShowBox("连接超时，请检查网络后重试!", "连接错误", () =>
        {
            Debuger.Log("**********  重试 *********** ");
            H_RequestRoleCenterData();
        });
    }


    /// <summary>
    /// 解析个人信息数据
    /// </summary>
    void OnFinishRequestRoleCenter(WWW www)
    {
        // 101 is an error shown as a tip. 14 stores the role list and refreshes UIRoleCenter. Any
        // other command is ignored.
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<UIManager>.Instance.ShowTip("请求错误：" + www.error);
        }
        else
        {
            int cmd;
            byte[] buff;
            NetUtil.ParseHeader(www.bytes, out cmd, out buff);
            MemoryStream ms = new MemoryStream(buff);
            if (cmd == 101)
            {
                Login1Error = Serializer.Deserialize<message.RetErrorMsg>(ms);
                Debuger.Log("login1 errcode=" + Login1Error.RetCode);
                Singleton<UIManager>.Instance.ShowTip("login1 errcode=" + Login1Error.RetCode);
            }
            else if (cmd == 14)
            {
                message.m_view_role_list_toc m = Serializer.Deserialize<m_view_role_list_toc>(ms);
                Debuger.Log("login1 success.");
                OnViewRoleListToc(m);
                Singleton<UIManager>.Instance.GetMain<UIRoleCenter>().InfoUpdate(message.MsgType.ViewRoleList);
            }

        }
    }

    /// <summary>
    /// Http请求荣誉馆统计信息
    /// </summary>
    public void RequestViewRoleStatistic(UInt64 roleId)
    {
        // Command 15 with the role id as text; the reply fills m_viewRoleStatistic.
        string c = 15.ToString();
        string account = Singleton<PlayerSetting>.Instance.Account;
        string strId = roleId.ToString();
        SecurityElement findnodeData = GlobalCfg.globalcfg.SearchForChildByTag("version");
        user_statistic_httpsrv = GlobalCfg.ServerIP + ":" + GlobalCfg.ServerPORT + LOGIN0;
        user_statistic_form = new WWWForm();
        user_statistic_form.AddField("c", c);
        user_statistic_form.AddField("a", account);
        user_statistic_form.AddField("roleid", strId);
        Debuger.Log("RequestViewRoleStatistic");
        H_RequestRoleStatisticData();
    }

    private string user_statistic_httpsrv;
    private WWWForm user_statistic_form;
    private void H_RequestRoleStatisticData()
    {
        HttpManager.Request m = new HttpManager.Request(user_statistic_httpsrv, OnFinishRequestRoleStatistic, OnRoleStatistic_Error, user_statistic_form);
        HttpManager.Instance.Push(m);
        HttpManager.Instance.Excute();
    }

    void OnRoleStatistic_Error(string error)
    {
        Debuger.Log("*******统计数据 超时 ", LogColor.YELLOW);
        // Same dialog and retry pattern as the role list request, resending the stored statistics
        // form.
        UIMessageBox.SetTransDepth(-180);
        UIMessageBox.ShowBox("连接超时，请检查网络后重试!", "连接错误", () =>
        {
            Debuger.Log("**********  重试 *********** ");
            H_RequestRoleStatisticData();
        });
    }

    /// <summary>
    /// 解析统计信息数据
    /// </summary>
    void OnFinishRequestRoleStatistic(WWW www)
    {
        // 101 is an error shown as a tip. 15 stores the statistics and refreshes UIRoleCenter. Any
        // other command is ignored.
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<UIManager>.Instance.ShowTip("请求个人中心统计数据 错误：" + www.error);
        }
        else
        {
            int cmd;
            byte[] buff;
            NetUtil.ParseHeader(www.bytes, out cmd, out buff);
            MemoryStream ms = new MemoryStream(buff);
            if (cmd == 101)
            {
                Login1Error = Serializer.Deserialize<message.RetErrorMsg>(ms);
                Debuger.Log("RoleStatistic errcode=" + Login1Error.RetCode);
                Singleton<UIManager>.Instance.ShowTip("RoleStatistic errcode=" + Login1Error.RetCode);
            }
            else if (cmd == 15)
            {
                message.m_view_role_statistic_toc m = Serializer.Deserialize<m_view_role_statistic_toc>(ms);
                Debuger.Log("RoleStatistic success.");
                OnViewRoleStatisticToc(m);
                Singleton<UIManager>.Instance.GetMain<UIRoleCenter>().InfoUpdate(message.MsgType.ViewRoleStatistic);
            }
        }
    }
    #endregion

    #region 系统信息处理
    protected void InitSystem()
    {
        // Command 6 is the ping echo on the match server.
        netMgr.RegHandler<m_server_ping_toc>(6, onServerPing);
    }


    /// <summary>
    /// Any running loop is stopped first, so only one ping loop exists. LastPingTime is reset to
    /// now so the timeout check does not trip on a value from an earlier match. The coroutine runs
    /// on GameCenter.instance.
    /// </summary>
    public void StartPing()
    {
        StopPing();
        ServerPingLoopCoroutine = ServerPingLoop();
        LastPingTime = Time.realtimeSinceStartup;
        GameCenter.instance.StartCoroutine(ServerPingLoopCoroutine);
    }

    public void StopPing()
    {
        if (ServerPingLoopCoroutine != null)
        {
            GameCenter.instance.StopCoroutine(ServerPingLoopCoroutine);
            ServerPingLoopCoroutine = null;
            Debug.Log("StopPing");
        }
    }

    /// <summary>
    /// Every 0.5 s sends a ping and checks the connection, ending quietly once the game is back in
    /// the login state. Each failed check adds one to LoseCnt and a passing check resets it. The
    /// sixth failure in a row (more than MaxLoseCnt 5) unregisters the microphone, shows a
    /// disconnect dialog and ends the loop. After the last reply, failures begin at NET_TIMEOUT (15
    /// s), so the dialog comes about 17.5 s later.
    /// </summary>
    private IEnumerator ServerPingLoop()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (mGameData.CurrentState == GameState.GameLogin)
            {
                yield break;
            }
            SendServerPing();
            if (!CheckNetConnection())
            {
                LoseCnt++;
                if (LoseCnt > MaxLoseCnt)
                {
                    MicPhoneCenter.instance.DegisterMic();
                    UIMessageBox.ShowBox("与游戏服务器断开连接", "断线通知", LoseConnectionHandle, LoseConnectionHandle);  
                    yield break;
                }
            }
            else
            {
                LoseCnt = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    private void LoseConnectionHandle()
    {
        // Both dialog buttons run this, so either choice leaves the match.
        Singleton<MatchManager>.Instance.QuitMatch(true);
    }

    /// <summary>
    /// Healthy only while the socket is connected and the last echo arrived less than NET_TIMEOUT
    /// seconds ago.
    /// </summary>
    private bool CheckNetConnection()
    {
        if (!netMgr.IsConnected)
        {
            return false;
        }      
        float timeoff = Time.realtimeSinceStartup - LastPingTime;
        if (timeoff < NET_TIMEOUT)
        {
            return true;
        }
        return false;
    }

    private void SendServerPing()
    {
        // The log line is throttled to once every 5 s, but a ping is sent on every call.
        if (Time.time - PingTimeSendDelay > 5)
        {
            Debuger.Log("Match Ping Send");
            PingTimeSendDelay = Time.time;
        }
        m_server_ping_tos tos = new m_server_ping_tos();
        // Sends the current time in units of 1/PING_RATE seconds, so 12.34567 s is sent as 123456.
        tos.server_ping = (int)(Time.realtimeSinceStartup * PING_RATE);
        netMgr.Send(6, tos);
    }

    private void onServerPing(m_server_ping_toc get)
    {
        if (Time.time - PingTimeRecvDelay > 5)
        {
            Debuger.Log("Match Ping Recv");
            PingTimeRecvDelay = Time.time;
        }
        // The server echoes the stamp it was sent, so LastPingTime comes from when the answered
        // ping left this client.
        LastPingTime = get.server_ping / PING_RATE;
        // Half the round trip in seconds. A ping sent at 123456 and answered at 12.40 s (124000)
        // gives (124000-123456)/10000/2 = 0.0272 s, stored as 27 ms. The average of the last 10
        // samples becomes GameData.ServerPing.
        float ping = (Time.realtimeSinceStartup * PING_RATE - get.server_ping) / PING_RATE / 2f;
        int mping = (int)(ping * 1000);
        PingBuffer.Add(mping);
        mGameData.ServerPing = NetUtil.GetAverage(PingBuffer.GetList());
    }
    //ping
    private int PING_RATE = 10000;
    /// <summary>
    /// Seconds of wall-clock gap above which LostCheck logs a long suspension.
    /// </summary>
    private int SleepWaitTime = 600;
    /// <summary>
    /// Seconds without a ping echo before a check counts as failed.
    /// </summary>
    private float NET_TIMEOUT = 15;
    /// <summary>
    /// Failed checks allowed in a row; one more ends the match connection.
    /// </summary>
    private int MaxLoseCnt = 5;

    private float LastPingTime = 0;
    private int LoseCnt = 0;
    private IEnumerator ServerPingLoopCoroutine;
    /// <summary>
    /// Holds the last 10 ping samples used for the running average.
    /// </summary>
    private RingBuffer<int> PingBuffer = new RingBuffer<int>(10);
    private float PingTimeSendDelay = 0;
    private float PingTimeRecvDelay = 0;
    #endregion
    #region 相关属性
    /// <summary>
    ///  获取默认游戏模式
    /// </summary>
    public GameModeDetail gameModeDetail = GameModeDetail.Default;
    #endregion

    #region 数据模块
    /// <summary>
    /// The singletons below are fetched once in the constructor and reused for the life of this
    /// object.
    /// </summary>
    private GameData mGameData;
    public bool isWindow = false;
    private MatchData mMatchData;
    private UIManager mUIMgr;
    private NetManager netMgr;
    public message.m_view_role_list_toc m_viewRoleList;
    public message.m_view_role_statistic_toc m_viewRoleStatistic;
    private MicData mMicData;
    /// <summary>
    /// Wall-clock time of the last LostCheck tick. It starts at DateTime's default, so the first
    /// tick sees a very large gap.
    /// </summary>
    private DateTime cutTime;
    /// <summary>
    /// Seconds of frame time added up since the last LostCheck tick.
    /// </summary>
    private float curTime;
    private Action GetSeverTimeAction;
    /// <summary>
    /// Appended last to both the login_1 and login_2 signature strings, so it must equal the value
    /// the server uses.
    /// </summary>
    private string MD5Key = "SIGN_KEY_PLACEHOLDER";
    /// <summary>
    /// LOGIN0 is the path for command-number requests; LOGIN1 is used only by login_2.
    /// </summary>
    private string LOGIN0 = "/msg";
    private string LOGIN1 = "/login";
    #endregion
    public GameModule()
    {
        // Caches the shared singletons. Init registers its handlers on netMgr, so this constructor
        // has to have run before Init is called.
        mGameData = Singleton<GameData>.Instance;
        mUIMgr = Singleton<UIManager>.Instance;
        netMgr = TSingleton<NetManager>.Instance;
        mMatchData = Singleton<MatchData>.Instance;
        mMicData = Singleton<MicData>.Instance;
    }
}
