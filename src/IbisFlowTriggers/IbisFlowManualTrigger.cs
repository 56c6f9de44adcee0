/*
 * A trigger with no condition of its own: it keeps the base wait loop, which runs until Cancel is
 * called, and shows an empty parameter.
 */
using GALSANIX.Classes.IbisTemplates;
using System;

namespace GALSANIX.Classes.IbisFlowTriggers
{
    [Serializable]
    public class IbisFlowManualTrigger : IbisFlowTriggerAbstract
    {
        public override string Parameter => "";

        public IbisFlowManualTrigger()
        {
        }

        public IbisFlowManualTrigger(IbisTemplate template) : base(template)
        {
        }
    }
}
