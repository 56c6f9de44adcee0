/*
 * Extends the IbisDS003a destination text with prefix "aA" and a third parameter, a one-character
 * hex field, which AddPrefix writes right after the prefix. Line building, block counting and
 * length checks come unchanged from IbisDS003a, so parameters 0 and 1 keep their roles there.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    public class IbisDS021 : IbisDS003a
    {
        [XmlIgnore]
        protected override string Prefix
        {
            get { return "aA"; }
        }

        protected override void AddLabels()
        {
            base.AddLabels();

            Labels.Add(GALSANIX.Properties.Resources.IBIS_DATASET_HINT_DS021_PARAM3_VALUE1);
        }

        protected override void AddParameters()
        {
            base.AddParameters();

            Parameter.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        public IbisDS021()
        {
        }

        public IbisDS021(bool createDefault)
            : base(createDefault)
        {
        }

        protected override void AddPrefix(ref List<char> data)
        {
            data.InsertRange(0, Prefix + Parameter[2]);
        }
    }
}
