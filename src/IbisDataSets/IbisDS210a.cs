/*
 * Reuses IbisDS010a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS210a : IbisDS010a
    {
        public IbisDS210a() : base()
        {

        }

        public IbisDS210a(bool createDefault) : base(createDefault)
        {

        }
    }
}
