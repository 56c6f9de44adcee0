/*
 * Reuses IbisDS012a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS212d : IbisDS012a
    {
        public IbisDS212d() : base()
        {

        }

        public IbisDS212d(bool createDefault) : base(createDefault)
        {

        }
    }
}
