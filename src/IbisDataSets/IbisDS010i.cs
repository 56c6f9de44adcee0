/*
 * The "xS" message that carries a device status code, declared entirely through the base class's
 * override hooks. Content takes its text from the resources, AddCategories files it under
 * diagnostics, AddLabels adds one device-address label and AddFields adds the single hex field
 * that holds the address.
 */
using System;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets {
    /// <summary>
    /// The xS IBIS datamessage: Status code of a device.
    /// </summary>
    [Serializable()]
    public class IbisDS010i : IbisDataSetAbstract {
        #region Public Methods
        #endregion

        #region Public Properties

        [System.Xml.Serialization.XmlIgnore]
        public override string Content {
            get {
                return Properties.Resources.IBIS_DATASET_CONTENT_STATUS_CODE;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        protected override string Prefix {
            get {
                return "xS";
            }
        }

        #endregion

        protected override void AddCategories() {
            Categories.Add(Properties.Resources.IBIS_DATASET_CATEGORY_DIAGNOSTICS);
        }

        protected override void AddLabels() {
            Labels.Add(Properties.Resources.IBIS_DATASET_CONTENT_DEVICE_ADDRESS);
        }

        protected override void AddFields() {
            // Only field of the message: a hex field created with 1 and 0 as its numeric
            // arguments, the character '0' and left alignment.
            Fields.Add(new IbisHexField("", 1, 0, '0', IbisFieldAlignment.ALIGN_LEFT));    // destination address of device/area
        }

        #region Constructors

        public IbisDS010i()
            : base() {
        }

        public IbisDS010i(bool createDefault)
            : base(createDefault) {
        }
        #endregion Constructors
    }
}
