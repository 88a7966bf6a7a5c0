namespace RennoTro
{
    public class MotionTypeConst
    {
        /// <summary>
        /// Motion model a plan step uses; MotionPlanner picks the MotionState class by it.
        /// </summary>
        public enum MotionType
        {
            NONE,
            LINEAR_MOVE,
            LINEAR_MOVE_WITH_TURNING_SIM,
            SIMPLE_MOVE,
            SIMPLE_MOVE_WITH_TURNING_SIM,
            LOCK_MOVE,
            LINEAR_LERP,
        }
    }
}
