/*
 * Exercises the dataset browser layer over saved .dta files. Each test writes a small dataset with
 * MakeDataset or a Container, then asks StatisticsManager, VarTabulator or ContainerManager about
 * it and checks the results. StatisticsManager is used through static calls, so its state is
 * shared by every test. Tests that switch BackgroundCalculations off restore it in a finally
 * block, and Dispose clears every cached statistic. The first argument of GetStatistics is the key
 * the cache files results under, separate from the path it loads from. That lets tests check that
 * one key never sees another's entries, and background work is awaited by polling with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using tabulate;
using VelnoTro.Config;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// DSContainer.Browser on top of the .dta container: statistics cache, frequency tables, label editing, the
    /// container cache and the browser, on small files the tests make with DSContainer's Container.
    /// </summary>
    public class DatasetBrowserTests : IDisposable
    {
        /// <summary>
        /// Code page for labels in every dataset these tests write, and the one passed when most of
        /// them load a container back.
        /// </summary>
        private const int CodePage = 1252;
        private readonly string _folder;

        public DatasetBrowserTests()
        {
            // A fresh folder per test instance, named with a GUID so runs do not share files; it
            // is also handed to ContainerTypeBuilder as the session folder.
            _folder = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            ContainerTypeBuilder.SetSessionFolder(_folder);
            ContainerManager.CurrentContainerIsChanged();
            // DSContainer.Browser reads the label code page from the settings; the settings folder is fixed by the
            // first test that reads them, so it is pointed at a folder of the tests' own, which
            // stays for the tests that write settings later in the run.
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "velnotro-tests-config"));
            Directory.CreateDirectory(Configuration.SettingsFolder());
        }

        public void Dispose()
        {
            // ClearStatistics with no key drops every cached entry, so the next test, which may
            // reuse keys such as v.dta, starts without this test's results.
            StatisticsManager.ClearStatistics();
            ContainerManager.CurrentContainerIsChanged();
            // An IOException from the delete is swallowed, so a file still open when the test ends
            // does not fail it.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Double age (one missing), byte sex with value labels "sexlbl", str6 town; the file is
        /// written by DSContainer's Saver.
        /// </summary>
        private string MakeDataset(string name, int rows = 4)
        {
            var c = new Container { LabelCodePage = CodePage };
            c.AddVariable(VariableType.Double, "age");
            c.AddVariable(VariableType.Byte, "sex");
            c.AddVariable(VariableType.String, "town");
            c.SetVarLabel("age", "Age in years");
            c.SetValueLabelsName("sex", "sexlbl");
            c.ValueLabels["sexlbl"] = new Dictionary<int, string> { { 1, "male" }, { 2, "female" } };
            // Rows past the fourth take age 1000 + i, so each extra row adds one distinct age: 100
            // rows give 99 distinct non-missing ages plus the missing one, and 101 rows give one
            // more.
            double[] ages = { 30, 40, StataDouble.MissingValue, 50 };
            string[] towns = { "Rome", "Oslo", "Rome", "Lima" };
            for (int i = 0; i < rows; i++)
            {
                c.AddRow();
                c.SetValue("age", i, i < 4 ? ages[i] : 1000.0 + i);
                // Sex alternates 1, 2, 1, 2, so both labelled values occur and each covers half
                // the rows.
                c.SetValue("sex", i, (sbyte)(i % 2 + 1));
                // Towns cycle every four rows; four rows give Rome twice and Oslo and Lima once
                // each.
                c.SetValue("town", i, towns[i % 4]);
            }
            string path = Path.Combine(_folder, name);
            ContainerFacade.Save(c, path);
            return path;
        }

        /// <summary>
        /// Polls the condition every 20 ms and fails the test once 30 seconds pass without it
        /// turning true.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void StatisticsAreCalculatedThenTheRestOfTheDatasetInTheBackground()
        {
            string file = MakeDataset("stats.dta");

            VarStatInfo age = StatisticsManager.GetStatistics("visible.dta", file, "age");

            // Ages are 30, 40, missing and 50: three non-missing values with mean 40 and sample
            // standard deviation sqrt((100 + 0 + 100) / 2) = 10.
            Assert.Equal(3, age.NumberOfNonMissings);
            Assert.Equal(1, age.NumberOfMissings);
            Assert.Equal(30, age.Min);
            Assert.Equal(50, age.Max);
            Assert.Equal(40, age.Mean, 10);
            Assert.Equal(10, age.StandardDeviation, 10);
            Assert.Equal("Age in years", age.VarLabel);
            // The other variables are worked through on a background thread.
            WaitFor(() => StatisticsManager.HaveStatsBeenCalculated("visible.dta", "town", ""));
            VarStatInfo sex = StatisticsManager.GetStatistics("visible.dta", file, "sex");
            Assert.Equal(2, sex.NumberOfUniques);
            Assert.Equal("female", sex.ValueLabels[2]);
            // The same object comes back, so the first result was kept under the key rather than
            // worked out again.
            Assert.Same(age, StatisticsManager.GetStatistics("visible.dta", file, "age"));
            // Entries are separated by key, not by file: other.dta was never requested.
            Assert.False(StatisticsManager.HaveStatsBeenCalculated("other.dta", "age", ""));
        }

        [Fact]
        public void ADatasetThatFailedToLoadIsLoadedAgainOnTheNextRequest()
        {
            string file = Path.Combine(_folder, "late.dta");
            // The file does not exist yet, so loading throws; the next request must not find that
            // failure kept under late.dta.
            Assert.ThrowsAny<Exception>(() => StatisticsManager.GetStatistics("late.dta", file, "age"));

            File.Copy(MakeDataset("made.dta"), file);
            Assert.Equal(40, StatisticsManager.GetStatistics("late.dta", file, "age").Mean, 10);
        }

        [Fact]
        public void VariablesLeftByABackgroundPassStoppedByAnotherFileAreCalculatedOnDemand()
        {
            string other = MakeDataset("other.dta");
            // other.dta is loaded with background work off, so only age is worked out, leaving a
            // cached key that can be cleared below.
            StatisticsManager.BackgroundCalculations = false;
            StatisticsManager.GetStatistics("other.dta", other, "age");
            StatisticsManager.BackgroundCalculations = true;

            var c = new Container { LabelCodePage = CodePage };
            // Fifty doubles over 5000 rows with no value ever set, so every cell is missing, which
            // is why v49 later counts 5000 missings.
            for (int v = 0; v < 50; v++)
                c.AddVariable(VariableType.Double, "v" + v);
            for (int i = 0; i < 5000; i++)
                c.AddRow();
            string file = Path.Combine(_folder, "wide.dta");
            ContainerFacade.Save(c, file);

            // The first request starts the pass over the rest; clearing another file stops it.
            StatisticsManager.GetStatistics("wide.dta", file, "v0");
            StatisticsManager.ClearStatistics("other.dta");
            // The wide container is released once the stopped pass ends, which is what the wait
            // watches for.
            WaitFor(() => StatisticsManager.TryGetContainer("wide.dta") == null);

            // The pass stopped before the last variable, so v49 has nothing cached until it is
            // asked for.
            Assert.False(StatisticsManager.HaveStatsBeenCalculated("wide.dta", "v49", ""));
            Assert.Equal(5000, StatisticsManager.GetStatistics("wide.dta", file, "v49").NumberOfMissings);
        }

        [Fact]
        public void StatisticsRulesForStringsFiltersAndChangedVariables()
        {
            string file = MakeDataset("rules.dta");
            StatisticsManager.BackgroundCalculations = false;
            try
            {
                // Strings get no mean or standard deviation; Min and Max are lengths.
                VarStatInfo town = StatisticsManager.GetStatistics("v.dta", file, "town");
                Assert.Equal(VariableType.String, town.VarType);
                Assert.Equal(0, town.Mean);
                // The longest of Rome, Oslo and Lima has four characters, and there are three
                // distinct towns.
                Assert.Equal(4, town.Max);
                Assert.Equal(3, town.NumberOfUniques);

                // A filter has its own cache entry and counts only its rows.
                VarStatInfo filtered = StatisticsManager.GetStatistics("v.dta", file, "age", "sex == 1", new[] { 0, 2 });
                // The row list {0, 2} is what gets counted, ages 30 and missing, so there is one
                // non-missing value with mean 30; the unfiltered age still averages 40.
                Assert.Equal(1, filtered.NumberOfNonMissings);
                Assert.Equal(30, filtered.Mean);
                Assert.Equal(40, StatisticsManager.GetStatistics("v.dta", file, "age").Mean, 10);

                // A changed variable is calculated again on the next request.
                VarStatInfo before = StatisticsManager.GetStatistics("v.dta", file, "age");
                StatisticsManager.VariableChange("v.dta", "age");
                Assert.False(StatisticsManager.HaveStatsBeenCalculated("v.dta", "age", ""));
                Assert.NotSame(before, StatisticsManager.GetStatistics("v.dta", file, "age"));

                CacheStatInfo cache = StatisticsManager.GetCacheStats();
                // One container under v.dta and two filters: the empty one and sex == 1.
                Assert.Equal(1, cache.NumberOfContainers);
                Assert.Equal(2, cache.NumberOfFilters);
            }
            finally
            {
                StatisticsManager.BackgroundCalculations = true;
            }
        }

        [Fact]
        public void FrequencyTableOfAVariableAndTheHundredValuesLimit()
        {
            string file = MakeDataset("freq.dta");

            FreqTable sex = new VarTabulator().GetFrequenciesTable(file, "sex");
            Assert.True(sex.HasLabels);
            Assert.Equal(4, sex.N);
            // Items come in value order, 1 then 2, each covering two of the four rows.
            Assert.Equal(new[] { "male", "female" }, sex.Items.Select(i => i.Entry.NumericValueLabel));
            Assert.Equal(new[] { 0.5, 0.5 }, sex.Items.Select(i => i.Prop));

            FreqTable town = new VarTabulator().GetFrequenciesTable(file, "town");
            Assert.False(town.HasLabels);
            // Towns are ordered by value, not by count: Lima, Oslo, Rome, with Rome seen twice.
            Assert.Equal(new[] { "Lima", "Oslo", "Rome" }, town.Items.Select(i => i.Entry.StringValue));
            Assert.Equal(new[] { 1.0, 1.0, 2.0 }, town.Items.Select(i => i.Freq));

            Assert.True(new VarTabulator().GetFrequenciesTable(file, "nosuch").VariableMissing);

            string wide = MakeDataset("wide.dta", 101);
            // This overload takes a loaded Container in place of a path; 100 rows give 100 items
            // (99 distinct ages and the missing one), which is still within the limit.
            Assert.Equal(100, new VarTabulator().GetFrequenciesTable(ContainerFacade.Load(MakeDataset("hundred.dta", 100), CodePage), "age").Items.Count);
            // One more row makes 101 items, so the table reports TooManyItems and holds none.
            FreqTable tooMany = new VarTabulator().GetFrequenciesTable(wide, "age");
            Assert.True(tooMany.TooManyItems);
            Assert.Empty(tooMany.Items);
        }

        [Fact]
        public void ContainerManagerKeepsReloadsAndForgetsTheCurrentContainer()
        {
            string file = MakeDataset("cache.dta");
            Container first = ContainerManager.GetContainer(file, CodePage, null);
            // A second request with the same path and code page returns the kept instance.
            Assert.Same(first, ContainerManager.GetContainer(file, CodePage, null));

            // A label with a byte that reads differently in another code page.
            first.SetVarLabel("age", "Caf\u00e9");
            ContainerFacade.Save(first, file);
            ContainerManager.ReloadLabels(1251);
            // The kept container was read again with the new code page; the file is not needed.
            File.Move(file, file + ".bak");
            Container reloaded = ContainerManager.GetContainer(file, 1251, null);
            Assert.NotSame(first, reloaded);
            // The byte written for é under 1252 reads back as й under 1251.
            Assert.Equal("Caf\u0439", reloaded.GetVarLabel("age"));

            File.Move(file + ".bak", file);
            // Removing the path makes the next request load a new instance from the file, which is
            // back in place.
            ContainerManager.RemoveContainer(file);
            Assert.NotSame(reloaded, ContainerManager.GetContainer(file, 1251, null));
            // Removing a path that was never loaded leaves the kept container as it was.
            ContainerManager.RemoveContainer("another.dta");
            Assert.Same(ContainerManager.GetContainer(file, 1251, null), ContainerManager.GetContainer(file, 1251, null));
        }

        [Fact]
        public void EditedLabelsReachTheCachedStatistics()
        {
            string file = MakeDataset("labels.dta");
            StatisticsManager.BackgroundCalculations = false;
            try
            {
                VarStatInfo age = StatisticsManager.GetStatistics("l.dta", file, "age");
                Container edited = ContainerFacade.Load(file, CodePage);
                edited.SetVarLabel("age", "Age at last birthday");
                Assert.True(edited.IsVarLabelChanged("age"));

                // UpdateLabels writes the new label into the VarStatInfo already cached under
                // l.dta; the asserts show the same object now carries it.
                StatisticsManager.UpdateLabels("l.dta", edited);

                Assert.Equal("Age at last birthday", age.VarLabel);
                Assert.Same(age, StatisticsManager.GetStatistics("l.dta", file, "age"));
            }
            finally
            {
                StatisticsManager.BackgroundCalculations = true;
            }
        }
    }
}
