// Stand-in for the TsiU toolkit's TBTActionPrioritizedSelector: runs the first child (in order) that can run, stopping the one it ran before when another takes over.
namespace TsiU
{
    public class TBTActionPrioritizedSelector : TBTAction
    {
        protected class SelectorContext
        {
            internal int Selected = -1;
            internal int Running = -1;
        }

        protected override bool onEvaluate(TBTWorkingData wData)
        {
            SelectorContext context = getContext<SelectorContext>(wData);
            context.Selected = -1;
            for (int i = 0; i < _children.Count; i++)
            {
                if (_children[i].Evaluate(wData))
                {
                    context.Selected = i;
                    return true;
                }
            }
            return false;
        }

        protected override int onUpdate(TBTWorkingData wData)
        {
            SelectorContext context = getContext<SelectorContext>(wData);
            // With no child chosen and none running, this stub chooses by calling onEvaluate
            // itself, whereas TsiU's selector does not evaluate in Update and reports FINISHED in
            // that case.
            if (context.Selected < 0 && context.Running < 0)
            {
                // Updated without a fresh Evaluate: choose now.
                onEvaluate(wData);
            }
            if (context.Running >= 0 && context.Running != context.Selected)
            {
                _children[context.Running].Transition(wData);
                context.Running = -1;
            }
            if (context.Selected < 0)
            {
                return TBTRunningStatus.FINISHED;
            }
            context.Running = context.Selected;
            int status = _children[context.Running].Update(wData);
            if (status != TBTRunningStatus.EXECUTING)
            {
                context.Running = -1;
                context.Selected = -1;
            }
            return status;
        }

        protected override void onTransition(TBTWorkingData wData)
        {
            SelectorContext context = getContext<SelectorContext>(wData);
            if (context.Running >= 0)
            {
                _children[context.Running].Transition(wData);
            }
            context.Running = -1;
            context.Selected = -1;
        }
    }
}
