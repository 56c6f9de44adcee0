/*
 * Extends IbisDS036 to prefix "hE" with two four-character numeric fields. It concatenates the
 * fields without a separator. The joined text is padded to the block length of the first field
 * before Format runs. The prefix and any block count are then added in front by the inherited
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS036a : IbisDS036
  {
    #region Properties

    [XmlIgnore]
    protected override string Prefix => "hE";



    #endregion

    #region Ctor'

    public IbisDS036a()
    {
    }

    public IbisDS036a(bool createDefault) :
      base(createDefault)
    {
    }

    #endregion

    #region Methods

    protected override void AddLabels()
    {
      // Two hints, one per field: the stop number and the additional value.
      Labels.Add(Resources.IBIS_DATASET_CONTENT_NEXT_STOP_NUMBER + "...");
      Labels.Add(Resources.IBIS_DATASET_HINT_DS036A_ADDITIONAL);
    }

    protected override void AddFields()
    {
      // No base call, so these two fields replace the single IbisDS036 field.
      Fields.Add(new IbisNumericField(string.Empty,
                                      4,
                                      0,
                                      '0',
                                      IbisFieldAlignment.ALIGN_RIGHT));
      Fields.Add(new IbisNumericField(string.Empty,
                                      4,
                                      0,
                                      '0',
                                      IbisFieldAlignment.ALIGN_RIGHT));
    }

    protected override void AddFieldData(ref List<char> data)
    {
      // No "\n" between fields, unlike the base version; fields rendering as "0012" and "0003"
      // give "00120003".
      string telegram = "";
      for (int count = 0; count < Fields.Count; count++)
      {
        telegram += Fields[count];
      }

      // The guard matters because a data set built without defaults has no fields, and Fields[0]
      // would then throw.
      if (Fields.Count > 0)
        telegram = FillToBlockLength(telegram, Fields[0]);

      data.InsertRange(0, Format(telegram));
    }

    #endregion
  }
}
