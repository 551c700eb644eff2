/*
 * Exercises ISO 8211 reading and writing with two stored data descriptive records for a CATD
 * field. DataDescriptiveRecordBuilder.Parse turns DDR bytes into leader, directory and field
 * definitions. The dataset and record builders fill fields and subfields by tag and write them
 * through a BinaryWriter. Iso8211Reader reads back the DDR and then data records until it returns
 * null, and Iso8211Writer writes what was read. Most tests require the rewritten bytes to equal
 * the first ones, so leader, directory and terminators must be kept exactly.
 */
using System.Text;
using Zalvedor.Iso8211;
using Zalvedor.Iso8211.Writing;

namespace Velnotro.Tests;

public class Iso8211Tests
{
    // The CATD data descriptive records of Zalvedor.Nautical.Ucsx's ExchangeSet/Exporting/Catalog031Builder.cs (DDR, DDRNew).
    private static readonly byte[] CatdDdr =
    {
        48, 48, 50, 54, 50, 51, 76, 69, 49, 32, 48, 57, 48, 48, 48, 55, 51, 32, 32, 32, 54, 54, 48, 52,
        48, 48, 48, 48, 48, 48, 48, 48, 49, 57, 48, 48, 48, 48, 48, 48, 48, 48, 48, 49, 48, 48, 48, 48,
        52, 56, 48, 48, 48, 48, 49, 57, 67, 65, 84, 68, 48, 48, 48, 49, 50, 50, 48, 48, 48, 48, 54, 55,
        30, 48, 48, 48, 48, 59, 38, 32, 32, 32, 31, 48, 48, 48, 49, 67, 65, 84, 68, 30, 48, 49, 48, 48,
        59, 38, 32, 32, 32, 73, 83, 79, 47, 73, 69, 67, 32, 56, 50, 49, 49, 32, 82, 101, 99, 111, 114, 100,
        32, 73, 100, 101, 110, 116, 105, 102, 105, 101, 114, 31, 31, 40, 73, 40, 53, 41, 41, 30, 49, 54, 48, 48,
        59, 38, 32, 32, 32, 67, 97, 116, 97, 108, 111, 103, 117, 101, 32, 68, 105, 114, 101, 99, 116, 111, 114, 121,
        32, 70, 105, 101, 108, 100, 31, 82, 67, 78, 77, 33, 82, 67, 73, 68, 33, 70, 73, 76, 69, 33, 76, 70,
        73, 76, 33, 86, 79, 76, 77, 33, 73, 77, 80, 76, 33, 83, 76, 65, 84, 33, 87, 76, 79, 78, 33, 78,
        76, 65, 84, 33, 69, 76, 79, 78, 33, 67, 82, 67, 83, 33, 67, 79, 77, 84, 31, 40, 65, 40, 50, 41,
        44, 73, 40, 49, 48, 41, 44, 51, 65, 44, 65, 40, 51, 41, 44, 52, 82, 44, 50, 65, 41, 30,    };

    /// <summary>
    /// This DDR's entry map gives narrower directory entries than CatdDdr; the test below reads its
    /// field name and directory with those widths.
    /// </summary>
    private static readonly byte[] CatdDdrNew =
    {
        48, 48, 50, 52, 49, 51, 76, 69, 49, 32, 48, 57, 48, 48, 48, 53, 56, 32, 33, 32, 51, 52, 48, 52,
        48, 48, 48, 48, 48, 49, 57, 48, 48, 48, 48, 48, 48, 48, 49, 48, 52, 52, 48, 48, 49, 57, 67, 65,
        84, 68, 49, 50, 48, 48, 48, 54, 51, 30, 48, 48, 48, 48, 59, 38, 32, 32, 32, 31, 48, 48, 48, 49,
        67, 65, 84, 68, 30, 48, 49, 48, 48, 59, 38, 32, 32, 32, 73, 83, 79, 32, 56, 50, 49, 49, 32, 82,
        101, 99, 111, 114, 100, 32, 73, 100, 101, 110, 116, 105, 102, 105, 101, 114, 31, 31, 40, 73, 40, 53, 41, 41,
        30, 49, 54, 48, 48, 59, 38, 32, 32, 32, 67, 97, 116, 97, 108, 111, 103, 32, 68, 105, 114, 101, 99, 116,
        111, 114, 121, 32, 102, 105, 101, 108, 100, 31, 82, 67, 78, 77, 33, 82, 67, 73, 68, 33, 70, 73, 76, 69,
        33, 76, 70, 73, 76, 33, 86, 79, 76, 77, 33, 73, 77, 80, 76, 33, 83, 76, 65, 84, 33, 87, 76, 79,
        78, 33, 78, 76, 65, 84, 33, 69, 76, 79, 78, 33, 67, 82, 67, 83, 33, 67, 79, 77, 84, 31, 40, 65,
        40, 50, 41, 44, 73, 40, 49, 48, 41, 44, 51, 65, 44, 65, 40, 51, 41, 44, 52, 82, 44, 50, 65, 41,
        30,    };

