/*
 * Reuses IbisDS009 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS209 : IbisDS009
    {
        public IbisDS209() : base()
        {

        }

        public IbisDS209(bool createDefault) : base(createDefault)
        {

        }
    }
}
