/*
 * Reuses IbisDS003b unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS203b : IbisDS003b
    {
        public IbisDS203b() : base()
        {

        }

        public IbisDS203b(bool createDefault) : base(createDefault)
        {

        }
    }
}
