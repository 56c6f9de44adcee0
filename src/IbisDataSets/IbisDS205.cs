/*
 * Reuses IbisDS005 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS205 : IbisDS005
    {
        public IbisDS205() : base()
        {

        }

        public IbisDS205(bool createDefault) : base(createDefault)
        {

        }
    }
}
