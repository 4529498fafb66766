/*
 * Checks the data the lab client receives on its way to the main window. Each wire test sends a
 * value through RoundTrip, which writes it with a DataContractSerializer and reads it back. The
 * test then checks that maps, selections, counts and computed values survive. The last test reads
 * the shipped unit table and the text resources from the test's base directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>What the lab client needs on its way to the main window: the texts' resource set
    /// beside it, the server's unit table, and the dictionary maps it receives at login.</summary>
    public class ClientStartTests
    {
        /// <summary>
        /// Serializes value to XML in memory and reads it back, just as a message would cross the
        /// wire; the returned object is a new instance built from the XML.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Rewinds the stream after writing; ReadObject would otherwise start at the end
                // and find no data.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ScanningParamMaps_KeepTheirMapsThroughTheWire()
        {
            var cells = RoundTrip(new Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap>
            {
                { InstrumentType.None, new ThirdPartyScanningCellCategoryParamMap(
                    new Dictionary<string, string> { { "NEU", "NEU#" } }, new Dictionary<string, string> { { "NEU", "MC_NEU" } }) },
            });
            // Both maps of the category entry must come back under the same key.
            Assert.Equal("NEU#", cells[InstrumentType.None].CellCategoryParamIdsMap["NEU"]);
            Assert.Equal("MC_NEU", cells[InstrumentType.None].CellCategoryToMicroCheckParamMap["NEU"]);

            var morphology = RoundTrip(new ThirdPartyScanningMophologyParamMap(
                new Dictionary<string, string> { { "Macro", "RBC_MACRO" } }, new Dictionary<string, string>()));
            Assert.Equal("RBC_MACRO", morphology.RbcMophoParamIdsMap["Macro"]);
            // An empty dictionary must come back as an empty map; Assert.Empty throws on null.
            Assert.Empty(morphology.PltMophoParamIdsMap);
        }

        [Fact]
        public void CVScanner_SegmentedNeutrophilsGoToTheirOwnMicroCheckParam()
        {
            // The map is keyed by instrument type; the CV scanner's entry maps cell categories to
            // micro check parameter names.
            var cv = ThirdPartyScanningCellCategoryTypes.GetCellCategoryParamMap()[InstrumentType.CVSlideScanner].CellCategoryToMicroCheckParamMap;
            Assert.Equal(MicroCheckParaNameWords.NeuSN, cv[ThirdPartyScanningCellCategoryTypes.SegmentedNeutrophils]);
            Assert.Equal(MicroCheckParaNameWords.NeuBN, cv[ThirdPartyScanningCellCategoryTypes.BandNeutrophils]);
        }

        [Fact]
        public void ConsistencyTests_KeepTheirSelectionThroughTheWire()
        {
            var tests = RoundTrip(new List<ConsistencyTestSummary>
            {
                new ConsistencyTestSummary { TestIdentifier = "T1", SelectedState = TestSeclectState.ManualSelected },
                new ConsistencyTestSummary { TestIdentifier = "T2", SelectedState = TestSeclectState.NoSelect },
            });
            // The order of the list and each selection state must both survive.
            Assert.Equal(new[] { TestSeclectState.ManualSelected, TestSeclectState.NoSelect }, tests.ConvertAll(t => t.SelectedState).ToArray());
        }

        [Fact]
        public void TatStatistic_ReachesTheClientWithItsAverageTime()
        {
            var tat = RoundTrip(new List<TATStatisticInfo> { new TATStatisticInfo { RegionType = RegionType.Analyze, Count = 3, UseTime = 90, Percent = 50 } });
            Assert.Equal(3, tat[0].Count);
            // Only Count, UseTime and Percent are sent, yet AvgTime is expected to be 30, which is
            // UseTime 90 over Count 3.
            Assert.Equal(30, tat[0].AvgTime);
        }

        [Fact]
        public void AlarmSampleCounts_ReachTheClientThroughTheWire()
        {
            var sent = new Quavito.Hematology.Applications.AlarmSampleModel();
            sent.DangerSamples.Add("S1");
            sent.TATAlarmSamples.AddRange(new[] { "S2", "S3" });
            var alarms = RoundTrip(sent);
            Assert.Equal(1, alarms.DangerSamplesCount);
            Assert.Equal(2, alarms.TATAlarmSamplesCount);
            // No ASAP sample was added, so its count must stay zero after the trip.
            Assert.Equal(0, alarms.ASAPSamplesCount);
        }

        [Fact]
        public void ShippedUnitTableLoads_AndEachTextIsItsId()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            var units = new DataSet();
            // ReadSchema applies the file's inline schema, so MinDisPlay gets its declared double
            // type rather than being read as text.
            units.ReadXml(Path.Combine(root, "Config", "UnitConvertInfo.xml"), XmlReadMode.ReadSchema);
            Assert.Equal(typeof(double), units.Tables["IndexTable"].Columns["MinDisPlay"].DataType);

            var texts = ResourceManager.CreateFileBasedResourceManager("LabXpert", Path.Combine(root, "MultiLanguage"), null);
            // With the shipped resources, the lookup is expected to return the id itself as the
            // text.
            Assert.Equal("IDS_LOGIN_LOGIN", texts.GetString("IDS_LOGIN_LOGIN"));
        }
    }
}
