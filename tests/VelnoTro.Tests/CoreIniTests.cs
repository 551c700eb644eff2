/*
 * Tests cIni's cached INI access and UFormat's UU encoding. Every cIni on one path shares the same
 * in-memory contents: writes are seen by new instances at once but reach the file only on Commit,
 * Reset drops what was not committed, and DropFromCache makes the next instance read the disk.
 * Section and key names match without regard to case while keeping the spelling of the file, a
 * missing file reads as empty, and a file changed on the disk is read again with no call needed.
 * Each test works in its own temporary folder.
 */
using System;
using System.IO;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    public class CoreIniTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets a fresh folder, created in the
        /// constructor and removed with its contents in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ini_" + Guid.NewGuid().ToString("N"));

        public CoreIniTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void WritesAreSharedBetweenInstancesAndReachTheDiskOnCommit()
        {
            string file = Path.Combine(_folder, "JobFile.ini");
            new cIni(file).WriteValue("HEADER", "module", "poverty");

            Assert.Equal("poverty", new cIni(file).ReadValue("HEADER", "module", ""));
            // Nothing is on the disk yet, so the read above came from the shared in-memory copy.
            Assert.False(File.Exists(file));

            new cIni(file).Commit();
            // Without dropping the cached copy the next read could come from memory, so this read
            // proves that Commit wrote the file.
            cIni.DropFromCache(file);
            Assert.Equal("poverty", new cIni(file).ReadValue("HEADER", "module", ""));
            Assert.Contains("module=poverty", File.ReadAllText(file));
        }

        [Fact]
        public void ResetDropsWritesNotYetCommitted()
        {
            string file = Path.Combine(_folder, "velnotro.ini");
            File.WriteAllText(file, "[OPTIONS]\nLanguage3=ENG\n");
            new cIni(file).WriteValue("OPTIONS", "Language3", "RUS");

            cIni.Reset();

            Assert.Equal("ENG", new cIni(file).ReadValue("OPTIONS", "Language3", ""));
        }

        [Fact]
        public void SectionAndKeyNamesMatchWithoutCase()
        {
            string file = Path.Combine(_folder, "velnotro_tree.ini");
            File.WriteAllText(file, "[POVERTY_TREE]\nROOT=t1 t2\n");
            var ini = new cIni(file);

            Assert.Equal("t1 t2", ini.ReadValue("poverty_tree", "root", ""));
            ini.WriteValue("Poverty_Tree", "Root", "t3");
            // The names come back as the file spells them, not as the later write spelled them.
            Assert.Equal(new[] { "POVERTY_TREE" }, ini.ReadSections());
            Assert.Equal(new[] { "ROOT" }, ini.ReadKeys("poverty_TREE"));
            Assert.Equal("t3", ini.ReadValue("POVERTY_TREE", "ROOT", ""));
        }

        [Fact]
        public void AMissingFileReadsAsEmpty()
        {
            var ini = new cIni(Path.Combine(_folder, "none.ini"));

            Assert.Equal("default", ini.ReadValue("HEADER", "module", "default"));
            Assert.Empty(ini.ReadSections());
            // An absent section gives null from ReadKeys, while ReadSections gives an empty list.
            Assert.Null(ini.ReadKeys("HEADER"));
        }

        [Fact]
        public void AFileChangedOnTheDiskIsReadAgain()
        {
            string file = Path.Combine(_folder, "TablesList.velnotro");
            File.WriteAllText(file, "[POVERTY_T1]\nResultCode=1\n");
            Assert.Equal("1", new cIni(file).ReadValue("POVERTY_T1", "ResultCode", ""));

            // No cache call comes between the two reads, so cIni has to notice the change on the
            // disk by itself.
            File.WriteAllText(file, "[POVERTY_T1]\nResultCode=0\nfile1=t1.txt\n");

            Assert.Equal("0", new cIni(file).ReadValue("POVERTY_T1", "ResultCode", ""));
        }

        [Fact]
        public void AProjectValueSurvivesTheUUEncoding()
        {
            // The value holds spaces, a tab, a non-ASCII letter and more than 60 characters, all
            // of which must survive the round trip.
            string path = "C:\\Survey data\\Households 2010 (Ümraniye).dta\twave=2 " + new string('x', 60);

            string encoded = UFormat.UUEncode(path);

            Assert.DoesNotMatch(@"\s", encoded);
            Assert.Equal(path, UFormat.UUDecode(encoded));
            Assert.Equal("", UFormat.UUDecode(UFormat.UUEncode("")));
            Assert.Throws<FormatException>(() => UFormat.UUDecode("abc{"));
        }
    }
}
