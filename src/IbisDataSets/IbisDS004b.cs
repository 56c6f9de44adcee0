/*
 * Turns IbisDS004 into a next-stop number data set with prefix "eH" and one numeric field built
 * with 7. The ticket category comes unchanged from IbisDS004.AddCategories.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;


namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: NÄCHSTE HALTESTELLE 7-stellig Fahrausweisentwerter und Datensenke
    /// </summary>
    [Serializable]
    public class IbisDS004b : IbisDS004
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS004b() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS004b(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            // Uses a different content text from IbisDS004, so the two sets carry different
            // descriptions.
            get { return Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "eH"; }
        }



        protected override void AddFields()
        {
            // Replaces the parent's field rather than adding to it, so the list holds one field
            // built with 7 where IbisDS004 uses 6.
            this.Fields.Add(new IbisNumericField("", 7, 0, '0', IbisFieldAlignment.ALIGN_RIGHT));
        }

        #endregion
    }
}