    /// <summary>
    /// Subfield tags in the order the CATD definition lists them; values read back are compared in
    /// this same order.
    /// </summary>
    private static readonly string[] CatdTags =
        { "RCNM", "RCID", "FILE", "LFIL", "VOLM", "IMPL", "SLAT", "WLON", "NLAT", "ELON", "CRCS", "COMT" };

    /// <summary>
    /// Builds two catalogue records. In the first, LFIL and CRCS are empty and the four coordinates
    /// are null. In the second, LFIL is left out and every other subfield has a value.
    /// </summary>
    private static byte[] BuildCatalogue(DataDescriptiveRecord ddr)
    {
        // Records are numbered in the order they are added; the test below reads 2 from the second
        // record's 0001 field.
        var ds = new Iso8211DatasetBuilder(ddr);
        // The explicit <double> type argument lets null stand for a missing real subfield.
        ds.AddRecord().AddField("CATD")
            .AddSubfield("RCNM", "CD").AddSubfield("RCID", 1u).AddSubfield("FILE", "CATALOG.031")
            .AddSubfield("LFIL", "").AddSubfield("VOLM", "V01X01").AddSubfield("IMPL", "ASC")
            .AddSubfield<double>("SLAT", null).AddSubfield<double>("WLON", null)
            .AddSubfield<double>("NLAT", null).AddSubfield<double>("ELON", null)
            .AddSubfield("CRCS", "").AddSubfield("COMT", "Exchange Set Catalog file");
        // Leaving LFIL out still keeps the later subfields in place; it reads back as null in the
        // position the definition gives it.
        ds.AddRecord().AddField("CATD")
            .AddSubfield("RCNM", "CD").AddSubfield("RCID", 2u).AddSubfield("FILE", "GB100001.000")
            .AddSubfield("VOLM", "V01X01").AddSubfield("IMPL", "BIN")
            .AddSubfield("SLAT", 50.25).AddSubfield("WLON", -1.75).AddSubfield("NLAT", 51.5).AddSubfield("ELON", 1.5)
            .AddSubfield("CRCS", "0A1B2C3D").AddSubfield("COMT", "EDTN=4;UPDN=2");

        // The inner using disposes the BinaryWriter, which flushes it before ToArray. leaveOpen
        // keeps the MemoryStream usable until then.
        using var ms = new MemoryStream();
        using (var bw = new BinaryWriter(ms, Encoding.UTF8, true))
        {
            ds.Write(bw);
        }
        return ms.ToArray();
    }

    [Fact]
    public void CatalogueWrittenByTheBuildersReadsBackRecordForRecord()
    {
        // The builders write what the parsed DDR defines, so the catalogue's layout comes from
        // CatdDdr.
        var bytes = BuildCatalogue(DataDescriptiveRecordBuilder.Parse(CatdDdr));

        var records = new List<DataRecord>();
        DataDescriptiveRecord ddr;
        using (var reader = new Iso8211Reader(new MemoryStream(bytes)))
        {
            ddr = reader.DataDescriptiveRecord;
            // ReadDataRecord returns null at the end of the stream, which ends the loop.
            for (var r = reader.ReadDataRecord(); r != null; r = reader.ReadDataRecord())
                records.Add(r);
        }

        Assert.Equal(2, records.Count);
        var second = records[1];
        // Data records carry leader identifier 'D', against the DDR's 'L'.
        Assert.Equal('D', second.Leader.LeaderIdentifier);
        // AddRecord put a 0001 record-number field ahead of the CATD field.
        Assert.Equal(new[] { "0001", "CATD" }, second.Directory.Select(d => d.FieldTag));
        Assert.Equal(2u, second.Fields[0].Value);
        var catd = Assert.Single(second.Fields[1].SubFieldGroups);
        Assert.Equal(CatdTags, catd.Select(sf => sf.Tag));
        // Value types follow each subfield's format: A gives a string, I(10) a uint and R a
        // double.
        Assert.Equal(new object[] { "CD", 2u, "GB100001.000", null, "V01X01", "BIN", 50.25, -1.75, 51.5, 1.5, "0A1B2C3D", "EDTN=4;UPDN=2" },
            catd.Select(sf => sf.GetValue()));

        // Empty variable-length subfields read back as missing, and those after them still line up.
        var first = records[0].Fields[1].SubFieldGroups[0];
        // Indices 3 and 10 are LFIL and CRCS; 6 to 9 are the four coordinates.
        Assert.All(new[] { 3, 6, 7, 8, 9, 10 }, i => Assert.False(first[i].HasValue));
        Assert.Equal("Exchange Set Catalog file", first[11].GetValue());

        // Leader, directory and fields as read give back the very bytes that were written.
        using var again = new MemoryStream();
        // The DDR is written first because the data records are laid out against its field
        // definitions.
        using (var w = new Iso8211Writer(again, Encoding.UTF8))
        {
            w.Write(ddr);
            foreach (var r in records)
                w.Write(r);
        }
        Assert.Equal(bytes, again.ToArray());
    }

