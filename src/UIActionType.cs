/// <summary>
/// Kind of a queued UI action; no kinds are told apart yet.
/// </summary>
public enum UIActionType
{
}
