/*
 * Reuses IbisDS001 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS201 : IbisDS001
    {
        public IbisDS201() : base()
        {

        }

        public IbisDS201(bool createDefault) : base(createDefault)
        {

        }
    }
}
