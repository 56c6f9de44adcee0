/*
 * Reuses IbisDS004 unchanged as its own type; both constructors pass straight to the base class.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS204 : IbisDS004
    {
        public IbisDS204() : base()
        {

        }

        public IbisDS204(bool createDefault) : base(createDefault)
        {

        }
    }
}
