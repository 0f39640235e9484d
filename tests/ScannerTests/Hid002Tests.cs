/*
 * Drives the 002 demo through Run002, which takes menu keys as newline-separated lines, and
 * optionally device text and a directory, and returns all printed text. Each test checks fragments
 * of that text. Tests append code= lines to Device to queue the barcodes that scans report, and
 * passing device: null makes loading the driver print ts_scan_init fail. Each test starts a fresh
 * run, so no state carries between tests.
 */
using Xunit;
using static ScannerTests.Scanner;

namespace ScannerTests
{
    /// <summary>002_dlldemo, the USB HID POS scanner: one test a job of ../shared/JOBS.md, then its error paths.</summary>
    public class Hid002Tests
    {
        [Fact]
        public void StartPrintsTheConnectedDeviceVersionTypeAndMenu()
        {
            // An empty input still prints start-up: the connection callback's device fields, the
            // version, and the menu through its final q entry.
            var output = Run002("");
            Assert.Contains("scan state:1\n---product name:P-NAME, 6, 30\n---product id:P-ID, 4, 30\n"
                + "---product date:P-DATE, 6, 30\n---custom name:C-NAME, 6, 30\n---custom id:C-ID, 4, 30\n"
                + "---custom date:C-DATE, 6, 30\n---firmware version:FW-V, 4, 30\n"
                + "---hardware version:HW-V, 4, 30\n---CPL SN:CPL-SN, 6, 30\nts scan ver:ts_scan stand-in 1.0 [7]\n", output);
            Assert.Contains("z: NFC写扇区(BLOCK)数据\nq:退出\n", output);
        }

        [Fact]
        public void ScanningDecodesTheCodesInOrderWhileEnabled()
        {
            // t disables scanning, so the first read is refused, and s enables it. cnt counts
            // decodes, so the six-character CODE-1 and CODE-2 come as counts 1 and 2. u prints the
            // decoder state between steps.
            var output = Run002("t\n1\nu\ns\n1\nu\n1\n1\nu\n2\nu\n", Device + "code=CODE-1\ncode=CODE-2\n");
            Assert.Contains("The device disables code scanning\nscan device is idle \n", output);
            Assert.Contains("len:8000\nscan data len:6,cnt:1\nCODE-1\nscan device is idle \n", output);
            Assert.Contains("scan data len:6,cnt:2\nCODE-2\nscan device is decoding \n", output);
            Assert.EndsWith("scan device is idle \n\n", output);
        }

        [Fact]
        public void DeviceInformationComesFromTheConnectedScanner()
        {
            // Keys 3 to 6 read four fields from the scanner. After c releases the driver, the
            // serial read is empty with status -1.
            var output = Run002("3\n4\n5\n6\nc\n3\n");
            Assert.Contains("SN:P-ID, 4, 24\nNAME:P-NAME, 6, 24\nFVER:FW-V, 4, 24\nCPL SN:CPL-SN, 6, 24\n", output);
            Assert.EndsWith("scan state:0\nSN:, -1, 24\n", output);
        }

        [Fact]
        public void KeyboardWedgeKeepsDecodesFromTheCallback()
        {
            // 8 turns the keyboard wedge on, so TYPED never reaches the output. 7 turns it off,
            // and REPORTED, eight characters, arrives as count 1 because the wedged code was not
            // counted.
            var output = Run002("8\n1\n7\n1\n", Device + "code=TYPED\ncode=REPORTED\n");
            Assert.Contains("Enable kbw\ndisenable kbw\n", output);
            Assert.DoesNotContain("TYPED", output);
            Assert.Contains("scan data len:8,cnt:1\nREPORTED\n", output);
        }

        [Fact]
        public void UserDataIsReadBackAsWritten()
        {
            // a reads the user area before and after 9 writes it: 0 bytes at first, then 2048
            // bytes, each printed as 5 and a space.
            var output = Run002("a\n9\na\n");
            Assert.Contains(" ,ReadLen:0\n", output);
            Assert.Contains(" ,WriteLen: 2048\n", output);
            Assert.Contains(string.Concat(Enumerable.Repeat("5 ", 2048)) + " ,ReadLen:2048\n", output);
        }

        [Fact]
        public void DriverResourcesReleaseAndLoadTheDriver()
        {
            // c releases the driver, so r reports disconnect, and b loads it again with state 1.
            // With no device, loading fails and r stays disconnected.
            var output = Run002("c\nr\nb\nr\n");
            Assert.Contains("scan state:0\nscan device is disconnect\nscan state:1\n", output);
            Assert.EndsWith("scan device is ok\n", output);
            Assert.Contains("ts_scan_init fail\nscan device is disconnect\n", Run002("b\nr\n", device: null));
        }

        [Fact]
        public void LightModeIsKept()
        {
            // e, f and d set light modes 1, 2 and 0, and g reads each back. After c, setting mode
            // 0 fails.
            var output = Run002("e\ng\nf\ng\nd\ng\nc\nd\n");
            Assert.Contains("light mode 1\nlight mode 2\nlight mode 0\n", output);
            Assert.EndsWith("light mode 0 fail\n", output);
        }

