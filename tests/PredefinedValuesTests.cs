/*
 * Values are written through AddToPredefinedFile, then both the per-field text files under Folder
 * and the data set's PredefinedValues lists are checked. The second test writes a file first and
 * lets a new data set read it. xUnit makes a new instance for each test, so the constructor and
 * Dispose give every test an empty folder.
 */
using System;
using System.IO;
using GALSANIX.Classes.IbisDataSets;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// Remembered field values of IbisDS003h (two text fields), kept one file per field in
    /// %AppData%\WinIBIS\Protocols\DS003h. The folder is removed before and after each test.
    /// </summary>
    public class PredefinedValuesTests : IDisposable
    {
        private static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\WinIBIS\Protocols\DS003h";

        public PredefinedValuesTests()
        {
            Clean();
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            if (Directory.Exists(Folder))
            {
                // Recursive delete, so the field files go with the folder.
                Directory.Delete(Folder, true);
            }
        }

        private static string FieldFile(int index)
        {
            // FieldFile(1) gives Folder\Field_1.txt.
            return Folder + @"\Field_" + index + ".txt";
        }

        private static void Add(IbisDataSetAbstract dataSet, string first, string second)
        {
            dataSet.Fields[0].Value = first;
            dataSet.Fields[1].Value = second;
            dataSet.AddToPredefinedFile();
        }

        [Fact]
        public void AddToPredefinedFile_KeepsSortedFilePerFieldWithoutDuplicatesOrEmptyValues()
        {
            var dataSet = new IbisDS003h(true);

            // The empty second value is not written. Zoo, added twice, appears once, and Alpha is
            // sorted before it.
            Add(dataSet, "Zoo", "");
            Add(dataSet, "Alpha", "Mitte");
            Add(dataSet, "Zoo", "");

            Assert.Equal(new[] { "Alpha", "Zoo" }, File.ReadAllLines(FieldFile(0)));
            Assert.Equal(new[] { "Mitte" }, File.ReadAllLines(FieldFile(1)));
            Assert.Equal(new[] { "Alpha", "Zoo" }, dataSet.PredefinedValues[0]);
            Assert.Equal(new[] { "Mitte" }, dataSet.PredefinedValues[1]);
        }

        [Fact]
        public void NewDataSet_ReadsPredefinedFilesBack()
        {
            // Only field 0 has a file; the data set creates the missing one empty.
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FieldFile(0), new[] { "Alpha", "Zoo" });

            // The constructor reads the existing files, so no call is needed before the checks.
            var dataSet = new IbisDS003h(true);

            Assert.Equal(new[] { "Alpha", "Zoo" }, dataSet.PredefinedValues[0]);
            Assert.Empty(dataSet.PredefinedValues[1]);
        }
    }
}
