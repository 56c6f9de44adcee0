/*
 * The "xI" message for a delay, with one train-protection category, two labels for the A and E
 * states and one limited string field. Everything is declared through the base class's override
 * hooks, and the encoding itself is left to the base.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The xI IBIS datamessage: delay, with state A (start) or E (end).
    /// </summary>
    [Serializable()]
    public class IbisDS012a : IbisDataSetAbstract {

        #region Public Methods
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        [XmlIgnore]
        public override string Content {
            get {
                return Resources.IBIS_DATASET_CONTENT_DELAY;
            }
        }

        [XmlIgnore]
        protected override string Prefix {
            get {
                return "xI";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Resources.IBIS_DATASET_CATEGORY_TRAIN_PROTECTION);
        }

        protected override void AddLabels() {
            Labels.Add(Resources.IBIS_DATASET_HINT_DS012A_A);
            Labels.Add(Resources.IBIS_DATASET_HINT_DS012A_E);
        }

        protected override void AddFields() {
            // The field receives the character set {'A','E'} along with 1 and 0 as its numeric
            // arguments. It gets '\0' as its character, unlike the '0' that the numeric and hex
            // fields use.
            Fields.Add(new IbisStringLtdField("", new char[] { 'A', 'E' }, 1, 0, '\0', IbisFieldAlignment.ALIGN_LEFT)); // state 1 A(start) or E(end)
        }

        #region Constructors

        public IbisDS012a()
            : base() {
        }

        public IbisDS012a(bool createDefault)
            : base(createDefault) {
        }

        #endregion Constructors
    }
}
