// Stand-in for the TsiU toolkit's TBTActionRandomSelector: picks a random child among those that can run and keeps it until it finishes or can no longer run.
using System.Collections.Generic;

namespace TsiU
{
    // Runs the chosen child as the prioritized selector does; only the choice differs.
    public class TBTActionRandomSelector : TBTActionPrioritizedSelector
    {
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
    }
}
