/*
 * Colours that Debuger.Log can tint a message with; the several spellings are the ones the
 * callers use, each mapped to its colour by Debuger.
 */
public enum LogColor
{
    NONE,
    normal,
    WHITE,
    white,
    RED,
    red,
    YELLOW,
    Yellow,
    yellow,
    w_yellow,
    Green,
    green,
    e_BrightGreenColor,
    blue,
}
