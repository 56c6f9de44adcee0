/*
 * Defines an IBIS line data set by overriding IbisDataSetAbstract with a fixed prefix "l", a
 * content text from the resources, five category entries and one numeric field. The overrides only
 * add entries to the inherited Categories and Fields lists. Nothing else is stored in this class.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Anzeige Linie (max. 3-stellig)
    /// </summary>
    [Serializable]
    public class IbisDS001 : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS001() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS001(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        /// <summary>
        /// XmlIgnore keeps this fixed per-class text out of XML serialization. The value comes only
        /// from the resource lookup.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_LINE_NUMBER; }
        }

        #endregion

        #region protected

        /// <summary>
        /// Each data set class in this family returns its own constant prefix letters, such as "l",
        /// "lE", "lC" and "q".
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "l"; }
        }
                 


        /// <summary>
        /// Adds five category entries in a fixed order: line display, destination display, tickets,
        /// positioning and radio.
        /// </summary>
        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_LINE_DISPLAY);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_TICKETS);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_POSITIONING);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_RADIO);
        }



        protected override void AddFields()
        {
            // This is the only field. It is a numeric field built with the six-argument
            // constructor form, a '0' character argument and right alignment, while the other line
            // sets use five-argument forms.
            this.Fields.Add(new IbisNumericField("", 3, 4, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
