/*
 * Sends the current time with prefix "u" and takes no user input. It defines no fields, and
 * AddFieldData writes the clock value at the moment it runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datensatz: UHRZEIT
    /// </summary>
    [Serializable]
    public class IbisDS005 : IbisDataSetAbstract
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS005() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS005(bool createDefault) : base(createDefault) { }

        #endregion

        #region public

        [System.Xml.Serialization.XmlIgnore]
        public override string Content
        {
            get { return Resources.IBIS_DATASET_CONTENT_CLOCK; }
        }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "u"; }
        }



        protected override void AddCategories()
        {
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_TICKETS);
            this.Categories.Add(Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }



        protected override void AddLabels()
        {
            // The only label states that no input is taken, which matches the absence of an
            // AddFields override.
            this.Labels.Add(Resources.IBIS_DATESET_HINT_NO_INPUT);
        }



        protected override void AddFieldData(ref List<char> data)
        {
            // "HHmm" gives zero-padded 24-hour local time with no separator, so 9:05 in the
            // evening becomes "2105". The clock is read fresh each time data is built.
            data.AddRange(System.DateTime.Now.ToString("HHmm"));
        }

        #endregion
    }
}
