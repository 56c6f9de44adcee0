using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: DATUM, Vorgabe Parameter 6 (TTMMJJ)
    /// </summary>
    [Serializable]
    public class IbisDS191 : IbisDS006
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS191() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS191(bool createDefault) : base(createDefault) { }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "cD"; }
        }



        /// <summary>
        /// Parameter "6" makes IbisDS006.AddFieldData emit the six-character ddMMyy form.
        /// Everything else is inherited.
        /// </summary>
        protected override void AddParameters()
        {
            this.Parameter.Add(new IbisNumericField("6", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
