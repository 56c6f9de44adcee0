/*
 * Builds the interchanges passenger-display telegram under prefix "xU". It has a hex index field
 * followed by a free-text field. AddFieldData measures the raw text before formatting and renders
 * that length with the hex converter. It then sends index, length and text in that order. The
 * inherited steps add any block count and the prefix in front.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS010f : IbisDataSetAbstract
  {
    #region Properties

    [XmlIgnore]
    public override string Content => Resources.IBIS_DATASET_CONTENT_INTERCHANGES;


    [XmlIgnore]
    protected override string Prefix => "xU";

    #endregion

    #region Cotr'

    public IbisDS010f()
    {
    }

    public IbisDS010f(bool createDefault) :
      base(createDefault)
    {
    }

    #endregion

    #region Methods

    protected override void AddCategories()
    {
      Categories.Add(Resources.IBIS_DATASET_CATEGORY_PASSENGER_DISPLAY);
    }

    protected override void AddLabels()
    {
      Labels.Add(Resources.IBIS_DATASET_HINT_DS010F_INDEX_PROGRESS);
      Labels.Add(Resources.IBIS_DATASET_CONTENT_INTERCHANGES + "...");
    }

    protected override void AddFields()
    {
      Fields.Add(new IbisHexField(string.Empty,
                                  2,
                                  0,
                                  '0',
                                  IbisFieldAlignment.ALIGN_RIGHT));
      Fields.Add(new IbisStringField(string.Empty,
                                     0,
                                     0,
                                     '\0',
                                     IbisFieldAlignment.ALIGN_LEFT));
    }

    protected override void AddFieldData(ref List<char> data)
    {
      // The length counts the unformatted text, so "ABC" yields 3, which is then rendered by
      // NumberToIbisHexConverter.
      string telegram = Fields[1].ToString();
      string length = new NumberToIbisHexConverter().Convert(telegram.Length, null, null, new CultureInfo("de-DE")).ToString();
      // Order matters: index first, then the length, then the text it describes.
      telegram = Fields[0] + length + telegram;
      
      // Format runs over index, length and text together, after the length was taken.
      data.InsertRange(0, Format(telegram));
    }

    #endregion
  }
}
