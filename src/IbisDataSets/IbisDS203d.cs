/*
 * Reuses IbisDS003d unchanged as its own type; both constructors pass straight to the base.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS203d : IbisDS003d
    {
        public IbisDS203d() : base()
        {

        }

        public IbisDS203d(bool createDefault) : base(createDefault)
        {

        }
    }
}
