/*
 * The tests fill a dictionary with one instance of every data set type that XmlInclude lists on
 * IbisDataSetAbstract. They save it to a temp file and load it back through XmlSerializer. Each
 * copy's type, field and parameter values, active flag, categories and ToString text are compared.
 * A second test shows that predefined values are not part of the XML and come back only from the
 * files that AddToPredefinedFile wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using GALSANIX.Classes;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.IbisFields;
using Xunit;

namespace IBIS.Tests
{
    using IbisDictionary = SerializableObservableConcurrentDictionary<string, IbisDataSetAbstract>;

    /// <summary>
    /// The data sets saved and loaded as Main.SerializeIbisDictionary and
    /// Main.InitializeIbisDictionary do it.
    /// </summary>
    public class DictionaryTests
    {
        private static IbisDictionary SaveAndLoad(IbisDictionary dictionary)
        {
            var serializer = new XmlSerializer(typeof(IbisDictionary));
            // GetTempFileName creates the file. The finally block deletes it whether serializing
            // or loading succeeds or throws.
            string file = Path.GetTempFileName();
            try
            {
                // The writer is disposed before the file is opened for reading, so everything
                // written has reached the file.
                using (XmlWriter writer = XmlWriter.Create(file))
                {
                    serializer.Serialize(writer, dictionary);
                }
                using (FileStream stream = new FileStream(file, FileMode.Open))
                {
                    return (IbisDictionary)serializer.Deserialize(XmlReader.Create(stream));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A value each field accepts, different per index so that swapped fields show.
        private static string ValueFor(IbisFieldAbstract field, int index)
        {
            if (field is IbisStringLtdField limited)
            {
                // Cycles through the allowed characters: with three allowed, index 4 gives
                // Allowed[1].
                return limited.Allowed[index % limited.Allowed.Length].ToString();
            }
            if (field is IbisNumericField || field is IbisHexField)
            {
                // Gives "1", "2", … in turn. These digits are valid for hex fields as well.
                return (index + 1).ToString();
            }
            return "T" + index;
        }

        [Fact]
        public void EveryDataSetKeepsValuesParametersAndActiveState()
        {
            // inherit is false, so only attributes on IbisDataSetAbstract itself count. A type
            // added to its XmlInclude list is covered without changing this test.
            List<Type> types = typeof(IbisDataSetAbstract).GetCustomAttributes(typeof(XmlIncludeAttribute), false)
                .Cast<XmlIncludeAttribute>().Select(attribute => attribute.Type).ToList();
            var dictionary = new IbisDictionary();
            for (int i = 0; i < types.Count; i++)
            {
                // Every listed type needs a constructor that takes one bool.
                var ds = (IbisDataSetAbstract)Activator.CreateInstance(types[i], new object[] { true });
                for (int f = 0; f < ds.Fields.Count; f++)
                {
                    ds.Fields[f].Value = ValueFor(ds.Fields[f], f);
                }
                for (int p = 0; p < ds.Parameter.Count; p++)
                {
                    ds.Parameter[p].Value = ValueFor(ds.Parameter[p], p);
                }
                // Alternates true and false so that both states must survive the round trip.
                ds.IsActive = i % 2 == 0;
                dictionary.Add(ds.Name, ds);
            }

            IbisDictionary loaded = SaveAndLoad(dictionary);

            Assert.Equal(types.Count, loaded.Count);
            foreach (KeyValuePair<string, IbisDataSetAbstract> pair in dictionary)
            {
                IbisDataSetAbstract ds = pair.Value;
                IbisDataSetAbstract copy = loaded[pair.Key];
                Assert.IsType(ds.GetType(), copy);
                // Sequence equality is ordered, so two fields that changed places fail the test.
                Assert.Equal(ds.Fields.Select(field => field.Value), copy.Fields.Select(field => field.Value));
                Assert.Equal(ds.Parameter.Select(field => field.Value), copy.Parameter.Select(field => field.Value));
                Assert.Equal(ds.IsActive, copy.IsActive);
                Assert.Equal(ds.Categories, copy.Categories);
                Assert.Equal(ds.ToString(), copy.ToString());
            }
        }

        // A loaded set has no predefined values until LoadPredefinedFiles, which reads the sorted
        // file written by AddToPredefinedFile (a value already there is not added twice).
        [Fact]
        public void PredefinedValuesComeBackAfterLoad()
        {
            // Markt is stored twice on purpose: the expected list holds it once, sorted after
            // Hauptbahnhof.
            var ds = new IbisDS003aLW(true);
            foreach (string value in new[] { "Markt", "Hauptbahnhof", "Markt" })
            {
                ds.Fields[0].Value = value;
                ds.AddToPredefinedFile();
            }
            var dictionary = new IbisDictionary();
            dictionary.Add(ds.Name, ds);

            IbisDataSetAbstract copy = SaveAndLoad(dictionary)[ds.Name];
            // The list is empty right after loading, which shows that predefined values are not
            // read from the XML.
            Assert.Equal(0, copy.PredefinedValues.Count);
            copy.LoadPredefinedFiles();

            Assert.Equal(new[] { "Hauptbahnhof", "Markt" }, copy.PredefinedValues[0]);
            // Only field 0 was ever set, so the list at index 5 stays empty.
            Assert.Empty(copy.PredefinedValues[5]);
        }
    }
}
