/*
 * Behaves as IbisDS002 except for its fields, which AddFields replaces with one three-digit
 * number, zero-padded on the left.
 */
using GALSANIX.Classes.IbisFields;
using System;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS202 : IbisDS002
    {
        protected override void AddFields()
        {
            this.Fields.Add(new IbisNumericField("", 3, 0, '0'));
        }

        public IbisDS202() : base()
        {

        }

        public IbisDS202(bool createDefault) : base(createDefault)
        {

        }
    }
}
