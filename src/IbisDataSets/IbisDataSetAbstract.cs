/*
 * Base of every IBIS data set: holds categories, labels, fields, parameters and per-field lists of
 * predefined values, and turns the fields into a telegram. Every constructor subscribes to the
 * field and parameter collections and fills categories and labels through virtual hooks. Only the
 * createDefault constructor adds fields and parameters, then creates and loads one text file per
 * field under the application-data folder. ToString runs AddFieldData, AddBlockCount and
 * AddPrefix, each inserting at the front, so the result reads prefix, block count, field data.
 * GetBytes adds a carriage return and a parity byte. Field edits recompute FieldsCount, and Clone
 * copies through an XML round trip.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisFields;
using GALSANIX.Classes.Logger;
using GALSANIX.Converter;
using GALSANIX.MVVM;
using GALSANIX.Properties;
using ObservableConcurrentDictionary = System.Collections.Concurrent.ObservableConcurrentDictionary<int, System.String[]>;

namespace GALSANIX.Classes.IbisDataSets
{
  // Clone checks Type.IsSerializable, and this attribute is not inherited, so each derived type
  // needs its own [Serializable]. The XmlInclude entries let an XmlSerializer built for this base
  // type read and write the listed derived types.
  [Serializable]
  [XmlInclude(typeof(IbisDS001))]
  [XmlInclude(typeof(IbisDS001a))]
  [XmlInclude(typeof(IbisDS001aneu))]
  [XmlInclude(typeof(IbisDS001b))]
  [XmlInclude(typeof(IbisDS001c))]
  [XmlInclude(typeof(IbisDS001d))]
  [XmlInclude(typeof(IbisDS001e))]
  [XmlInclude(typeof(IbisDS001f))]
  [XmlInclude(typeof(IbisDS001neu))]
  [XmlInclude(typeof(IbisDS002))]
  [XmlInclude(typeof(IbisDS002a))]
  [XmlInclude(typeof(IbisDS003))]
  [XmlInclude(typeof(IbisDS003a))]
  [XmlInclude(typeof(IbisDS003aLW))]
  [XmlInclude(typeof(IbisDS003aMAS))]
  [XmlInclude(typeof(IbisDS003b))]
  [XmlInclude(typeof(IbisDS003c))]
  [XmlInclude(typeof(IbisDS003cneu))]
  [XmlInclude(typeof(IbisDS003d))]
  [XmlInclude(typeof(IbisDS003e))]
  [XmlInclude(typeof(IbisDS003f))]
  [XmlInclude(typeof(IbisDS003g))]
  [XmlInclude(typeof(IbisDS003h))]
  [XmlInclude(typeof(IbisDS004))]
  [XmlInclude(typeof(IbisDS004a))]
  [XmlInclude(typeof(IbisDS004b))]
  [XmlInclude(typeof(IbisDS004c))]
  [XmlInclude(typeof(IbisDS005))]
  [XmlInclude(typeof(IbisDS006))]
  [XmlInclude(typeof(IbisDS007))]
  [XmlInclude(typeof(IbisDS008))]
  [XmlInclude(typeof(IbisDS009))]
  [XmlInclude(typeof(IbisDS009a))]
  [XmlInclude(typeof(IbisDS009b))]
  [XmlInclude(typeof(IbisDS009neu))]
  [XmlInclude(typeof(IbisDS010))]
  [XmlInclude(typeof(IbisDS010a))]
  [XmlInclude(typeof(IbisDS010b))]
  [XmlInclude(typeof(IbisDS010c))]
  [XmlInclude(typeof(IbisDS010d))]
  [XmlInclude(typeof(IbisDS010e))]
  [XmlInclude(typeof(IbisDS010f))]
  [XmlInclude(typeof(IbisDS010g))]
  [XmlInclude(typeof(IbisDS010h))]
  [XmlInclude(typeof(IbisDS010i))]
  [XmlInclude(typeof(IbisDS010j))]
  [XmlInclude(typeof(IbisDS011))]
  [XmlInclude(typeof(IbisDS011a))]
  [XmlInclude(typeof(IbisDS011b))]
  [XmlInclude(typeof(IbisDS011c))]
  [XmlInclude(typeof(IbisDS012a))]
  [XmlInclude(typeof(IbisDS013a))]
  [XmlInclude(typeof(IbisDS013b))]
  [XmlInclude(typeof(IbisDS020))]
  [XmlInclude(typeof(IbisDS0201))]
  [XmlInclude(typeof(IbisDS021))]
  [XmlInclude(typeof(IbisDS021a))]
  [XmlInclude(typeof(IbisDS021neu))]
  [XmlInclude(typeof(IbisDS030))]
  [XmlInclude(typeof(IbisDS0301))]
  [XmlInclude(typeof(IbisDS031))]
  [XmlInclude(typeof(IbisDS032))]
  [XmlInclude(typeof(IbisDS033))]
  [XmlInclude(typeof(IbisDS036))]
  [XmlInclude(typeof(IbisDS036a))]
  [XmlInclude(typeof(IbisDS036neu))]
  [XmlInclude(typeof(IbisDS037))]
  [XmlInclude(typeof(IbisDS120))]
  [XmlInclude(typeof(IbisDS1201))]
  [XmlInclude(typeof(IbisDS130))]
  [XmlInclude(typeof(IbisDS1301))]
  [XmlInclude(typeof(IbisDS134))]
  [XmlInclude(typeof(IbisDS135))]
  [XmlInclude(typeof(IbisDS190))]
  [XmlInclude(typeof(IbisDS191))]
  [XmlInclude(typeof(IbisDS201))]
  [XmlInclude(typeof(IbisDS201a))]
  [XmlInclude(typeof(IbisDS202))]
  [XmlInclude(typeof(IbisDS203))]
  [XmlInclude(typeof(IbisDS203b))]
  [XmlInclude(typeof(IbisDS203c))]
  [XmlInclude(typeof(IbisDS203d))]
  [XmlInclude(typeof(IbisDS204))]
  [XmlInclude(typeof(IbisDS204a))]
  [XmlInclude(typeof(IbisDS205))]
  [XmlInclude(typeof(IbisDS206))]
  [XmlInclude(typeof(IbisDS209))]
  [XmlInclude(typeof(IbisDS210a))]
  [XmlInclude(typeof(IbisDS212d))]
  [XmlInclude(typeof(IbisDS213a))]
  [XmlInclude(typeof(IbisDS214a))]
  [XmlInclude(typeof(IbisDSUserDefined))]
  [XmlInclude(typeof(IbisGSP))]

  public abstract class IbisDataSetAbstract : BindableBase, ICloneable
  {
    #region Fields

    // Categories and labels are XmlIgnore and rebuilt by the constructor hooks, while Fields and
    // Parameter travel through XML.
    private ObservableCollection<string> _categories = new ObservableCollection<string>();
    private ObservableCollection<string> _labels = new ObservableCollection<string>();
    private ObservableCollection<IbisFieldAbstract> _fields = new ObservableCollection<IbisFieldAbstract>();
    private ObservableCollection<IbisFieldAbstract> _parameter = new ObservableCollection<IbisFieldAbstract>();
    // Not written to XML, so a clone starts with an empty dictionary; only the createDefault
    // constructor loads it.
    [NonSerialized] private ObservableConcurrentDictionary _predefined = new ObservableConcurrentDictionary();

    #endregion

    #region Properties

    [XmlIgnore] 
    public abstract string Content { get; }

    [XmlIgnore] 
    protected abstract string Prefix { get; }

    public bool IsActive
    {
      get { return _isActive; }
      set
      {
        // The equality guard keeps a repeated true from inserting the selected category twice.
        if (_isActive.Equals(value)) return;
        _isActive = value;
        UpdateActiveCategory();
        OnPropertyChanged(nameof(IsActive));
      }
    }

    // Holds the index of the last non-empty field, not a count: with fields 1 and 2 filled it is
    // 2, and with none or only field 0 filled it is 0.
    public int FieldsCount
    {
      get { return _fieldsCount; }
      set
      {
        if (_fieldsCount.Equals(value)) return;
        _fieldsCount = value;
        OnPropertyChanged(nameof(FieldsCount));
      }
    }

    [XmlIgnore]
    public ObservableCollection<string> Categories
    {
      get { return _categories; }
      set
      {
        // Collections compare by reference here, so assigning a different collection with the same
        // items still replaces it and raises the change.
        if (_categories.Equals(value)) return;
        _categories = value;
        OnPropertyChanged(nameof(Categories));
      }
    }

    [XmlIgnore]
    public ObservableCollection<string> Labels
    {
      get { return _labels; }
      set
      {
        if (_labels.Equals(value)) return;
        _labels = value;
        OnPropertyChanged(nameof(Labels));
      }
    }

    public ObservableCollection<IbisFieldAbstract> Fields
    {
      get { return _fields; }
      set
      {
        if (_fields.Equals(value)) return;
        _fields = value;
        // The new collection and the fields it already holds are hooked up, so edits in it trigger
        // a recount.
        SubscribeFields(value);
        OnPropertyChanged(nameof(Fields));
      }
    }

    public ObservableCollection<IbisFieldAbstract> Parameter
    {
      get { return _parameter; }
      set
      {
        if (_parameter.Equals(value)) return;
        _parameter = value;
        SubscribeFields(value);
        OnPropertyChanged(nameof(Parameter));
      }
    }

    // Keyed by field index; each value holds the lines read from that field's text file.
    [XmlIgnore]
    public ObservableConcurrentDictionary PredefinedValues
    {
      get { return _predefined; }
      set
      {
        if (_predefined.Equals(value)) return;
        _predefined = value;
        OnPropertyChanged(nameof(PredefinedValues));
      }
    }

    [XmlIgnore]
    public string Name => GetType().Name.Replace("Ibis", "");

    [XmlIgnore]
    public virtual bool IsResponse => false;

    #endregion

    #region Constructors

    protected IbisDataSetAbstract()
    {
      // Subscribing comes before the hooks, so fields a hook adds are caught by the collection
      // handler. The hooks are virtual calls that run before any derived constructor body.
      SubscribeFields(Fields);
      SubscribeFields(Parameter);

      AddCategories();
      AddLabels();
    }

    protected IbisDataSetAbstract(bool createDefault) :
      this()
    {
      // Built without defaults, as XML deserialization does through the parameterless
      // constructors, the data set has no fields, parameters or predefined values.
      if (!createDefault) return;
      AddFields();
      AddParameters();
      // Files are created before loading so every field index has a file, and both steps follow
      // AddFields since they loop over Fields.Count.
      CreatePredefinedFile();
      LoadPredefinedFiles();
    }

    #endregion

    #region Methods

    protected virtual void AddCategories()
    {
      // Derived overrides that skip the base call drop this default category.
      Categories.Add(Resources.IBIS_DATASET_CATEGORY_VARIOUS);
    }

    protected virtual void AddLabels()
    {
      // Replaces the whole collection rather than adding to it; a Content of "X" gives the single
      // label "X...".
      Labels = new ObservableCollection<string> { Content + "..." };
    }

    protected virtual void AddFields()
    {
    }

    protected virtual void AddParameters()
    {
    }

    public override string ToString()
    {
      // Each step inserts at index 0, so the final order is prefix, block count, then field data.
      List<char> data = new List<char>();
      AddFieldData(ref data);
      AddBlockCount(ref data);
      AddPrefix(ref data);
      return new string(data.ToArray());
    }

    public byte[] GetBytes()
    {
      // The trailing '\r' is part of the parity sum; ASCII encoding turns any non-ASCII character
      // into '?'.
      string telegram = ToString() + '\r';
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(telegram);
      AddParityByte(ref bytes);
      return bytes;
    }

    private void UpdateActiveCategory()
    {
      if (IsActive)
      {
        // Inserted at index 0 so the selected category comes first; Remove deletes one occurrence
        // and does nothing when absent.
        Categories.Insert(0, Resources.IBIS_DATASET_CATEGORY_SELECTED);
        return;
      }

      Categories.Remove(Resources.IBIS_DATASET_CATEGORY_SELECTED);
    }

    public void Refresh()
    {
      // Only Fields are refreshed; Parameter entries are left as they are.
      foreach (IbisFieldAbstract field in Fields)
      {
        field.Refresh();
      }
    }

    protected virtual void AddPrefix(ref List<char> data)
    {
      data.InsertRange(0, Prefix);
    }

    protected virtual void AddBlockCount(ref List<char> data)
    {
      // Each field with a block length and output counts ceil(output length / block length): 33
      // characters in blocks of 16 count 3. Decimal division keeps the fraction for Ceiling.
      int blockCount = 0;
      foreach (IbisFieldAbstract field in Fields)
      {
        if (field.BlockLength > 0 &&
            !string.IsNullOrEmpty(field.Output))
        {
          blockCount += (int)Math.Max(1, Math.Ceiling((decimal)field.Output.Length / field.BlockLength));
        }
      }

      // Nothing is inserted when no field counts, so such telegrams have no block count.
      if (blockCount > 0)
      {
        data.InsertRange(0, new NumberToIbisHexConverter().Convert(blockCount, null, null, new CultureInfo("de-DE")).ToString());
      }
    }

    protected virtual void AddFieldData(ref List<char> data)
    {
      string telegram = "";
      for (int count = 0; count < Fields.Count; count++)
      {
        // The base layout separates fields with "\n"; several derived types override this to join
        // without it.
        if (count > 0)
          telegram += "\n";

        telegram += Fields[count];
      }

      if (Fields.Count > 0)
        telegram = FillToBlockLength(telegram, Fields[0]);

      data.InsertRange(0, Format(telegram));
    }

    private static void AddParityByte(ref byte[] bytes)
    {
      // XOR of every byte, '\r' included, starting from 127. The single byte 0x41 gives 0x7F ^
      // 0x41 = 0x3E, which is appended at the end.
      byte parityByte = bytes.Aggregate((byte)127, (current, b) => (byte)(current ^ b));
      Array.Resize(ref bytes, bytes.Length + 1);
      bytes[bytes.GetUpperBound(0)] = parityByte;
    }

    protected static string FillToBlockLength(string data, IbisFieldAbstract field)
    {
      // A zero block length returns the text unchanged, which also avoids dividing by zero.
      if (field.BlockLength == 0) return data;

      // Rounds up to whole blocks with at least one block: 20 characters in blocks of 16 pad to
      // 32, and empty text pads to 16.
      int length = (int)Math.Max(1, Math.Ceiling((decimal)data.Length / field.BlockLength)) * field.BlockLength;
      return data.PadRight(length, field.Filler);
    }

    protected virtual string Format(string data)
    {
      // Converted under the de-DE culture; yields null if the converter returns null.
      return new StringToIbisStringConverter().Convert(data, null, null, new CultureInfo("de-DE"))?.ToString();
    }

    protected virtual string FormatBack(string data)
    {
      // The reverse direction of Format through the same converter's ConvertBack.
      return new StringToIbisStringConverter().ConvertBack(data, null, null, new CultureInfo("de-DE"))?.ToString();
    }

    public void LoadPredefinedFiles()
    {
      // One entry per field index; a missing or unreadable file gives an empty array.
      for (int count = 0; count < Fields.Count; count++)
      {
        PredefinedValues.Add(count, GetPredefinedFile(count));
      }
    }

    private void CreatePredefinedFile()
    {
      // A folder per data set type named by Name, holding Field_<index>.txt per field; failures
      // are logged so construction still completes.
      string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\WinIBIS\Protocols\" + Name;
      try
      {
        if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        for (int count = 0; count < Fields.Count; count++)
        {
          string filename = path + @"\Field_" + count + ".txt";
          // Creating and disposing the writer just leaves an empty file without holding it open.
          if (!File.Exists(filename)) File.CreateText(filename).Dispose();
        }
      }

      catch (Exception e) { Logger.Logger.Error(Resources.ERROR_IBIS_CREATEPREDEFINEDFILE, e.Message); }
    }

    private string[] GetPredefinedFile(int index)
    {
      // Must build the same path as CreatePredefinedFile and AddToPredefinedFile, or the lists
      // would be read from elsewhere.
      string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\WinIBIS\Protocols\" + Name + @"\Field_" + index + ".txt";
      if (File.Exists(filename))
      {
        try
        {
          return File.ReadAllLines(filename);
        }

        catch (Exception e) { Logger.Logger.Error(Resources.ERROR_IBIS_GETPREDEFINEDFILE, e.Message); }
      }

      return new string[0];
    }

    public void AddToPredefinedFile()
    {
      string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\WinIBIS\Protocols\" + Name;
      // Ensures folder and files exist, including for fields added after construction.
      CreatePredefinedFile();

      for (int count = 0; count < Fields.Count; count++)
      {
        // Empty values are never stored.
        if (string.IsNullOrEmpty(Fields[count].Value))
          continue;

        string filename = path + @"\Field_" + count + ".txt";
        string[] lines = GetPredefinedFile(count);
        // Exact, case-sensitive match, so a value already listed is skipped and the file is not
        // rewritten.
        if (Array.Exists(lines, element => element == Fields[count].Value))
          continue;

        Array.Resize(ref lines, lines.Length + 1);
        lines[lines.Length - 1] = Fields[count].Value;
        // The list stays sorted: ["B","D"] plus "C" becomes ["B","C","D"].
        Array.Sort(lines);

        try
        {
          // The dictionary is updated before the file write, inside the same try.
          PredefinedValues[count] = lines;
          File.WriteAllLines(filename, lines);
        }

        catch (Exception e) { Logger.Logger.Error(Resources.ERROR_IBIS_ADDTOPREDEFINEDFILE, e.Message); }
      }
    }

    protected virtual void CheckIbisFieldChange()
    {
      // Virtual so derived types can react to field edits beyond the recount.
      CheckFieldUsage();
    }

    private void CheckFieldUsage()
    {
      // Scans from the last field backwards and stops at the first non-empty one. With four fields
      // where only field 2 is filled, the result is 2. Resetting to 0 first can raise
      // PropertyChanged twice per recount.
      FieldsCount = 0;
      for (int count = Fields.Count - 1; count >= 0 && FieldsCount == 0; count--)
      {
        if (!Fields[count].IsEmpty())
          FieldsCount = count;
      }
    }

    protected virtual void OnFieldPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Raised by any property change of any field or parameter, since both collections subscribe
      // here.
      CheckIbisFieldChange();
    }

    // Used by the constructor and for a collection put in from outside, e.g. a template's clone,
    // which then reports to this data set too, with the fields it already holds.
    private void SubscribeFields(ObservableCollection<IbisFieldAbstract> fields)
    {
      fields.CollectionChanged += OnFieldsCollectionChanged;
      foreach (INotifyPropertyChanged field in fields)
      {
        field.PropertyChanged += OnFieldPropertyChanged;
      }
    }

    private void OnFieldsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Only Add actions attach handlers; a null argument or any other action returns early.
      if (e?.Action != NotifyCollectionChangedAction.Add || e.NewItems.Count == 0)
        return;

      foreach (INotifyPropertyChanged item in e.NewItems)
      {
        item.PropertyChanged += OnFieldPropertyChanged;
      }
    }

    public object Clone()
    {
      // XmlSerializer itself does not need the attribute, but this check makes it a precondition
      // of cloning.
      if (!GetType().IsSerializable)
        throw new NotImplementedException("The object must be serializable.");

      XmlSerializer serializer = new XmlSerializer(GetType());
      System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings
      {
        IgnoreWhitespace = false
      };

      using (MemoryStream ms = new MemoryStream())
      {
        try
        {
          // Deserialization goes through the parameterless constructor, so the clone rebuilds
          // categories and labels. It gets fields from XML and has empty predefined values.
          serializer.Serialize(ms, this);
          ms.Position = 0;
          // Keeping whitespace nodes preserves whitespace-only values such as blank-filled
          // strings.
          return serializer.Deserialize(System.Xml.XmlReader.Create(ms, settings));
        }

        catch (Exception e)
        {
          // Failures are logged as fatal and yield null, so callers must handle a null clone.
          Logger.Logger.Fatal(Resources.ERROR_IBIS_CLONE, e.Message);
          return null;
        }
      }
    }

    #endregion

    #region FieldCounting

    // Both are written to XML through their public properties; setting IsActive on deserialization
    // also re-adds the selected category.
    private bool _isActive;

    private int _fieldsCount;
    #endregion

  }
}
