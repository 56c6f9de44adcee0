/*
 * Reuses IbisDS003c unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS203c : IbisDS003c
    {
        public IbisDS203c() : base()
        {

        }

        public IbisDS203c(bool createDefault) : base(createDefault)
        {

        }
    }
}
