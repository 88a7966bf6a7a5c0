// Stand-in for the TsiU toolkit's TBTRunningStatus: the codes a node's Update returns (0 still running, 1 finished).
namespace TsiU
{
    public static class TBTRunningStatus
    {
        public const int EXECUTING = 0;
        public const int FINISHED = 1;
        // Passed to a leaf's onExit when a parent switches away from it before it finished.
        public const int TRANSITION = 2;
    }
}
