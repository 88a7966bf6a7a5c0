/*
 * Spreads a fixed position offset and facing-angle change linearly over a time window, so a caller
 * can ask how much of it applies at a given moment.
 */
using GCore;
using UnityEngine;

namespace RennoTro
{
    public class MotionStateModifier
    {
        TimeAbs _startTime;
        TimeAbs _endTime;
        
        float _deltaFacingAngle;
        Vector3 _deltaPos;

        public MotionStateModifier(TimeAbs startTime, TimeAbs endTime, Vector3 dp, float da)
        {
            _startTime = startTime;
            _endTime = endTime;
            _deltaFacingAngle = da;
            _deltaPos = dp;
        }

        public bool GetMotionDelta(out Vector3 dp, out float da, TimeAbs futureTime)
        {
            if (futureTime <= _startTime)
            {
                dp = Vector3.zero;
                da = 0.0f;
                return false;
            }
            if (futureTime >= _endTime)
            {
                dp = _deltaPos;
                da = _deltaFacingAngle;
                return true;
            }
            // futureTime is within _startTime _endTime
            float timeTotalMS = (_endTime - _startTime).ToMilliseconds();
            float timeCurMS = (futureTime - _startTime).ToMilliseconds();
            // Share of the window that has elapsed. For example, a window from 1000 to 1500 ms
            // asked at 1200 gives 0.4 of both deltas; requests at or before the start return false
            // with zero deltas.
            float ratio = Mathf.Clamp01(timeCurMS / timeTotalMS);
            dp = _deltaPos * ratio;
            da = _deltaFacingAngle * ratio;

            return true;
        }

    }
}
