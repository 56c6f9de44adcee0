/*
 * Builds a destination-display telegram from four text fields joined with no separator, plus one
 * optional parameter. The overrides are hooks that IbisDataSetAbstract calls. AddCategories and
 * AddLabels run on every construction. AddFields and AddParameters run only when built with
 * defaults. When the telegram is rendered, AddFieldData concatenates the four fields. It appends
 * "\n." and the parameter only when the parameter is non-empty, then passes the whole string
 * through Format. The inherited steps then put the block count and prefix in front.
 */
using System;
using System.Collections.Generic;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS003aMAS : IbisDS003a
  {
    #region Properties

    #endregion

    #region Constructors

    public IbisDS003aMAS()
    {
    }

    public IbisDS003aMAS(bool createDefault) :
      base(createDefault)
    {
    }

    #endregion

    #region Methods

    protected override void AddCategories()
    {
      // No base call, so this is the only category this override adds.
      Categories.Add(Resources.IBIS_DATASET_CATEGORY_DESTINATION_DISPLAY);
    }

    protected override void AddLabels()
    {
      // Seventeen hints in a fixed order; the first two reuse the DS003ALW front texts, the rest
      // are this variant's own.
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_FRONT1);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003ALW_FRONT2);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_SIDE1);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_SIDE2);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_WITHOUT_PARAM);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_THIN);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_THIN_CENTER);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_THIN_INVERT);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_THIN_CENTER_INVERT);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_REGULAR);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_REGULAR_CENTER);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_REGULAR_INVERT);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_REGULAR_CENTER_INVERT);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_BOLD);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_BOLD_CENTER);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_BOLD_INVERT);
      Labels.Add(Resources.IBIS_DATASET_HINT_DS003AMAS_FONT_BOLD_CENTER_INVERT);
    }

    protected override void AddFields()
    {
      // Four identical string fields, each built with 16, 16, a blank filler and left alignment;
      // AddFieldData joins them in this order.
      Fields.Add(new IbisStringField(string.Empty,
                                     16,
                                     16,
                                     ' ',
                                     IbisFieldAlignment.ALIGN_LEFT));
      Fields.Add(new IbisStringField(string.Empty,
                                     16,
                                     16,
                                     ' ',
                                     IbisFieldAlignment.ALIGN_LEFT));
      Fields.Add(new IbisStringField(string.Empty,
                                     16,
                                     16,
                                     ' ',
                                     IbisFieldAlignment.ALIGN_LEFT));
      Fields.Add(new IbisStringField(string.Empty,
                                     16,
                                     16,
                                     ' ',
                                     IbisFieldAlignment.ALIGN_LEFT));
    }

    protected override void AddParameters()
    {
      // Exactly one parameter entry, which AddFieldData reads as Parameter[0], so it must exist
      // whenever the telegram is built.
      Parameter.Add(new IbisStringField(string.Empty,
                                        0,
                                        0,
                                        ' ',
                                        IbisFieldAlignment.ALIGN_LEFT));
    }

    protected override void AddFieldData(ref List<char> data)
    {
      // Unlike the base version, fields are joined without "\n" and the result is not padded with
      // FillToBlockLength.
      string telegram = "";
      foreach (IbisFieldAbstract field in Fields)
      {
        telegram += field;
      }

      // An empty parameter adds nothing, so the telegram then ends with the fourth field.
      if (!Parameter[0].IsEmpty())
        telegram += "\n." + Parameter[0];

      // Called from ToString with an empty list, so appending has the same effect as the base's
      // insert at index 0.
      data.AddRange(Format(telegram));
    }

    #endregion
  }
}
