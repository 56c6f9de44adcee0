/*
 * Sends the same two-field telegram as IbisDS036a, but under prefix "hP" like IbisDS036 instead of
 * "hE".
 */
using System;
using System.Xml.Serialization;
using GALSANIX.Properties;

namespace GALSANIX.Classes.IbisDataSets
{
  [Serializable]
  public class IbisDS036neu : IbisDS036a
  {
    #region Properties

    [XmlIgnore]
    protected override string Prefix => "hP";

    #endregion

    #region Ctor'

    public IbisDS036neu()
    {
    }

    public IbisDS036neu(bool createDefault) :
      base(createDefault)
    {
    }

    #endregion
  }
}
