/*
 * Defines a line data set with prefix "q" that holds one left-aligned text field built with 4 and
 * a blank character argument. It is listed only in the line display category.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Anzeige Linie (Textformat 4-stellig)
    /// </summary>
    [Serializable]
    public class IbisDS001neu : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS001neu() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS001neu(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            // Shares the line-number content text with IbisDS001 and IbisDS001d.
            get { return Resources.IBIS_DATASET_CONTENT_LINE_NUMBER; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "q"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
        }



        protected override void AddFields()
        {
            // Differs from the field of IbisDS001d only in the ' ' character argument in place of
            // '\0'.
            this.Fields.Add(new IbisStringField("", 4, 0, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
