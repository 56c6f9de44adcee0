/*
 * Reuses IbisDS003 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS203 : IbisDS003
    {
        public IbisDS203() : base()
        {

        }

        public IbisDS203(bool createDefault) : base(createDefault)
        {

        }
    }
}
