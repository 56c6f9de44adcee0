/*
 * Sends the current date with prefix "d", using one numeric parameter to pick the format. With "5"
 * the date has five digits and with "6" it has six. IbisDS191 derives from this class with prefix
 * "cD" and default "6".
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: DATUM
    /// </summary>
    [Serializable]
    public class IbisDS006 : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS006() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS006(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "d"; }
        }



        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_DATE; }
        }

        #endregion

        #region protected



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_TICKETS);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }



        protected override void AddLabels()
        {
            // Adds two hints, one for each parameter value handled in AddFieldData.
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS006_PARAM1_VALUE1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS006_PARAM1_VALUE2);
        }



        protected override void AddParameters()
        {
            // The default parameter "5" selects the short five-digit date form.
            this.Parameter.Add(new IbisNumericField("5", 0, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }



        protected override void AddFieldData(ref List<char> data)
        {
            // The switch compares the parameter's text, and any value other than "5" or "6" adds
            // nothing to data.
            switch (this.Parameter[0].ToString())
            {
                case "5":
                    // Writes ddMM followed by only the second digit of yy, so a yy of 24
                    // contributes just 4 and the result has five digits.
                    data.AddRange(System.DateTime.Now.ToString("ddMM") + System.DateTime.Now.ToString("yy").Substring(1));
                    break;
                case "6":
                    // Writes the full ddMMyy form, six digits.
                    data.AddRange(System.DateTime.Now.ToString("ddMMyy"));
                    break;
            }
        }

        #endregion
    }
}
