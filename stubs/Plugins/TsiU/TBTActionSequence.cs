// Stand-in for the TsiU toolkit's TBTActionSequence: runs its children one after another and finishes when the last one finishes.
namespace TsiU
{
    public class TBTActionSequence : TBTAction
    {
        private class SequenceContext
        {
            internal int Current = -1;
        }

        private int currentIndex(TBTWorkingData wData)
        {
            int current = getContext<SequenceContext>(wData).Current;
            return current < 0 ? 0 : current;
        }

        // Valid while the child whose turn it is can run.
        protected override bool onEvaluate(TBTWorkingData wData)
        {
            int index = currentIndex(wData);
            return index < _children.Count && _children[index].Evaluate(wData);
        }

        protected override int onUpdate(TBTWorkingData wData)
        {
            SequenceContext context = getContext<SequenceContext>(wData);
            int index = currentIndex(wData);
            if (index >= _children.Count)
            {
                context.Current = -1;
                return TBTRunningStatus.FINISHED;
            }
            context.Current = index;
            int status = _children[index].Update(wData);
            // Any status other than EXECUTING moves on to the next child here, whereas TsiU's
            // sequence stops and returns an error status unless it is set to continue after
            // errors.
            if (status == TBTRunningStatus.EXECUTING)
            {
                return status;
            }
            index++;
            if (index >= _children.Count)
            {
                context.Current = -1;
                return TBTRunningStatus.FINISHED;
            }
            context.Current = index;
            return TBTRunningStatus.EXECUTING;
        }

        protected override void onTransition(TBTWorkingData wData)
        {
            SequenceContext context = getContext<SequenceContext>(wData);
            if (context.Current >= 0 && context.Current < _children.Count)
            {
                _children[context.Current].Transition(wData);
            }
            context.Current = -1;
        }
    }
}
