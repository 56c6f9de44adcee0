/*
 * Defines the next-stop caption passenger-display data set with prefix "xN". It adds no fields, so
 * the telegram carries no block count and no field values.
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS010g : IbisDataSetAbstract
  {
    #region Properties

    [XmlIgnore]
    public override string Content => Resources.IBIS_DATASET_CONTENT_NEXT_STOP_CAPTION;


    [XmlIgnore]
    protected override string Prefix => "xN";

    #endregion

    #region Ctor'

    public IbisDS010g()
    {
    }

    public IbisDS010g(bool createDefault) :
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
      // A single no-input hint replaces the base label built from Content, as there are no fields
      // to fill.
      Labels.Add(Resources.IBIS_DATESET_HINT_NO_INPUT);
    }

    #endregion
  }
}
