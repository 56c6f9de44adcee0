/*
 * Extends the next-stop data set to six lines while keeping prefix "zI", the single length
 * parameter and the whole data assembly of IbisDS003c. Only the labels and fields change. The two
 * extra fields are added after the base fields, so indexes 0 to 3 stay as before.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Nächste Haltestelle, neues Format,
    /// </summary>
    [Serializable]
    public class IbisDS003cneu : IbisDS003c
    {
        #region Allow new statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS003cneu() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS003cneu(bool createDefault) : base(createDefault) { }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            // Returns the same prefix as IbisDS003c, so both formats send under "zI".
            get { return "zI"; }
        }



        /// <summary>
        /// The label list is rebuilt rather than extended. The two new line hints sit before the
        /// length hints, shifting each length hint two positions later than in IbisDS003c.
        /// </summary>
        protected override void AddLabels()
        {
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE2);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE3);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003C_LINE4);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003CNEU_LINE1);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_DS003CNEU_LINE2);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_VARIABLE);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_16);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_20);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_24);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_28);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_32);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_36);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_40);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_44);
            this.Labels.Add(Resources.IBIS_DATASET_HINT_LENGTH_48);
        }



        protected override void AddFields()
        {
            // base.AddFields adds the first four fields, so the two added here become Fields[4]
            // and Fields[5].
            base.AddFields();
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
            this.Fields.Add(new IbisStringField("", 0, 4, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
