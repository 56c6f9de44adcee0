/*
 * Defines a line data set with prefix "lC" whose single field is text rather than numeric. It is
 * listed only in the line display category.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Anzeige Linie (max. 4-stellig)
    /// </summary>
    [Serializable]
    public class IbisDS001d : IbisDataSetAbstract
    {
        #region new-Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS001d() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS001d(bool createDefault) : base(createDefault) { }



        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            // Returns the same content text as IbisDS001 and IbisDS001neu, so only the prefix and
            // the field tell these sets apart.
            get { return Resources.IBIS_DATASET_CONTENT_LINE_NUMBER; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "lC"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
        }



        protected override void AddFields()
        {
            // Adds a text field built with 4, the '\0' character argument and left alignment.
            // IbisDS001neu uses the same settings but with ' ' in place of '\0'.
            this.Fields.Add(new IbisStringField("", 4, 0, '\0', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
