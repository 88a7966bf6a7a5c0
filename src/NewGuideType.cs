/// <summary>
/// Tutorial step kept in PlayerSetting.NewGuideId; 7 and above counts as finished.
/// </summary>
public enum NewGuideType
{
    Instruction = 0,
    Welcome = 1,
    TutorialDribble = 2,
    TutorialPass1 = 3,
    TutorialFinish = 7,
}
