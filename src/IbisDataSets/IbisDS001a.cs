/*
 * Defines an IBIS symbol data set with prefix "lE". Its content text, the line display category
 * and one numeric field are all it adds to IbisDataSetAbstract.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Symbol, Linienplanfigur oder Logo (max. 2-stellig)
    /// </summary>
    [Serializable]
    public class IbisDS001a : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS001a() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS001a(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        /// <summary>
        /// XmlIgnore keeps this fixed per-class text out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_LINE_SYMBOL; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            // Uses two letters, unlike the "l" of IbisDS001. Each data set class returns its own
            // prefix.
            get { return "lE"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
        }



        protected override void AddFields()
        {
            // Adds one numeric field built with the five-argument form and first number 2, with a
            // '0' character argument and right alignment.
            this.Fields.Add(new IbisNumericField("", 2, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
