/*
 * Tests run the installer against a throwaway directory under the temp path and read the host's
 * drivers.ini back through IniFile. Each test writes a Chemstation.ini with a [PCS] section and
 * points the installer's WinDir parameter at that directory. The Path and Rev keys in that section
 * decide whether Install registers the driver or throws with a message. Dispose removes the whole
 * directory after every test. The last test checks IniFile alone: lookups that ignore case, and
 * writes that leave the other lines as they were.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using GaldaRex;
using Xunit;

namespace Brinonex.Tests
{
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so every test gets
        /// its own Guid-named root. The recursive delete takes the host tree and the ini files with
        /// it.
        /// </summary>
        public void Dispose() { if (Directory.Exists(root)) Directory.Delete(root, true); }

        /// <summary>
        /// Expected whenever Rev parses but is below B.02.01-SR1; the refusal theory reuses it for
        /// four revisions.
        /// </summary>
        const string TooOld = "The installed Chemstation version does not match the system requirements. Minimum B.02.01-SR1 is needed for this software to run.";

        readonly string root = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The drivers.ini lies under the host directory that the Path key points at, not directly
        /// under root.
        /// </summary>
        string DriversIni { get { return Path.Combine(root, "host", "drivers", "GCI", "drivers.ini"); } }

        /// <summary>A host ini with the given PCS keys, and the installer with the parameters installutil passes.</summary>
        BrinonexElsInstaller Installer(string pcs)
        {
            // Builds the host tree that the rewritten Path value names.
            Directory.CreateDirectory(Path.Combine(root, "host", "drivers", "GCI"));
            // HOST in the test data becomes the absolute host path, so the InlineData strings stay
            // fixed while root changes with every test.
            File.WriteAllText(Path.Combine(root, "Chemstation.ini"), "[PCS]\r\n" + pcs.Replace("HOST", Path.Combine(root, "host")));
            BrinonexElsInstaller installer = new BrinonexElsInstaller();
            installer.Context = new InstallContext();
            installer.Context.Parameters["TargetDir"] = AppDomain.CurrentDomain.BaseDirectory;
            // WinDir is root with a trailing separator; Chemstation.ini was written there.
            installer.Context.Parameters["WinDir"] = root + "/";
            return installer;
        }

        [Fact]
        public void InstallRegistersTheDriverOnceAndUninstallBlanksIt()
        {
            // The first Install must write Driver1 with the adapter's PROGID and DetectorID ELS,
            // and set the count to 1.
            BrinonexElsInstaller installer = Installer("Path=HOST\r\nRev=B.02.01-SR2\r\n");
            installer.Install(new Hashtable());
            IniFile drivers = new IniFile(DriversIni);
            Assert.Equal(1, drivers.GetInteger("GLOBAL", "Drivers", 0));
            Assert.Equal("BrinonexElsCicAdapter.CSInterface", drivers.GetString("Driver1", "PROGID", ""));
            Assert.Equal("ELS", drivers.GetString("Driver1", "DetectorID", ""));
            // A second driver is added by hand so the rest of the test can check that the
            // installer leaves foreign entries alone.
            drivers.WriteString("Driver2", "Manufacturer", "Other");
            drivers.WriteString("GLOBAL", "Drivers", "2");
            // Installing again keeps the count at 2, so an existing Driver1 entry is found rather
            // than appended a second time.
            installer.Install(new Hashtable());
            Assert.Equal(2, drivers.GetInteger("GLOBAL", "Drivers", 0));
            // Uninstall blanks Driver1's values but keeps its section and the count, and Driver2
            // is untouched.
            installer.Uninstall(new Hashtable());
            Assert.Equal(2, drivers.GetInteger("GLOBAL", "Drivers", 0));
            Assert.Equal("", drivers.GetString("Driver1", "PROGID", "gone"));
            Assert.Equal("", drivers.GetString("Driver1", "Manufacturer", "gone"));
            Assert.Equal("Other", drivers.GetString("Driver2", "Manufacturer", ""));
            // With Driver1 blanked, a new install appends as entry 3 instead of reusing the empty
            // slot.
            installer.Install(new Hashtable());
            Assert.Equal(3, drivers.GetInteger("GLOBAL", "Drivers", 0));
            // An ini without Path must not make Uninstall throw.
            Installer("Rev=B.02.01-SR2\r\n").Uninstall(new Hashtable());
        }

        /// <summary>
        /// A missing Path gives "No Chemstation installed."; non-numeric or one-digit parts give
        /// the parse error. B.02.01 without -SR1 is too old, while B.02.1 fails to parse even
        /// though plain B.02 is accepted below.
        /// </summary>
        [Theory]
        [InlineData("Rev=B.02.01-SR2\r\n", "No Chemstation installed.")]
        [InlineData("Path=HOST\r\nRev=B.02.01\r\n", TooOld)]
        [InlineData("Path=HOST\r\nRev=B.02.00-SR1\r\n", TooOld)]
        [InlineData("Path=HOST\r\nRev=B.01.09\r\n", TooOld)]
        [InlineData("Path=HOST\r\nRev=A.09.01\r\n", TooOld)]
        [InlineData("Path=HOST\r\nRev=B.xx.01\r\n", "Error retrieving Chemstation version.")]
        [InlineData("Path=HOST\r\nRev=B.02.1\r\n", "Error retrieving Chemstation version.")]
        public void InstallRefusesWithItsMessage(string pcs, string message)
        {
            // Every refusal also leaves drivers.ini without a count, so GetInteger falls back to
            // 0.
            Exception e = Assert.ThrowsAny<Exception>(() => Installer(pcs).Install(new Hashtable()));
            Assert.Equal(message, e.Message);
            Assert.Equal(0, new IniFile(DriversIni).GetInteger("GLOBAL", "Drivers", 0));
        }

        /// <summary>
        /// Anything from B.02.01-SR1 upwards passes, and a later minor or major version needs no SR
        /// suffix. B.02 with no third part is also accepted.
        /// </summary>
        [Theory]
        [InlineData("B.02.01-SR1")]
        [InlineData("B.02.02")]
        [InlineData("B.03.00")]
        [InlineData("C.01.01")]
        [InlineData("B.02")]
        public void InstallAcceptsTheseVersions(string rev)
        {
            Installer("Path=HOST\r\nRev=" + rev + "\r\n").Install(new Hashtable());
            Assert.Equal(1, new IniFile(DriversIni).GetInteger("GLOBAL", "Drivers", 0));
        }

        [Fact]
        public void IniFileMatchesWithoutCaseAndKeepsTheRestOfTheFile()
        {
            // Before the file exists, both getters return the caller's default.
            Directory.CreateDirectory(root);
            string path = Path.Combine(root, "test.ini");
            IniFile ini = new IniFile(path);
            Assert.Equal("none", ini.GetString("a", "b", "none"));
            Assert.Equal(7, ini.GetInteger("a", "b", 7));
            File.WriteAllText(path, "; comment\r\n[First]\r\nKey = one\r\nCount=x\r\n\r\n[Second]\r\nKey=two\r\n");
            // The section and key match whatever their case, and the spaces around "=" are
            // trimmed, so "Key = one" reads as "one".
            Assert.Equal("one", ini.GetString("FIRST", "key", ""));
            // "x" is not an integer, so the default 5 comes back.
            Assert.Equal(5, ini.GetInteger("first", "count", 5));
            Assert.Equal("none", ini.GetString("First", "Other", "none"));
            ini.WriteString("first", "NEW", "3");
            ini.WriteString("Second", "key", "2");
            ini.WriteString("Third", "k", "v");
            // A new key goes at the end of its section, before the blank line. An existing key is
            // rewritten with the caller's casing, "key=2", and a new section is appended at the
            // end of the file. The comment and "Key = one" stay byte for byte.
            Assert.Equal("; comment\r\n[First]\r\nKey = one\r\nCount=x\r\nNEW=3\r\n\r\n[Second]\r\nkey=2\r\n[Third]\r\nk=v\r\n", File.ReadAllText(path));
            Assert.Equal(3, ini.GetInteger("First", "new", 0));
        }
    }
}