    [Fact]
    public void CatdDdrBytesParseIntoTheirFieldDefinitions()
    {
        var ddr = DataDescriptiveRecordBuilder.Parse(CatdDdr);

        // The DDR leader is 'L', and 73 is the 24-byte leader plus three 16-byte directory entries
        // (a 4-character tag, 6-digit length and 6-digit position) plus the field terminator.
        Assert.Equal('L', ddr.Leader.LeaderIdentifier);
        Assert.Equal(9, ddr.Leader.FieldControlLength);
        Assert.Equal(73, ddr.Leader.BaseAddressOfFieldArea);
        Assert.Equal(new[] { "0000", "0001", "CATD" }, ddr.Directory.Select(d => d.FieldTag));
        // The CATD field starts 67 bytes into the field area and is 122 bytes long.
        Assert.Equal(new[] { 67, 122 }, new[] { ddr.Directory[2].FieldPosition, ddr.Directory[2].FieldLength });
        // The file control field lists tag pairs, here 0001 followed by CATD.
        Assert.Equal("0001CATD", ((FileControlField)ddr.Fields.GetFieldByTag("0000")).ListOfFieldTagPairs);

        var id = (DataDescriptiveField)ddr.Fields.GetFieldByTag("0001");
        Assert.Equal(DataStructureCode.Single, id.DataStructureCode);
        var idSfd = Assert.Single(id.SubFieldDefinitions);
        // The 0001 field has a single subfield with no tag, read as a fixed 5-character
        // implicit-point integer.
        Assert.Equal(("", FormatTypeCode.ImplicitPoint, 5), (idSfd.Tag, idSfd.FormatTypeCode, idSfd.SubFieldWidth));

        var catd = (DataDescriptiveField)ddr.Fields.GetFieldByTag("CATD");
        Assert.Equal("Catalogue Directory Field", catd.DataFieldName);
        Assert.Equal((DataStructureCode.Linear, DataTypeCode.Mixed), (catd.DataStructureCode, catd.DataTypeCode));
        Assert.Equal(CatdTags, catd.SubFieldDefinitions.Select(s => s.Tag));
        // "(A(2),I(10),3A,A(3),4R,2A)": repeat counts give one definition per subfield.
        Assert.Equal(new[] { "A(2)", "I(10)", "A", "A", "A", "A(3)", "R", "R", "R", "R", "A", "A" }, catd.SubFieldDefinitions.Select(s => s.Format));
        // Width 0 means a variable-length subfield that ends at a unit terminator.
        Assert.Equal(new[] { 2, 10, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0 }, catd.SubFieldDefinitions.Select(s => s.SubFieldWidth));
        // Index 6 is SLAT, whose R format parses as an explicit-point real.
        Assert.Equal(FormatTypeCode.ExplicitPoint, catd.SubFieldDefinitions[6].FormatTypeCode);

        // Written back, the record is byte for byte the input.
        using var ms = new MemoryStream();
        // The writer must put the parsed DDR back byte for byte, including the directory widths
        // and the terminators.
        using (var w = new Iso8211Writer(ms, Encoding.UTF8))
            w.Write(ddr);
        Assert.Equal(CatdDdr, ms.ToArray());
    }

    [Fact]
    public void DirectoryEntriesFollowTheEntryMapWidths()
    {
        // DDRNew's entry map gives 3-digit lengths and 4-digit positions instead of 6 and 6.
        var ddr = DataDescriptiveRecordBuilder.Parse(CatdDdrNew);

        // The entry map sets how wide each directory entry's length, position and tag are; the
        // directory is parsed with these widths rather than the 6-and-6 of CatdDdr.
        Assert.Equal((3, 4, 4), (ddr.Leader.EntryMap.SizeOfLengthField, ddr.Leader.EntryMap.SizeOfPositionField, ddr.Leader.EntryMap.SizeOfTagField));
        Assert.Equal(new[] { (0, 19), (19, 44), (63, 120) }, ddr.Directory.Select(d => (d.FieldPosition, d.FieldLength)));
        Assert.Equal("Catalog Directory field", ((DataDescriptiveField)ddr.Fields.GetFieldByTag("CATD")).DataFieldName);
    }

