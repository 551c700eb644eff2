/*
 * Builds .dta files byte by byte in memory, writes them to a per-test temporary folder and checks
 * what DSContainer reads from them. It covers header, variable metadata, rows, sort order and
 * value labels for versions 113 to 115, plus one big-endian file. Other tests edit the loaded
 * Container, save it and reload it to see the changes survive. The rest run the filter,
 * statistics, summarize, compress and generate calculators over the three rows BuildDta writes.
 * Each test loads its own copy of those bytes, so an edit in one test is not seen by another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Calculators;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using DSContainer.Serialization;
using DSContainer.StataEngine;
using VelnoTro.Core.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The .dta container (DSContainer): loading, saving, filters, statistics and compress, on small
    /// little-endian files the tests write byte by byte.
    /// </summary>
    public class DatasetContainerTests : IDisposable
    {
        private const int CodePage = 1252;
        /// <summary>
        /// The value the container returns for a missing numeric cell, whatever the variable's
        /// storage type; a double cell written with it reads back as missing.
        /// </summary>
        private const double Missing = 8.98846567431158e+307;
        private readonly string _folder;

        public DatasetContainerTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), "dta-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            ContainerTypeBuilder.SetSessionFolder(_folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A file as Stata writes it: byte grp (value labels "grplbl", one missing), double inc
        /// (one missing), str5 name, long cnt (one missing); three rows, sorted by name.
        /// </summary>
        private static byte[] BuildDta(int version)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // Writes value as ASCII into a zero-filled field of the given length, so shorter
            // strings are padded with zero bytes; a value longer than the field makes GetBytes
            // throw.
            Action<string, int> text = (value, length) =>
            {
                var bytes = new byte[length];
                Encoding.ASCII.GetBytes(value, 0, value.Length, bytes, 0);
                w.Write(bytes);
            };
            // Version 113 has 12-byte format fields and later versions 49; nothing else in this
            // layout differs between 113, 114 and 115.
            int formatLength = 113 == version ? 12 : 49;

            // Header: version, byte-order, file-type and an unused byte, then the variable count
            // as a short (4) and the row count as an int (3).
            w.Write((byte)version); w.Write((byte)2); w.Write((byte)1); w.Write((byte)0);
            w.Write((short)4); w.Write(3);
            text("Household survey", 81);
            // The 18-byte time stamp starts at offset 91, after 4 + 2 + 4 header bytes and the
            // 81-byte label; the save test skips exactly these bytes.
            text("01 Feb 2011 10:00", 18);
            // One type code per variable, in the order of the names below.
            w.Write(new byte[] { 251, 255, 5, 253 });
            foreach (var name in new[] { "grp", "inc", "name", "cnt" }) text(name, 33);
            // The sort list holds variable count plus one shorts: 3 names the third variable,
            // name, counting from one, and the zero ends the list.
            foreach (var number in new short[] { 3, 0, 0, 0, 0 }) w.Write(number);
            foreach (var format in new[] { "%8.0g", "%10.2f", "%9s", "%12.0g" }) text(format, formatLength);
            foreach (var labels in new[] { "grplbl", "", "", "" }) text(labels, 33);
            foreach (var label in new[] { "Area", "Income", "First name", "Count" }) text(label, 81);
            // Five zero bytes end the header before the data.
            w.Write(new byte[5]);

            // Rows are stored field by field in variable order with no separators; the str5 field
            // is filled out to five bytes.
            w.Write((sbyte)1); w.Write(10.5); text("ann", 5); w.Write(5);
            w.Write((sbyte)2); w.Write(Missing); text("bob", 5); w.Write(7);
            // The grp and cnt values of this last row read back as missing, as the tests assert.
            w.Write((sbyte)101); w.Write(3.25); text("carol", 5); w.Write(2147483621);

            // Length of the label table after its name and padding: 8 bytes for entry count and
            // text length, 8 per entry for offset and value, and 12 bytes of text, 36 in all.
            w.Write(8 + 8 * 2 + 12);
            text("grplbl", 33);
            w.Write(new byte[3]);
            w.Write(2); w.Write(12);
            // Text offsets: urban at 0, rural at 6, after urban and its zero byte; values 1 and 2
            // map to them in that order.
            w.Write(0); w.Write(6);
            w.Write(1); w.Write(2);
            text("urban\0rural\0", 12);
            return stream.ToArray();
        }

        private string Write(byte[] bytes, string name = "data.dta")
        {
            // The default name means each call overwrites the same file in the test folder.
            string path = Path.Combine(_folder, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Theory]
        [InlineData(113)]
        [InlineData(114)]
        [InlineData(115)]
        public void LoadsEachSupportedVersion(int version)
        {
            Container c = ContainerFacade.Load(Write(BuildDta(version)), CodePage);

            Assert.Equal(3, c.Count);
            Assert.Equal(new[] { "grp", "inc", "name", "cnt" }, c.VarNames);
            Assert.Equal("Household survey", c.Label);
            Assert.Equal(new[] { VariableType.Byte, VariableType.Double, VariableType.String, VariableType.Long },
                c.VarNames.Select(c.GetVarType).ToArray());
            Assert.Equal("Income", c.GetVarLabel("inc"));
            Assert.Equal("%10.2f", c.GetVarFormat("inc"));
            // The sort entry written as 3 comes back as the name variable.
            Assert.Equal(new[] { "name" }, c.SortedVars);

            Assert.Equal(10.5, c.GetValueAsNumeric("inc", 0));
            // The missing double reads as Missing numerically and as a dot when shown as a string.
            Assert.Equal(Missing, c.GetValueAsNumeric("inc", 1));
            Assert.Equal(".", c.GetValueAsString("inc", 1));
            Assert.Equal(Missing, c.GetValueAsNumeric("grp", 2));
            Assert.Equal(Missing, c.GetValueAsNumeric("cnt", 2));
            Assert.Equal(new[] { "ann", "bob", "carol" }, c.GetVariableData<string>("name"));

            Assert.Equal("grplbl", c.GetValueLabelsName("grp"));
            Assert.Equal("rural", c.ValueLabels["grplbl"][2]);
            // A labelled value shows its label: grp 1 displays as urban.
            Assert.Equal("urban", c.GetValueAsString("grp", 0));
        }

        [Fact]
        public void BigEndianFileLoadsItsHeaderRowsAndValueLabels()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // On a little-endian machine BitConverter gives the low byte first, so walking back
            // from size - 1 writes the value high byte first; for -300 in two bytes this gives its
            // 16-bit two's-complement form.
            Action<int, int> number = (value, size) =>
            {
                byte[] bytes = BitConverter.GetBytes(value);
                for (int i = size - 1; i >= 0; i--) w.Write(bytes[i]);
            };
            Action<string, int> text = (value, length) =>
            {
                var bytes = new byte[length];
                Encoding.ASCII.GetBytes(value, 0, value.Length, bytes, 0);
                w.Write(bytes);
            };
            // Version 114 written high byte first: byte grp with labels "grplbl", str3 name, int cnt.
            w.Write((byte)114); w.Write((byte)1); w.Write((byte)1); w.Write((byte)0);
            number(3, 2); number(2, 4);
            text("Household survey", 81);
            text("01 Feb 2011 10:00", 18);
            w.Write(new byte[] { 251, 3, 252 });
            foreach (var name in new[] { "grp", "name", "cnt" }) text(name, 33);
            // Four sort entries for three variables: 2 names the second variable, name.
            foreach (var sorted in new[] { 2, 0, 0, 0 }) number(sorted, 2);
            foreach (var format in new[] { "%8.0g", "%9s", "%8.0g" }) text(format, 49);
            foreach (var labels in new[] { "grplbl", "", "" }) text(labels, 33);
            foreach (var label in new[] { "Area", "First name", "Count" }) text(label, 81);
            w.Write(new byte[5]);
            w.Write((sbyte)1); text("ann", 3); number(5, 2);
            // The negative cnt value checks that a two-byte integer keeps its sign when read high
            // byte first.
            w.Write((sbyte)2); text("bob", 3); number(-300, 2);
            number(8 + 8 * 2 + 12, 4);
            text("grplbl", 33);
            w.Write(new byte[3]);
            number(2, 4); number(12, 4);
            number(0, 4); number(6, 4);
            number(1, 4); number(2, 4);
            text("urban\0rural\0", 12);

            Container c = ContainerFacade.Load(Write(stream.ToArray()), CodePage);

            Assert.Equal(2, c.Count);
            Assert.Equal(new[] { "grp", "name", "cnt" }, c.VarNames);
            Assert.Equal(new[] { "name" }, c.SortedVars);
            Assert.Equal(new[] { "ann", "bob" }, c.GetVariableData<string>("name"));
            Assert.Equal("rural", c.GetValueAsString("grp", 1));
            Assert.Equal(-300.0, c.GetValueAsNumeric("cnt", 1));
        }

        [Fact]
        public void SavingWritesTheFileAsStataDoesAndLoadsBackWholly()
        {
            byte[] original = BuildDta(114);
            Container c = ContainerFacade.Load(Write(original), CodePage);

            // No string cell has been read before saving.
            string saved = Path.Combine(_folder, "saved.dta");
            ContainerFacade.Save(c, saved);
            byte[] bytes = File.ReadAllBytes(saved);

            // Everything but the time stamp (bytes 91-108) is as the hand-built file has it.
            Assert.Equal(original.Length, bytes.Length);
            // The header and label take 4 + 2 + 4 + 81 = 91 bytes and the time stamp ends at 91 +
            // 18 = 109; every byte outside that range must match.
            Assert.Equal(original.Take(91), bytes.Take(91));
            Assert.Equal(original.Skip(109), bytes.Skip(109));

            Container back = ContainerFacade.Load(saved, CodePage);
            // String cells that had not been read before saving still come back in full after
            // reload.
            Assert.Equal(new[] { "ann", "bob", "carol" }, back.GetVariableData<string>("name"));
            Assert.Equal(new[] { "name" }, back.SortedVars);
            Assert.Equal("rural", back.GetValueAsString("grp", 1));
        }

        [Fact]
        public void EditedContainerSavesNewValuesAndLongerStrings()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(115)), CodePage);
            c.SetValue("name", 0, "annabelle");
            c.SetValue("inc", 2, 99.0);
            c.SetVarLabel("cnt", "Number of rooms");
            c.ValueLabels["grplbl"] = new Dictionary<int, string> { { 1, "town" }, { 2, "village" } };
            // AddVariable returns true for a new name and fills every row with the given value.
            Assert.True(c.AddVariable(VariableType.String, "note", "ok"));
            // Missing sorts last: inc is 10.5, missing and 99, so the rows become annabelle
            // (10.5), carol (99) and bob (missing), which puts 99 at row 1 and bob's grp 2,
            // village, at row 2.
            c.Sort("inc");

            string saved = Path.Combine(_folder, "edited.dta");
            ContainerFacade.Save(c, saved);
            Container back = ContainerFacade.Load(saved, CodePage);

            Assert.Equal(3, back.Count);
            Assert.Equal(new[] { "grp", "inc", "name", "cnt", "note" }, back.VarNames);
            Assert.Equal(new[] { "inc" }, back.SortedVars);
            Assert.Equal(new[] { "annabelle", "carol", "bob" }, back.GetVariableData<string>("name"));
            Assert.Equal(new[] { "ok", "ok", "ok" }, back.GetVariableData<string>("note"));
            Assert.Equal(99.0, back.GetValueAsNumeric("inc", 1));
            Assert.Equal("Number of rooms", back.GetVarLabel("cnt"));
            Assert.Equal("village", back.GetValueAsString("grp", 2));
        }

        [Fact]
        public void DefaultCodePageSurvivesSaveAndReload()
        {
            // Code page 0 stands for the system encoding; saving must write with that same one.
            Container c = ContainerFacade.Load(Write(BuildDta(114)), 0);
            string saved = Path.Combine(_folder, "default.dta");
            ContainerFacade.Save(c, saved);

            Container back = ContainerFacade.Load(saved, 0);
            Assert.Equal("Household survey", back.Label);
            Assert.Equal("First name", back.GetVarLabel("name"));
            Assert.Equal("urban", back.GetValueAsString("grp", 0));
        }

        [Fact]
        public void UnsupportedVersionIsRefused()
        {
            byte[] bytes = BuildDta(114);
            // Byte 0 holds the version; with 117 there, loading throws
            // InvalidStataFileVersionException.
            bytes[0] = 117;
            Assert.Throws<InvalidStataFileVersionException>(() => ContainerFacade.Load(Write(bytes), CodePage));
        }

        [Fact]
        public void HexAndBinaryDisplayFormatsAreRead()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            foreach (var format in new[] { "%21x", "%16H", "%16L", "%8H", "%8L" })
            {
                // Each of these formats is accepted, and the string form of 10.5 stays the same
                // under all of them.
                c.SetVarFormat("inc", format);
                Assert.Equal("10.5", c.GetValueAsString("inc", 0));
            }
        }

        [Fact]
        public void FilterSelectsRowsAndTreatsMissingAsLargest()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            ErrorDescriptor error;

            // Filters return zero-based row indices: bob is row 1, and the error stays null for a
            // valid expression.
            Assert.Equal(new[] { 1 }, FilterCalculator.GetFilteredData(c, "name == \"bob\"", out error));
            Assert.Null(error);
            // As in Stata, a missing value is larger than any number.
            Assert.Equal(new[] { 0, 1 }, FilterCalculator.GetFilteredData(c, "inc > 5", out error));
            // grp of row 2 is missing, so only rows 0 and 1 are below the missing dot.
            Assert.Equal(new[] { 0, 1 }, FilterCalculator.GetFilteredData(c, "grp < .", out error));
        }

        [Fact]
        public void FilterWithUnknownVariableReportsErrorAndKeepsAllRows()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            ErrorDescriptor error;

            // age is not a variable here, so the filter reports an error and returns every row
            // rather than none.
            Assert.Equal(new[] { 0, 1, 2 }, FilterCalculator.GetFilteredData(c, "age > 5", out error));
            Assert.NotNull(error);
        }

        [Fact]
        public void StatisticsOfAVariableOverAllAndFilteredRows()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            // With row 1 set, inc is 10.5, 2.25 and 3.25: mean 16/3 and sample standard deviation
            // sqrt(40.54 / 2) ≈ 4.5023.
            c.SetValue("inc", 1, 2.25);
            var all = new StatisticalCalculator(c);
            Assert.Equal(0, all.NumberOfMissings("inc"));
            Assert.Equal(1, all.NumberOfMissings("grp"));
            // grp holds 1, 2 and a missing; two uniques means the missing is not counted among
            // them.
            Assert.Equal(2, all.NumberOfUniques("grp"));
            Assert.Equal(2.25, all.Min("inc"));
            Assert.Equal(10.5, all.Max("inc"));
            Assert.Equal(16.0 / 3, all.Mean("inc"), 10);
            Assert.Equal(4.50231, all.StandardDeviation("inc"), 4);
            // For a string variable Min and Max are lengths.
            Assert.Equal(5, all.Max("name"));

            ErrorDescriptor error;
            // grp == 1 keeps row 0 and grp == . keeps row 2, so the mean of inc is (10.5 + 3.25) /
            // 2 = 6.875.
            var filtered = new StatisticalCalculator(c, FilterCalculator.GetFilteredData(c, "grp == 1 | grp == .", out error));
            Assert.Equal(2, filtered.Count);
            Assert.Equal(6.875, filtered.Mean("inc"));
        }

        [Fact]
        public void SummarizeCommandGivesStataResults()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            // The condition drops carol, leaving cnt 5 and 7: mean 6 and sample standard deviation
            // sqrt((1 + 1) / 1) = sqrt 2.
            SummarizeElements s = Stata.Summarize(c, "cnt", "name != \"carol\"");

            Assert.Equal(2, s.N);
            Assert.Equal(6, s.Mean);
            Assert.Equal(Math.Sqrt(2), s.Sd, 10);
            Assert.Equal(5, s.Min);
            Assert.Equal(7, s.Max);
        }

        [Fact]
        public void CompressNarrowsAVariableAndKeepsItsPlaceLabelAndMissing()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);

            // cnt holds 5, 7 and a missing, so it narrows to Byte; inc holds 10.5, which keeps it
            // a double.
            Assert.Equal(VariableType.Byte, Compressor.Compress(c, "cnt"));
            Assert.Equal(VariableType.Double, Compressor.Compress(c, "inc"));

            // Compress leaves the variable in its place with its label and does not change the
            // sort order.
            Assert.Equal(new[] { "grp", "inc", "name", "cnt" }, c.VarNames);
            Assert.Equal(VariableType.Byte, c.GetVarType("cnt"));
            Assert.Equal("Count", c.GetVarLabel("cnt"));
            Assert.Equal(new[] { "name" }, c.SortedVars);

            string saved = Path.Combine(_folder, "compressed.dta");
            ContainerFacade.Save(c, saved);
            Container back = ContainerFacade.Load(saved, CodePage);
            Assert.Equal(VariableType.Byte, back.GetVarType("cnt"));
            // The missing cnt cell stays missing in the narrower type through save and reload.
            Assert.Equal(new[] { 5.0, 7.0, Missing }, Enumerable.Range(0, 3).Select(i => back.GetValueAsNumeric("cnt", i)));
            Assert.Equal(new[] { "ann", "bob", "carol" }, back.GetVariableData<string>("name"));
        }

        [Fact]
        public void DropAndRenameVariables()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);

            Assert.True(c.DropVariable("inc"));
            // A second drop of the same name returns false; AddVariable likewise returns false for
            // a name already present.
            Assert.False(c.DropVariable("inc"));
            c.RenameVariable("cnt", "rooms");
            Assert.False(c.AddVariable(VariableType.Double, "grp"));

            Assert.Equal(new[] { "grp", "name", "rooms" }, c.VarNames);
            // Row 1 of the renamed variable keeps cnt's 7; the old name is gone, so GetVarIndex
            // gives -1.
            Assert.Equal(7.0, c.GetValueAsNumeric("rooms", 1));
            Assert.Equal("bob", c.GetValueAsString("name", 1));
            Assert.Equal(-1, c.GetVarIndex("cnt"));
        }
        [Fact]
        public void GenerateAndReplaceVariables()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);

            // A null confirm callback is enough for a new name; row 0 gets 10.5 * 2 = 21, while
            // row 1 (grp 2) and row 2 (grp missing) fail the if-clause and stay missing.
            GenerateResult added = VarGenerator.Generate(c, null, "inc2 = inc * 2 if grp == 1");
            Assert.Equal(GenerateResultType.Adding, added.ResultType);
            Assert.Equal(new[] { 21.0, Missing, Missing }, Enumerable.Range(0, 3).Select(i => c.GetValueAsNumeric("inc2", i)));

            Assert.Equal(GenerateResultType.Adding, VarGenerator.Generate(c, null, "greeting = \"hi \" + name").ResultType);
            Assert.Equal("hi carol", c.GetValueAsString("greeting", 2));

            // A callback returning true confirms replacing inc: missing plus one stays missing,
            // and the variable keeps index 1 and its label.
            GenerateResult replaced = VarGenerator.Generate(c, name => true, "inc = inc + 1");
            Assert.Equal(GenerateResultType.Replacement, replaced.ResultType);
            Assert.Equal(new[] { 11.5, Missing, 4.25 }, Enumerable.Range(0, 3).Select(i => c.GetValueAsNumeric("inc", i)));
            Assert.Equal(1, c.GetVarIndex("inc"));
            Assert.Equal("Income", c.GetVarLabel("inc"));
            // New variables are appended in the order they were made.
            Assert.Equal(new[] { "grp", "inc", "name", "cnt", "inc2", "greeting" }, c.VarNames);
        }

        [Fact]
        public void GenerateRefusesBadExpressionsAndUnconfirmedReplacement()
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);

            // With no callback an existing name is refused outright; a callback answering false
            // cancels, and inc keeps 10.5.
            Assert.Equal(GenerateResultType.VariableExistsAndGenerationNotAllowed, VarGenerator.Generate(c, null, "inc = 1").ResultType);
            Assert.Equal(GenerateResultType.ReplaceCanceled, VarGenerator.Generate(c, name => false, "inc = 1").ResultType);
            Assert.Equal(10.5, c.GetValueAsNumeric("inc", 0));
            // A dangling operator and an unknown variable both give BadSynax, and no variable is
            // added.
            Assert.Equal(GenerateResultType.BadSynax, VarGenerator.Generate(c, null, "x = inc +").ResultType);
            Assert.Equal(GenerateResultType.BadSynax, VarGenerator.Generate(c, null, "x = age * 2").ResultType);
            Assert.Equal(new[] { "grp", "inc", "name", "cnt" }, c.VarNames);

            // False for an existing target name or an unknown variable, true for a new name over
            // inc.
            Assert.True(VarGenerator.IsExpressionApplicable("x = inc * 2", c));
            Assert.False(VarGenerator.IsExpressionApplicable("inc = 2", c));
            Assert.False(VarGenerator.IsExpressionApplicable("x = age * 2", c));
        }

        /// <summary>
        /// Worked first rows: 11 × 10.5 = 115.5; single quotes delimit strings; 10.5 + 5 = 15.5 for
        /// ifcnt; grp_b of row 0 is 1, so the if-clause leaves it missing, shown as a dot.
        /// </summary>
        [Theory]
        [InlineData("x = inc + inc + inc + inc + inc + inc + inc + inc + inc + inc + inc", "115.5")]
        [InlineData("x = 'a' + name + 'b'", "aannb")]
        [InlineData("x = grp_b * 2", "2")]
        [InlineData("x = inc + ifcnt", "15.5")]
        [InlineData("x = inc if grp_b == 2", ".")]
        public void GenerateDecodesEveryPartOfTheExpression(string expression, string first)
        {
            Container c = ContainerFacade.Load(Write(BuildDta(114)), CodePage);
            // The renames give one name with an underscore and one that begins with if, which the
            // parser must read as variables.
            c.RenameVariable("grp", "grp_b");
            c.RenameVariable("cnt", "ifcnt");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A decimal comma must not leak into the generated code.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(GenerateResultType.Adding, VarGenerator.Generate(c, null, expression).ResultType);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // The culture is back to the original before this check, so the expected strings use a
            // period.
            Assert.Equal(first, c.GetValueAsString("x", 0));
        }
    }
}
