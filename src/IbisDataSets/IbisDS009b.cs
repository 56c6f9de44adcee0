using System;
using System.Windows.Controls;

using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
    /// <summary>
    /// IBIS Datenfeld: Störungsmeldung 24 Zeichen
    /// </summary>
    [Serializable]
    public class IbisDS009b : IbisDS009
    {
        #region Allow new Statement

        /// <summary>
        /// standard constructor
        /// </summary>
        public IbisDS009b() { }

        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="createDefault">create default elements</param>
        public IbisDS009b(bool createDefault) : base(createDefault) { }

        #endregion

        #region protected

        /// <summary>
        /// Does not call base, so the 16-character field of IbisDS009 is replaced rather than
        /// extended. The prefix "v" is inherited.
        /// </summary>
        protected override void AddFields()
        {
            this.Fields.Add(new IbisStringField("", 24, 0, ' ', IbisFieldAlignment.ALIGN_LEFT));
        }

        #endregion
    }
}
