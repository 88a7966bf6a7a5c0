/*
 * Two value types wrap a count of microseconds in a long: TimeAbs for points in time and TimeRel
 * for spans. Each can be built from float seconds (scaled by TimeConst.S_TO_MICROS and truncated),
 * from raw microseconds, or copied from another value. Each reports its value as float
 * milliseconds or seconds. Comparison operators accept a value of the same type, a long read as
 * raw microseconds, or a float read as seconds, on either side. Arithmetic keeps the kinds apart:
 * point plus span gives a point, span plus span gives a span, and subtracting two points or two
 * spans gives a span clamped at zero.
 */
namespace GCore
{
    /// <summary>
    /// Mutable struct: Set changes the value in place, but structs are copied on assignment and
    /// argument passing, so a copy taken earlier keeps its old time.
    /// </summary>
    public struct TimeAbs 
    {
        /// <summary>
        /// Microseconds; default(TimeAbs) holds 0.
        /// </summary>
        private long _time;

        /// <summary>
        /// Seconds to microseconds, truncated toward zero: 1.5f gives 1500000, and 0.0000019f gives
        /// 1, not 2.
        /// </summary>
        public TimeAbs(float t)
        {
            _time = (long)(t * TimeConst.S_TO_MICROS);
        }

        /// <summary>
        /// Takes raw microseconds, unlike the float overload: new TimeAbs(1L) is one microsecond,
        /// while new TimeAbs(1f) is one second.
        /// </summary>
        public TimeAbs(long t)
        {
            _time = t;
        }

        public TimeAbs(TimeAbs t)
        {
            _time = t._time;
        }

        #region("Convertion")
        /// <summary>
        /// Multiplies by a float factor, so 2500 microseconds gives 2.5; a float holds only about 7
        /// significant digits, so large counts come back rounded.
        /// </summary>
        public float ToMilliseconds()
        {
            return _time * TimeConst.MICROS_TO_MILIS;
        }

        public long ToMicroseconds()
        {
            return _time;
        }

        /// <summary>
        /// Casts to float before scaling, so 1500000 gives 1.5 seconds; every float comparison
        /// operator below goes through this value.
        /// </summary>
        public float ToSeconds()
        {
			return ((float)_time) * TimeConst.MICROS_TO_S;
        }
        #endregion

        #region("Set")
        public void Set(long v)
        {
            _time = v;
        }

        /// <summary>
        /// Uses the same truncating seconds-to-microseconds scaling as the float constructor.
        /// </summary>
        public void Set(float v)
        {
            _time = (long)(v * TimeConst.S_TO_MICROS);
        }
        #endregion

        #region("Comparation")
        /// <summary>
        /// Accepts only a boxed TimeAbs; a boxed TimeRel with the same count returns false because
        /// the runtime types differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to TimeAbs return false.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // Return true if the fields match:
            return this == (TimeAbs)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // abs time
        public static bool operator ==(TimeAbs a, TimeAbs b)
        {
            return a._time == b._time;
        }

        public static bool operator !=(TimeAbs a, TimeAbs b)
        {
            return a._time != b._time;
        }

        public static bool operator >(TimeAbs a, TimeAbs b)
        {
            return a._time > b._time;
        }

        public static bool operator <(TimeAbs a, TimeAbs b)
        {
            return a._time < b._time;
        }

        public static bool operator >=(TimeAbs a, TimeAbs b)
        {
            return a._time >= b._time;
        }

        public static bool operator <=(TimeAbs a, TimeAbs b)
        {
            return a._time <= b._time;
        }

        /// <summary>
        /// Long operands are raw microseconds, not seconds: new TimeAbs(1f) == 1000000L is true,
        /// while new TimeAbs(1f) == 1L is false.
        /// </summary>
        public static bool operator ==(TimeAbs a, long b)
        {
            return a._time == b;
        }

        public static bool operator !=(TimeAbs a, long b)
        {
            return a._time != b;
        }

        public static bool operator >(TimeAbs a, long b)
        {
            return a._time > b;
        }

        public static bool operator <(TimeAbs a, long b)
        {
            return a._time < b;
        }

        public static bool operator >=(TimeAbs a, long b)
        {
            return a._time >= b;
        }

