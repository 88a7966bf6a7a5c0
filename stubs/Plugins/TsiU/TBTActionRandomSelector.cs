// Stand-in for the TsiU toolkit's TBTActionRandomSelector: picks a random child among those that can run and keeps it until it finishes or can no longer run.
using System.Collections.Generic;

namespace TsiU
{
    public class TBTActionRandomSelector : TBTAction
    {
        private class SelectorContext
        {
            internal int Selected = -1;
            internal int Running = -1;
        }

        private readonly List<int> _valid = new List<int>();

        protected override bool onEvaluate(TBTWorkingData wData)
        {
            SelectorContext context = getContext<SelectorContext>(wData);
            if (context.Running >= 0 && _children[context.Running].Evaluate(wData))
            {
                context.Selected = context.Running;
                return true;
            }
            _valid.Clear();
            for (int i = 0; i < _children.Count; i++)
            {
                if (_children[i].Evaluate(wData))
                {
                    _valid.Add(i);
                }
            }
            if (_valid.Count == 0)
            {
                context.Selected = -1;
                return false;
            }
            context.Selected = _valid[UnityEngine.Random.Range(0, _valid.Count)];
            return true;
        }

        protected override int onUpdate(TBTWorkingData wData)
        {
            SelectorContext context = getContext<SelectorContext>(wData);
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
