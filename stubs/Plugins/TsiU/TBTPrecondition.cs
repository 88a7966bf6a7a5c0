// Stand-in for the TsiU toolkit's preconditions: a node runs only while its precondition holds.
namespace TsiU
{
    public abstract class TBTPrecondition
    {
        public abstract bool IsTrue(TBTWorkingData wData);
    }

    public abstract class TBTPreconditionLeaf : TBTPrecondition
    {
    }
}
