/*
 * Checks the settings round trip against the program's own settings file, and IniCtrl's line
 * editing against a file of its own. Each test class deletes its file in its constructor, which
 * xUnit runs before every test, so each test starts with no file.
 */
using System;
using System.IO;
using SYRIREL;
using Xunit;

// Every test but IniCtrl's uses the one settings file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SensorShowEthernet.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The file that new IniCtrl("") and so every iniFile reads and writes.
        /// </summary>
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SensorShowEthernet.ini");

        public SettingsTests()
        {
            File.Delete(IniPath);
        }

        [Fact]
        public void Form1LoadsTheFileAndStoresEverySettingOnClosing()
        {
            File.WriteAllLines(IniPath, new[] { "[CONNECT]", "port=1234", "[GRAPH]", "divX=7" });
            using (Form1 form = new Form1())
            {
                // Show raises Load, which reads the file; Close raises FormClosing, which writes
                // every setting back.
                form.Show();
                form.Close();
            }

            IniCtrl stored = new IniCtrl(IniPath);
            Assert.Equal("1234", stored.GetIniString("CONNECT", "port", null));
            Assert.Equal("7", stored.GetIniString("GRAPH", "divX", null));
            // Sections the file lacked come back as their DEF_ values, so closing stored the
            // defaults too.
            Assert.Equal(iniFile.DEF_MSR, stored.GetIniString("MSR", "measureTime", null));
            Assert.Equal(iniFile.DEF_BOARD_TINT, stored.GetIniString("BOARD_VALUE", "board_tint", null));
        }

        [Fact]
        public void ReadIniFileReadsEverySectionAndNamesTheSettingThatFails()
        {
            // There is no GRAPH section, yet reading succeeds, so a missing key does not count as
            // a failure.
            File.WriteAllLines(IniPath, new[] { "[CONNECT]", "IP=127.0.0.1", "[MSR]", "average=8", "[BOARD_VALUE]", "board_tint=42" });
            iniFile ini = new iniFile();
            Assert.True(ini.ReadIniFile());
            Assert.Equal("127.0.0.1", ini.strIP);
            Assert.Equal(8u, ini.numAve);
            Assert.Equal(42, ini.numBoardTInt);
            Assert.Equal(iniFile.MSG_ERR_NONE, ini.strErrMsg);

            // The same object reads again: a port that is not a number fails the read, and
            // strErrMsg names the port.
            File.WriteAllLines(IniPath, new[] { "[CONNECT]", "port=abc" });
            Assert.False(ini.ReadIniFile());
            Assert.Equal(iniFile.MSG_ERR_PORT, ini.strErrMsg);
        }

        [Fact]
        public void WriteIniFileStoresWhatReadIniFileGivesBack()
        {
            iniFile ini = new iniFile();
            // Starts from the defaults so only the changed entries differ; numGraphMin[0] is left
            // alone and reads back as 10000.
            ini.InitializeIniFile();
            ini.numMsrInterval = 500;
            ini.numGraphXTime = 1.25;
            ini.numGraphMin[1] = 7;
            ini.blGraphDisplay[5] = false;
            ini.numGraphGreen[2] = 128;
            ini.strBoardSubnet = "255.255.0.0";
            Assert.True(ini.WriteIniFile());

            iniFile read = new iniFile();
            Assert.True(read.ReadIniFile());
            Assert.Equal(500u, read.numMsrInterval);
            Assert.Equal(1.25, read.numGraphXTime);
            Assert.Equal(new uint[] { 10000, 7 }, read.numGraphMin);
            Assert.Equal(new[] { true, true, true, true, true, false }, read.blGraphDisplay);
            Assert.Equal(new[] { 0, 255, 128, 255, 255, 0 }, read.numGraphGreen);
            Assert.Equal("255.255.0.0", read.strBoardSubnet);
        }

        [Fact]
        public void InitializeIniFileBringsBackTheDefaults()
        {
            iniFile ini = new iniFile();
            // Changes a number, a flag, an array element and a string, for InitializeIniFile to
            // restore.
            ini.numPort = 1;
            ini.blLogCheck = true;
            ini.numGraphBlue[3] = 0;
            ini.strBoardGateway = "";
            Assert.True(ini.InitializeIniFile());
            Assert.Equal(3780u, ini.numPort);
            Assert.False(ini.blLogCheck);
            Assert.Equal(255, ini.numGraphBlue[3]);
            Assert.Equal(iniFile.DEF_BOARD_GATEWAY, ini.strBoardGateway);
        }
    }

    public class IniCtrlTests
    {
        private static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IniCtrlTests.ini");

        public IniCtrlTests()
        {
            File.Delete(path);
        }

        [Fact]
        public void GetIniStringGivesTheDefaultForAMissingFileSectionOrKey()
        {
            IniCtrl ini = new IniCtrl(path);
            Assert.Equal("d", ini.GetIniString("A", "k", "d"));

            // A lower-case section and a spaced, upper-case key still match, and the value comes
            // back trimmed; x sits under B, so A has no x.
            File.WriteAllLines(path, new[] { "[a]", " K = v ", "[B]", "x=1" });
            Assert.Equal("v", ini.GetIniString("A", "k", "d"));
            Assert.Equal("d", ini.GetIniString("A", "x", "d"));
            Assert.Equal("d", ini.GetIniString("C", "k", "d"));
        }

        [Fact]
        public void SetIniStringReplacesInPlaceAndAddsWhatIsMissing()
        {
            // Traced: k keeps its "k=" and gets new; added goes after other=1, the last non-blank
            // line of A, so it lands before the blank line; B is empty, so x follows its header; C
            // is missing, so it and y are appended.
            File.WriteAllLines(path, new[] { "; note", "[A]", "k=old", "other=1", "", "[B]" });
            IniCtrl ini = new IniCtrl(path);
            ini.SetIniString("a", "K", "new");
            ini.SetIniString("A", "added", "2");
            ini.SetIniString("B", "x", "1");
            ini.SetIniString("C", "y", "3");
            Assert.Equal(new[] { "; note", "[A]", "k=new", "other=1", "added=2", "", "[B]", "x=1", "[C]", "y=3" }, File.ReadAllLines(path));
        }
    }
}
