/*
 * Sends the current year with prefix "xJ" in the passenger display category. It defines no fields,
 * and its single label states that no input is taken.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: Anzeige Jahr
    /// </summary>
    [Serializable]
    public class IbisDS010d : IbisDataSetAbstract
    {
        #region new-Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS010d() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS010d(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_YEAR; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "xJ"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
        }



        protected override void AddLabels()
        {
            this.Labels.Add(Resources.IBIS_DATESET_HINT_NO_INPUT);
        }



        protected override void AddFieldData(ref List<char> data)
        {
            // "yyyy" writes the four-digit year of the local clock at the moment the data is
            // built.
            data.AddRange(System.DateTime.Now.ToString("yyyy"));
        }

        #endregion
    }
}