        public static bool operator <=(TimeAbs a, long b)
        {
            return a._time <= b;
        }

		/// <summary>
		/// These mirrored overloads let the long sit on the left and keep the operand order, so 5L
		/// &gt; t tests 5 against t's microseconds.
		/// </summary>
		public static bool operator ==(long b, TimeAbs a)
		{
			return a._time == b;
		}
		
		public static bool operator !=(long b, TimeAbs a)
		{
			return a._time != b;
		}
		
		public static bool operator >(long b, TimeAbs a)
		{
			return b > a._time;
		}
		
		public static bool operator <(long b, TimeAbs a)
		{
			return b < a._time;
		}
		
		public static bool operator >=(long b, TimeAbs a)
		{
			return b >= a._time;
		}
		
		public static bool operator <=(long b, TimeAbs a)
		{
			return b <= a._time;
		}
		// abs time

        public static bool operator ==(TimeAbs a, float b)
        {
            // Float operands are seconds, and the test runs on ToSeconds(), so new
            // TimeAbs(1500000L) == 1.5f is true; equality compares the float products exactly.
            return a.ToSeconds() == b;
        }

        public static bool operator !=(TimeAbs a, float b)
        {
            return a.ToSeconds() != b;
        }

        public static bool operator >(TimeAbs a, float b)
        {
            return a.ToSeconds() > b;
        }

        public static bool operator <(TimeAbs a, float b)
        {
            return a.ToSeconds() < b;
        }

        public static bool operator >=(TimeAbs a, float b)
        {
            return a.ToSeconds() >= b;
        }

        public static bool operator <=(TimeAbs a, float b)
        {
            return a.ToSeconds() <= b;
        }

		public static bool operator ==(float b, TimeAbs a)
		{
			return a.ToSeconds() == b;
		}
		
		public static bool operator !=(float b, TimeAbs a)
		{
			return a.ToSeconds() != b;
		}
		
		public static bool operator >(float b, TimeAbs a)
		{
			return b > a.ToSeconds();
		}
		
		public static bool operator <(float b, TimeAbs a)
		{
			return b < a.ToSeconds();
		}
		
		public static bool operator >=(float b, TimeAbs a)
		{
			return b >= a.ToSeconds();
		}
		
		public static bool operator <=(float b, TimeAbs a)
		{
			return b <= a.ToSeconds();
		}

        #endregion

        #region("Operation")
        /// <summary>
        /// Adds the span's microseconds to the point as longs, so no float rounding happens before
        /// the result is built.
        /// </summary>
        public static TimeAbs operator +(TimeAbs a, TimeRel b)
        {
            return new TimeAbs(a._time + b.ToMicroseconds());
        }

        /// <summary>
        /// Returns the gap from b to a, or zero when a is not later than b: 3s - 2s gives 1s, while
        /// 2s - 3s and 2s - 2s both give 0, so this operator never returns a negative span.
        /// </summary>
        public static TimeRel operator -(TimeAbs a, TimeAbs b)
        {
            if (a._time > b._time) { return new TimeRel(a._time - b._time); }
            else { return new TimeRel(0); }
        }
        #endregion
    }

    /// <summary>
    /// Same microsecond storage, constructors, conversions and comparison rules as TimeAbs, but it
    /// stands for a duration and adds span-plus-span arithmetic.
    /// </summary>
    public struct TimeRel
    {
        private long _time;

        public TimeRel(float t)
        {
            _time = (long)(t * TimeConst.S_TO_MICROS);
        }

        public TimeRel(long t)
        {
            _time = t;
        }

        public TimeRel(TimeRel t)
        {
            _time = t._time;
        }

        #region("Convertion")
        public long ToMicroseconds()
        {
            return _time;
        }

        // 毫秒
        public float ToMilliseconds()
        {
            return _time * TimeConst.MICROS_TO_MILIS;
        }

        // 秒
        public float ToSeconds()
        {
			return ((float)_time) * TimeConst.MICROS_TO_S;
        }
        #endregion

        #region("Set")
        public void Set(long v)
        {
            _time = v;
        }

        public void Set(float v)
        {
            _time = (long)(v * TimeConst.S_TO_MICROS);
        }
        #endregion

        #region("Comparation")
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to TimeRel return false.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // Return true if the fields match:
            return this == (TimeRel)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // rel time

