/*
 * Reuses IbisDS006 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS206 : IbisDS006
    {
        public IbisDS206() : base()
        {

        }

        public IbisDS206(bool createDefault) : base(createDefault)
        {

        }
    }
}
