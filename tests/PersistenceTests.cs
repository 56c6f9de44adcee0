/*
 * RoundTrip writes a value with XmlSerializer into memory and reads it back, the way the flow and
 * template collections are saved. Template builds a template with one active IbisDS003a whose
 * first field holds the given text, so every step's data can be told apart after loading. The
 * clone test changes copies and checks that the source objects keep their values.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using GALSANIX.Classes.IbisDataSets;
using GALSANIX.Classes.IbisFlows;
using GALSANIX.Classes.IbisFlowTriggers;
using GALSANIX.Classes.IbisTemplates;
using GALSANIX.Properties;
using Xunit;

namespace IBIS.Tests
{
    /// <summary>
    /// The flows and templates files as Main writes and reads them, and the clones behind copy and
    /// paste of steps and "send form".
    /// </summary>
    public class PersistenceTests
    {
        private static T RoundTrip<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The writer is disposed before the stream is rewound, so all output has been flushed.
            // Without Position = 0, Deserialize would start reading at the end.
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                serializer.Serialize(writer, value);
            }
            stream.Position = 0;
            return (T)serializer.Deserialize(XmlReader.Create(stream));
        }

        private static IbisTemplate Template(string name, string line)
        {
            // IsActive is set because the templates test checks that it survives loading.
            IbisDS003a destination = new IbisDS003a(true) { IsActive = true };
            destination.Fields[0].Value = line;
            IbisTemplate template = new IbisTemplate(name) { IsStartupData = true };
            template.IbisDatasets.Add(destination);
            return template;
        }

        [Fact]
        public void FlowsFileKeepsEveryStepType()
        {
            IbisFlow flow = new IbisFlow("Linie 7", new IbisFlowTimeSpanTrigger(Template("Start", "Hbf"), 5) { Name = "warten" })
            {
                IsRepeating = true,
                IsAutoActive = true,
                IsStartupData = true
            };
            flow.IbisFlowTriggers.Add(new IbisFlowManualTrigger(Template("Halt", "Markt")));
            flow.IbisFlowTriggers.Add(new IbisFlowLocationTrigger(Template("Ziel", "Ring"), 48.5, 9.25, 150));

            // Wrapped in an ObservableCollection, the type of the whole file. Single also asserts
            // that exactly one flow came back.
            IbisFlow loaded = RoundTrip(new ObservableCollection<IbisFlow> { flow }).Single();

            Assert.Equal("Linie 7", loaded.Name);
            Assert.True(loaded.IsRepeating && loaded.IsAutoActive && loaded.IsStartupData);
            // Each step keeps its derived class, which Type reports as TimeSpan, Manual or
            // Location.
            Assert.Equal(new[] { "TimeSpan", "Manual", "Location" }, loaded.IbisFlowTriggers.Select(step => step.Type));
            Assert.Equal("warten", loaded.IbisFlowTriggers[0].Name);
            Assert.Equal(5, ((IbisFlowTimeSpanTrigger)loaded.IbisFlowTriggers[0]).Seconds);
            IbisFlowLocationTrigger location = (IbisFlowLocationTrigger)loaded.IbisFlowTriggers[2];
            // Exact double comparison works here because 48.5, 9.25 and 150 are exactly
            // representable in binary.
            Assert.Equal(new[] { 48.5, 9.25, 150 }, new[] { location.Latitude, location.Longitude, location.Radius });
            Assert.Equal(new[] { "Hbf", "Markt", "Ring" }, loaded.IbisFlowTriggers.Select(step => step.Template.IbisDatasets.Single().Fields[0].Value));
        }

        [Fact]
        public void TemplatesFileKeepsItsDataSets()
        {
            IbisTemplate loaded = RoundTrip(new ObservableCollection<IbisTemplate> { Template("Datum", "Hbf") }).Single();

            Assert.Equal("Datum", loaded.Name);
            Assert.True(loaded.IsStartupData);
            IbisDataSetAbstract destination = loaded.IbisDatasets.Single();
            Assert.IsType<IbisDS003a>(destination);
            Assert.True(destination.IsActive);
            // Null characters are turned into spaces so the padded telegram can be compared as
            // visible text.
            Assert.Equal("zA1Hbf             ", destination.ToString().Replace('\0', ' '));
        }

        [Fact]
        public void ClonesAreDeepCopies()
        {
            IbisFlowTimeSpanTrigger step = new IbisFlowTimeSpanTrigger(Template("Start", "Hbf"), 5) { Name = "warten" };
            IbisFlowTimeSpanTrigger stepCopy = (IbisFlowTimeSpanTrigger)step.Clone();
            // Changing the copy's field must leave the source step at "Hbf", which is checked
            // below.
            stepCopy.Template.IbisDatasets[0].Fields[0].Value = "Markt";

            Assert.Equal("warten", stepCopy.Name);
            Assert.Equal(5, stepCopy.Seconds);
            Assert.Equal("Hbf", step.Template.IbisDatasets[0].Fields[0].Value);

            IbisDataSetAbstract form = step.Template.IbisDatasets[0];
            // A changed parameter shows whether the clone copies parameters too, since ToString
            // must match.
            form.Parameter[1].Value = "Ende";
            IbisDataSetAbstract formCopy = (IbisDataSetAbstract)form.Clone();

            Assert.Equal(form.ToString(), formCopy.ToString());
            // The clone must carry the selected category exactly once, neither dropped nor
            // duplicated.
            Assert.Equal(1, formCopy.Categories.Count(category => category == Resources.IBIS_DATASET_CATEGORY_SELECTED));
        }
    }
}