        public static bool operator ==(TimeRel a, TimeRel b)
        {
            return a._time == b._time;
        }

        public static bool operator !=(TimeRel a, TimeRel b)
        {
            return a._time != b._time;
        }

        public static bool operator >(TimeRel a, TimeRel b)
        {
            return a._time > b._time;
        }

        public static bool operator <(TimeRel a, TimeRel b)
        {
            return a._time < b._time;
        }

        public static bool operator >=(TimeRel a, TimeRel b)
        {
            return a._time >= b._time;
        }

        public static bool operator <=(TimeRel a, TimeRel b)
        {
            return a._time <= b._time;
        }

        /// <summary>
        /// As with TimeAbs, a long on either side is compared as raw microseconds.
        /// </summary>
        public static bool operator ==(TimeRel a, long b)
        {
            return a._time == b;
        }

        public static bool operator !=(TimeRel a, long b)
        {
            return a._time != b;
        }

        public static bool operator >(TimeRel a, long b)
        {
            return a._time > b;
        }

        public static bool operator <(TimeRel a, long b)
        {
            return a._time < b;
        }

        public static bool operator >=(TimeRel a, long b)
        {
            return a._time >= b;
        }

        public static bool operator <=(TimeRel a, long b)
        {
            return a._time <= b;
        }

		public static bool operator ==(long b, TimeRel a)
		{
			return a._time == b;
		}
		
		public static bool operator !=(long b, TimeRel a)
		{
			return a._time != b;
		}
		
		public static bool operator >(long b, TimeRel a)
		{
			return b > a._time;
		}
		
		public static bool operator <(long b, TimeRel a)
		{
			return b < a._time;
		}
		
		public static bool operator >=(long b, TimeRel a)
		{
			return b >= a._time;
		}
		
		public static bool operator <=(long b, TimeRel a)
		{
			return b <= a._time;
		}
		// rel time

        public static bool operator ==(TimeRel a, float b)
        {
            // Float comparisons go through ToSeconds(), so new TimeRel(500000L) < 1f is true.
            return a.ToSeconds() == b;
        }

        public static bool operator !=(TimeRel a, float b)
        {
            return a.ToSeconds() != b;
        }

        public static bool operator >(TimeRel a, float b)
        {
            return a.ToSeconds() > b;
        }

        public static bool operator <(TimeRel a, float b)
        {
            return a.ToSeconds() < b;
        }

        public static bool operator >=(TimeRel a, float b)
        {
            return a.ToSeconds() >= b;
        }

        public static bool operator <=(TimeRel a, float b)
        {
            return a.ToSeconds() <= b;
        }

		public static bool operator ==(float b, TimeRel a)
		{
			return a.ToSeconds() == b;
		}
		
		public static bool operator !=(float b, TimeRel a)
		{
			return a.ToSeconds() != b;
		}
		
		public static bool operator >(float b, TimeRel a)
		{
			return b > a.ToSeconds();
		}
		
		public static bool operator <(float b, TimeRel a)
		{
			return b < a.ToSeconds();
		}
		
		public static bool operator >=(float b, TimeRel a)
		{
			return b >= a.ToSeconds();
		}
		
		public static bool operator <=(float b, TimeRel a)
		{
			return b <= a.ToSeconds();
		}

        #endregion

        #region("Operation")
        /// <summary>
        /// Lets the span come first: span + point gives the same TimeAbs as point + span.
        /// </summary>
        public static TimeAbs operator +(TimeRel a, TimeAbs b)
        {
            return new TimeAbs(a._time + b.ToMicroseconds());
        }

        /// <summary>
        /// Adds the raw microsecond counts as longs.
        /// </summary>
        public static TimeRel operator +(TimeRel a, TimeRel b)
        {
            return new TimeRel(a._time + b._time);
        }

        /// <summary>
        /// Clamped like point subtraction: 1s - 3s gives 0 rather than -2s, and a nonzero span
        /// comes only from a strictly larger a.
        /// </summary>
        public static TimeRel operator -(TimeRel a, TimeRel b)
        {
            if (a._time > b._time) { return new TimeRel(a._time - b._time); }
            else { return new TimeRel(0); }
        }
        #endregion
    }
}
