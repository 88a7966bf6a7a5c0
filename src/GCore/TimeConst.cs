/*
 * Conversion factors between seconds, milliseconds and microseconds for the time structs.
 */
namespace GCore
{
    public class TimeConst
    {
		public const long S_TO_MICROS = 1000000;
		public const float MICROS_TO_S = 0.000001f;
		public const float MICROS_TO_MILIS = 0.001f;
    }
}
