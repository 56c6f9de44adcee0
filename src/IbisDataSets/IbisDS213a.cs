/*
 * Reuses IbisDS011a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS213a : IbisDS011a
    {
        public IbisDS213a() : base()
        {

        }

        public IbisDS213a(bool createDefault) : base(createDefault)
        {

        }
    }
}
