/*
 * Drives one player's name plate above the pitch: it shows the name, the position tag and an
 * optional AI icon, a warning icon when the player stands in a good position, and, for the local
 * player only, an energy bar that flashes red when energy runs short. Init must run first, because
 * it finds the child widgets and subscribes to the match events. Each match event is checked
 * against the assigned player before the plate is refreshed through UpdateContent. Update then
 * polls the player every frame while one is assigned.
 */
using UnityEngine;
using Game;

//球员信息栏UI
public class UIPlayerTitle : MonoBehaviour
{
    /// <summary>
    /// Name tint used for players who are not on the local player's team.
    /// </summary>
    private static Color Gray = new Color(0.78125f, 0.78125f, 0.78125f, 1);

    /// <summary>
    /// Set by UpdateContent when the shown player is the local user. Update only drives the energy
    /// bar and its flash when this is true.
    /// </summary>
    public bool IsSelf = false;
    public UILabel pnamelb;
    public UILabel poslb;
    public UISprite posbg;
    public UISprite powerimg;

    public UISprite strengthimg; //力量条
    public UISprite aiimg;
    public UISprite goodposimg;

    public Game.MatchPlayer player;

    /// <summary>
    /// The strength bar's full width, taken in Init before the bar is hidden. UpdateEnegry scales
    /// the energy bar against this value.
    /// </summary>
    private float originWidth;              //力量能量的宽度

