/*
 * Reuses IbisDS004a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS204a : IbisDS004a
    {
        public IbisDS204a() : base()
        {

        }

        public IbisDS204a(bool createDefault) : base(createDefault)
        {

        }
    }
}
