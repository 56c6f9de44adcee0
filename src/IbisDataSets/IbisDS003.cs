/*
 * Defines a destination number data set with prefix "z", made of one numeric field and four
 * category entries added to the inherited lists.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// Ziel, Akzeptierte IBIS Felder
    /// </summary>
    [Serializable]
    public class IbisDS003 : IbisDataSetAbstract
    {
        #region new-Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS003() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS003(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_DESTINATION_NUMBER; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            // Uses the single letter "z". The multi-line destination and next-stop sets use "zA"
            // and "zI".
            get { return "z"; }
        }



        /// <summary>
        /// Adds four categories in order: destination display, passenger display, positioning and
        /// train protection.
        /// </summary>
        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_POSITIONING);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }



        protected override void AddFields()
        {
            // Adds one numeric field built with 3, a '0' character argument and right alignment.
            // These match IbisDS001a's settings apart from the first number.
            this.Fields.Add(new IbisNumericField("", 3, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