    public void Init()
    {
        // Each lookup assumes the child exists at this exact path; a missing child throws here.
        pnamelb = transform.Find("Mame").gameObject.GetComponent<UILabel>();
        poslb = transform.Find("Position").gameObject.GetComponent<UILabel>();
        posbg= transform.Find("Position/NameBG (1)").gameObject.GetComponent<UISprite>();
        goodposimg = transform.Find("GoodPosition").gameObject.GetComponent<UISprite>();
        strengthimg = transform.Find("Power/Power").gameObject.GetComponent<UISprite>();
        powerimg = transform.Find("Enegy/Enegy").gameObject.GetComponent<UISprite>();
        aiimg = transform.Find("AISprite").gameObject.GetComponent<UISprite>();

        // The width is read before anything is resized, so later fractions scale against the full
        // bar.
        this.originWidth = strengthimg.width;
		strengthimg.transform.parent.gameObject.SetActive(false);
        powerimg.transform.parent.gameObject.SetActive(false);
        goodposimg.gameObject.SetActive(false);

        MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.NewPlayer, OnPlayerChange);
        //处理球员的体力
        MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.ShortOfEnergy, OnShortOfEnergy);
    }

    /// <summary>
    /// Set while the energy bar is flashing after an ShortOfEnergy event. Update clears it once
    /// showEnegyTATimer passes one second.
    /// </summary>
    private bool showEnegyTA;
    private float showEnegyTATimer;

    void Update()
    {
        if (this.player == null) 
            return;

        // The good-position check runs for every player. The energy code below runs only for the
        // local player.
        UpdateGoodPosition();

        if (!this.IsSelf) 
            return;

        UpdateEnegry();

        if (showEnegyTA)
        {
            // The timer counts up in frame time. After about one second the flash ends: alpha goes
            // back to 1, the bar turns green again and the tween stops.
            if (showEnegyTATimer < 1f)
                showEnegyTATimer += Time.deltaTime;
            else
            {
                showEnegyTATimer = 0;
                showEnegyTA = false;
                transform.Find("Enegy").GetComponent<UIWidget>().alpha = 1f;
                this.powerimg.color = new Color32(0, 244, 29, 255);

                enegyTA.enabled = false;
            }
        }
    }


    private void OnPlayerChange(MatchEventData data)
    {
        if (this.player == null) 
            return;
        // NewPlayer events are broadcast to every plate, so only the plate whose player matches
        // val1 refreshes.
        if (data.val1 != this.player.PlayerID) 
            return;

        UpdateContent();
    }

    private void OnShortOfEnergy(MatchEventData data)
    {
        // Restarts the alpha tween from its first frame and turns the bar red. Update undoes both
        // after one second.
        enegyTA = transform.Find("Enegy").gameObject.GetComponent<TweenAlpha>();
        enegyTA.enabled = true;
        enegyTA.ResetToBeginning();
        this.powerimg.color = new Color32(244, 0, 0, 255);
        showEnegyTA = true;
    }


  
    public void UpdateContent()
    {

        // The local check compares SelfPlayer.id with player.ID, while the other lookups in this
        // method use PlayerID.
        this.IsSelf = Singleton<MatchData>.Instance.SelfPlayer.id == player.ID;
        pnamelb.text = player.Name;
        poslb.text = UIUtil.GetPosName(player.PlayerID);
        posbg.spriteName = UIUtil.GetPosSprite(player.PlayerID);

        //调整字的位置
        poslb.transform.localPosition = new Vector3((pnamelb.width + poslb.width) * -0.5f, 0, 0);       
        // The position tag sits left of the name and the AI icon sits right of it, both centred
        // around the name. For example, with a name width of 100, a tag width of 40 and an icon
        // width of 20, the tag lands at x = -70 and the icon at x = 64, which includes the 8-unit
        // gap.
        aiimg.transform.localPosition = new Vector3((pnamelb.width+aiimg.width+8) * 0.5f, 0, 0);

        if (Singleton<MatchData>.Instance.IsSelfTeam(player.PlayerID))
        {
            pnamelb.color = Color.white;
            poslb.color = Color.white;           
        }
        else
        {
            // Opponents get a gray name and a fixed position background, replacing the sprite set
            // above.
            pnamelb.color = Gray;
            poslb.color = Color.white;
            posbg.spriteName = "position05";
        }

        if (player.IsAI && Singleton<MatchData>.Instance.ShowAI)
        {
            aiimg.gameObject.SetActive(true);
        }
        else
        {
            aiimg.gameObject.SetActive(false);
        }

        // Only the local player's plate shows the energy bar. The strength bar is hidden and its
        // width reset to zero.
        this.powerimg.transform.parent.gameObject.SetActive(IsSelf);
        strengthimg.transform.parent.gameObject.SetActive(false);
        strengthimg.width = 0;
       
    }

    private void UpdateEnegry()
    {
      UserInfo info=  Singleton<MatchData>.Instance.GetInfo(player.PlayerID);
      // A zero maximum sets the bar width to zero and returns, which skips the division.
      // Otherwise, for example, energy 30 of 120 gives 0.25, and with an origin width of 200 the
      // bar is 50 wide.
      if (info.baseinfo.energy_max == 0)
      {
          this.powerimg.width = 0;
          return;
      }
      
      float percent = (float)info.Energy / info.baseinfo.energy_max;
      this.powerimg.width = (int)(this.originWidth * percent);
    }

    private TweenAlpha enegyTA;
    private void UpdateGoodPosition()
    {
        // Runs only on frames whose count is a multiple of 5, which cuts the cost of the position
        // check.
        if (UnityEngine.Time.frameCount % 5 > 0)
            return;

        bool isGood = MatchUtil.IsGoodPosition(this.player);
        goodposimg.gameObject.SetActive(isGood);

        if (isGood)
        {
            if (Singleton<MatchData>.Instance.IsSelfTeam(this.player.PlayerID))
            {
                // The icon sprite depends on whether the player is on the local player's team.
                goodposimg.spriteName = "i_warning01";
            }
            else
            {
                goodposimg.spriteName = "i_warning02";
            }


            // The icon is anchored 2 units above the player's world position, converted to UI
            // space and then shifted 30 units right.
            Vector3 pos = MatchUtil.Scene2UI(this.player.transform.position + new Vector3(0, 2, 0));
            this.goodposimg.transform.position = pos + new Vector3(30,0,0);
        }
    }

}
