/// <summary>
/// Group of interchangeable sounds that SoundData picks from at random; no groups are configured.
/// </summary>
public enum SoundType
{
}
