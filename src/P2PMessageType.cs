/*
 * Protocol bytes of the voice server, the first byte of every packet. The server answers
 * REGISTER_MIC with the same byte and relays SEND_MIC (8 kHz), byte 4 (16 kHz voice, which this
 * client only receives) and SEND_LIVE_MIC.
 */
public class P2PMessageType
{
    public const byte REGISTER_MIC = 1;
    public const byte SEND_MIC = 2;
    public const byte DEREGISTER_MIC = 3;
    public const byte SHIELD_SPEAK = 5;
    public const byte SHIELD_SPEAK_BACK = 6;
    public const byte SEND_LIVE_MIC = 7;
}
