/*
 * Defines a fault message data set with prefix "v" and one text field built with 16, inheriting
 * everything else from IbisDS004c. IbisDS009a and IbisDS009b derive from it and only replace the
 * field with 20 and 24.
 */
using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datenfeld: Störungsmeldung 16 Zeichen
    /// </summary>
    [Serializable]
    public class IbisDS009 : IbisDS004c
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS009() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS009(bool createDefault) : base(createDefault) { }

        #endregion

        #region protected

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix
        {
            get { return "v"; }
        }



        protected override void AddFields()
        {
            // Subclasses override this method with 20 and 24, so this field exists only in
            // IbisDS009 itself.
            this.Fields.Add(new IbisStringField("", 16, 0, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
