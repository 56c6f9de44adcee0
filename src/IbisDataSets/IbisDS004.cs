/*
 * Defines a validator data set with prefix "e", one numeric field and the ticket category.
 * IbisDS004b derives from it and replaces the prefix, content text and field while keeping the
 * category.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Validator Daten Echte Daten
    /// </summary>
    [Serializable]
    public class IbisDS004 : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS004() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS004(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_VALIDATOR_DATA; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "e"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_TICKETS);
        }



        protected override void AddFields()
        {
            // Adds one numeric field built with 6, a '0' character argument and right alignment.
            // Subclasses that override AddFields replace this field rather than add to it.
            this.Fields.Add(new IbisNumericField("", 6, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
