/// <summary>
/// Holds clip names used as resource keys: menu music, two ambience tracks, end music and UI sound
/// effects.
/// </summary>
public class AudioFiles
{
    public const string MainBG = "Music_menu";
    public const string BattleBG1 = "Ambience_street";
    public const string BattleBG2 = "Ambience_sea";
    public const string Music_end = "Music_end";
    
    public const string ui_dialogbox = "ui_dialogbox";
    public const string Button_CloseNotice="ui_closenotice";
    public const string Button_StartGame="ui_startgame";
    public const string Button_RandomName="ui_randomname";
    public const string Button_Endok="ui_endok";
    public const string ui_exp="ui_exp";
    public const string ui_goal2="ui_goal2";
    public const string ui_goal="ui_goal";
}
