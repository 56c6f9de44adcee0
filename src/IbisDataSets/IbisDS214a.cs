/*
 * Reuses IbisDS013a unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS214a : IbisDS013a
    {
        public IbisDS214a() : base()
        {

        }

        public IbisDS214a(bool createDefault) : base(createDefault)
        {

        }
    }
}
