/*
 * Reuses IbisDS001a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS201a : IbisDS001a
    {
        public IbisDS201a() : base()
        {

        }

        public IbisDS201a(bool createDefault) : base(createDefault)
        {

        }
    }
}
