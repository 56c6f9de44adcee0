/*
 * Turns IbisDS004 into the next-stop-number data set for passenger audio, sent under prefix "hP".
 * It replaces the category, content text and fields, and keeps everything else from IbisDS004,
 * including how field data is laid out.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS036 : IbisDS004
  {
    #region Properties

    [XmlIgnore]
    public override string Content => Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER;


    [XmlIgnore]
    protected override string Prefix => "hP";

    #endregion

    #region Ctor'

    public IbisDS036()
    {
    }

    public IbisDS036(bool createDefault) :
      base(createDefault)
    {
    }

    #endregion

    #region Methods

    protected override void AddCategories()
    {
      // No base call, so this audio category replaces whatever the parent classes add.
      Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_AUDIO);
    }

    protected override void AddFields()
    {
      // The single field replaces the IbisDS004 fields, as no base call is made: four characters,
      // right-aligned, zero-filled.
      Fields.Add(new IbisFields.IbisNumericField(string.Empty,
                                                 4,
                                                 0,
                                                 '0',
                                                 IbisFields.IbisFieldAlignment.ALIGN_RIGHT));
    }

    #endregion
  }
}