    [Fact]
    public void RecordWithTwoLinearFieldsEndingInASingleFieldWritesBackByteForByte()
    {
        // AddEmptyRecord adds no 0001 field by itself, so here one is added last, after two CATD
        // fields.
        var ds = new Iso8211DatasetBuilder(DataDescriptiveRecordBuilder.Parse(CatdDdr));
        var drb = ds.AddEmptyRecord();
        drb.AddField("CATD").AddSubfield("RCNM", "CD").AddSubfield("RCID", 7u).AddSubfield("FILE", "A.TXT");
        drb.AddField("CATD").AddSubfield("RCNM", "CD").AddSubfield("RCID", 8u).AddSubfield("FILE", "B.TXT");
        // A 0001 field takes its single value directly, with no subfield tag.
        drb.AddField("0001", 9u);
        using var ms = new MemoryStream();
        using (var bw = new BinaryWriter(ms, Encoding.UTF8, true))
            ds.Write(bw);
        var bytes = ms.ToArray();

        using var again = new MemoryStream();
        using (var reader = new Iso8211Reader(new MemoryStream(bytes)))
        using (var w = new Iso8211Writer(again, Encoding.UTF8))
        {
            // The reader's DDR and its one record are written again; equal bytes mean the field
            // order, with 0001 last, survived the read.
            w.Write(reader.DataDescriptiveRecord);
            w.Write(reader.ReadDataRecord());
        }
        Assert.Equal(bytes, again.ToArray());
    }

    [Fact]
    public void VariableWidthImplicitPointSubfieldEndsWithAUnitTerminator()
    {
        // CATD with RCID as "I" instead of "I(10)", padded with blanks to keep the field length.
        var ddrBytes = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(CatdDdr).Replace("I(10)", "I    "));
        // A DataRecordBuilder is used without a dataset, so the DDR bytes are written to the
        // stream by hand before the record.
        var drb = new DataRecordBuilder(DataDescriptiveRecordBuilder.Parse(ddrBytes));
        drb.AddField("CATD").AddSubfield("RCNM", "CD").AddSubfield("RCID", 42u).AddSubfield("FILE", "A.TXT");
        using var ms = new MemoryStream();
        ms.Write(ddrBytes);
        using (var bw = new BinaryWriter(ms, Encoding.UTF8, true))
            drb.Write(bw);
        // The stream is rewound so the reader starts at the DDR.
        ms.Position = 0;

        using var reader = new Iso8211Reader(ms);
        var group = Assert.Single(Assert.Single(reader.ReadDataRecord().Fields).SubFieldGroups);
        // The variable-width RCID must end with a unit terminator; FILE reading back intact after
        // it shows that it did.
        Assert.Equal(new object[] { "CD", 42u, "A.TXT" }, group.Take(3).Select(sf => sf.GetValue()));
    }

    [Fact]
    public void RepeatedSubfieldGroupsReadBackAsSeparateGroups()
    {
        var ddr = DataDescriptiveRecordBuilder.Parse(CatdDdr);
        var ds = new Iso8211DatasetBuilder(ddr);
        // RepeatSubfields begins a second group of the same subfields inside the one CATD field.
        ds.AddEmptyRecord().AddField("CATD")
            .AddSubfield("RCNM", "CD").AddSubfield("RCID", 7u).AddSubfield("FILE", "A.TXT")
            .RepeatSubfields()
            .AddSubfield("RCNM", "CD").AddSubfield("RCID", 8u).AddSubfield("FILE", "B.TXT");
        using var ms = new MemoryStream();
        using (var bw = new BinaryWriter(ms, Encoding.UTF8, true))
            ds.Write(bw);
        ms.Position = 0;

        using var reader = new Iso8211Reader(ms);
        var field = Assert.Single(reader.ReadDataRecord().Fields);
        // Index 1 is RCID and index 2 is FILE within each group.
        Assert.Equal(new object[] { 7u, 8u }, field.SubFieldGroups.Select(g => g[1].GetValue()));
        Assert.Equal(new object[] { "A.TXT", "B.TXT" }, field.SubFieldGroups.Select(g => g[2].GetValue()));
        // The dataset held one record, so the next read returns null.
        Assert.Null(reader.ReadDataRecord());
    }
}
