using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datenfeld: Störungsmeldung 20 Zeichen
    /// </summary>
    [Serializable]
    public class IbisDS009a : IbisDS009
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS009a() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS009a(bool createDefault) : base(createDefault) { }

        #endregion

        #region protected

        protected override void AddFields()
        {
            // Replaces the inherited 16-character field (no base call), leaving exactly one
            // blank-padded field of this width.
            this.Fields.Add(new IbisStringField("", 20, 0, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