        [Fact]
        public void BeeperPlaysOnlyOnAConnectedScanner()
        {
            var output = Run002("h\ni\nc\nh\n");
            Assert.Contains("#\nscan state:0\nbeep -1\n", output);
        }

        [Fact]
        public void VoiceSendsTheWaveFileAndFailsOnAnyOtherFile()
        {
            // A ten-character non-wave test_round.wav prints size 10 and fails playback.
            Assert.Contains("ts_scan_play_voice succ", Run002("j\n"));
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "test_round.wav"), "not a wave");
            Assert.Contains("file size:10\nts_scan_play_voice fail!!!", Run002("j\n", Device, dir));
        }

        [Fact]
        public void OneScanTimeIsReadBackInMilliseconds()
        {
            var output = Run002("k\nl\nc\nk\n");
            Assert.Contains("set one scan time ok\nget one scan time 5000ms\n", output);
            Assert.EndsWith("set one scan time fall\n", output);
        }

        [Fact]
        public void PrefixAndSuffixAreKeptAndFrameEachCode()
        {
            // Prefix and suffix read back as hex 41 42 and 51 52, ASCII AB and QR, so MID is
            // reported as ABMIDQR, 2 + 3 + 2 = 7 long.
            var output = Run002("n\nm\nn\no\np\n1\n", Device + "code=MID\n");
            Assert.Contains("get prefix fail\n", output);
            Assert.Contains("ts_scan_set_Prefix ok\nget prefix=41 42 \n", output);
            Assert.Contains("ts_scan_set_Suffix ok\nget suffix=51 52 \n", output);
            Assert.Contains("scan data len:7,cnt:1\nABMIDQR\n", output);
        }

        [Fact]
        public void ConnectionIsOkWhileTheDriverIsLoaded()
        {
            Assert.Contains("#\nscan device is ok\nscan state:0\nscan device is disconnect\n", Run002("r\nc\nr\n"));
        }

        [Fact]
        public void NfcSettingsAreKeptAndKeysCheckedAgainstTheCard()
        {
            // Under x, abc is rejected, and id format 5, data format 2 and 64 blocks fail. Option
            // 8 changes the card key. Change 2 fails until option 7 sets key B. After option 6
            // sets key A, changes 0 and 1 succeed, but repeating change 0 fails.
            var output = Run002("x\nabc\nx\n1\n1\nx\n2\n5\nx\n3\n2\nx\n4\n64\nx\n5\n1\nx\n8\n2\nx\n7\n2\nx\n8\n2\n"
                + "x\n5\n0\nx\n6\n1\nx\n8\n0\nx\n8\n1\nx\n8\n0\n");
            Assert.Contains("8:修改密钥\n无效指令\n", output);
            Assert.Contains("set work mode:1 succ", output);
            Assert.Contains("ts_scan_set_nfc_id_format5: FAIL!!!", output);
            Assert.Contains("ts_scan_set_nfc_data_format2: FAIL!!!", output);
            Assert.Contains("ts_scan_set_nfc_block_num64: FAIL!!!", output);
            Assert.Contains("set key type1: succ\n", output);
            Assert.Contains("0:修改密钥A为Key1, 1:修改密钥A为Key2, 2:同时修改密钥A为Key1,B为Key2\nts_scan_nfc_change_mf1_key 2: FAIL!!!\n", output);
            Assert.Contains("set key b2: succ\n", output);
            Assert.Contains("set change m=Mifere key 2: succ\n", output);
            Assert.Contains("set key a1: succ\n", output);
            Assert.Contains("set change m=Mifere key 0: succ\n", output);
            Assert.Contains("set change m=Mifere key 1: succ\n", output);
            Assert.EndsWith("ts_scan_nfc_change_mf1_key 0: FAIL!!!\n", output);
        }

        [Fact]
        public void NfcReadGivesTheIdInItsFormatAndTheBlockBehindTheKey()
        {
            // With id format 3, the id reads as 12345678. A block read before any key is set
            // fails.
            Assert.Equal("12345678", ReadData(Run002("x\n2\n3\ny\n0\n")));
            Assert.EndsWith("ts_scan_nfc_cmd_read_data FAIL!!!\n", Run002("y\n1\n"));
        }

        [Fact]
        public void NfcBlockWriteWritesTheGroupBehindTheKey()
        {
            // z 3 fails before a key is set. After key A 2, group 4 is refused with the 1~3 prompt
            // and group 3 is accepted. Data format 1 then shows 99 sixteen times.
            var output = Run002("z\n3\nx\n6\n2\nz\n4\nz\n3\nx\n3\n1\ny\n1\n");
            Assert.Contains("请输入写入块数据组\nts_scan_nfc_block_data_write FAIL!!!\n", output);
            Assert.Contains("请输入写入块数据组 1~3\n请输入写入块数据组\nset write group:3\n", output);
            Assert.Equal(string.Concat(Enumerable.Repeat("99", 16)), ReadData(output));
        }
    }
}
