/*
 * Drives the 001 serial-port demo through Run001, which takes the same inputs as Run002 and
 * returns the printed text. Most jobs need the port open, so tests prepend Open. Many tests also
 * press a key once before opening to check its failure print. Menu letters differ from 002: 6 and
 * 7 start and stop decoding, x 8 sets the NFC write group and writes, and x 9 changes the card
 * key.
 */
using Xunit;
using static ScannerTests.Scanner;

namespace ScannerTests
{
    /// <summary>001_dlldemo, the scanner on a serial port: one test a job of ../shared/JOBS.md, then its error paths.</summary>
    public class Uart001Tests
    {
        // key 1 with the device file's port and a standard baud rate
        const string Open = "1\n4\n9600\n";

        [Fact]
        public void StartPrintsVersionModeAndMenu()
        {
            var output = Run001("");
            Assert.Contains("tt scan ver:ts_scan stand-in 1.0\nset nor mode\n", output);
            Assert.Contains("z: 查询设备是否在解码中\nq:退出\n", output);
        }

        [Fact]
        public void SerialPortOpensOnlyTheScannersPortAndTellsItsState()
        {
            // Port 5 is not the device's port 4, so opening it fails and 3 reports closed. After
            // Open, 2 closes the port and a second close fails.
            var output = Run001("1\n5\n9600\n3\n" + Open + "3\n2\n3\n2\n");
            Assert.Contains("ts_scan_uart_open FAIL!!!\nuart is close\n", output);
            Assert.Contains("uart open ok\nuart is open\n", output);
            Assert.Contains("uart close ok\nuart is close\nts_scan_uart_close FAIL!!!\n", output);
        }

        [Fact]
        public void StateCallbackPrintsTheDetailsOnConnect()
        {
            // The state callback prints state 1 and the device fields before the open
            // confirmation, and state 0 before the close confirmation.
            var output = Run001(Open + "2\n");
            Assert.Contains("scan state:1\n---product name:P-NAME, 6, 30\n---product id:P-ID, 4, 30\n"
                + "---product date:P-DATE, 6, 30\n---custom name:C-NAME, 6, 30\n---custom id:C-ID, 4, 30\n"
                + "---custom date:C-DATE, 6, 30\n---firmware version:FW-V, 4, 30\n"
                + "---hardware version:HW-V, 4, 30\n---CPL SN:CPL-SN, 6, 30\nuart open ok\n", output);
            Assert.Contains("scan state:0\nuart close ok\n", output);
        }

        [Fact]
        public void Rs485PollDecodesOnlyAtTheScannersAddress()
        {
            // Key 4 polls the scanner's RS485 address and gets RN-1, four characters, as count 1.
            // Key 5 fails at another address, so RN-2 never appears.
            var output = Run001(Open + "4\n5\n", Device + "code=RN-1\ncode=RN-2\n");
            Assert.Contains("scan data len:4,cnt:1\nRN-1\nok", output);
            Assert.Contains("ts_scan_get_fixe_rn_add_decode_data FAIL add:65040!!!", output);
            Assert.DoesNotContain("RN-2", output);
        }

        [Fact]
        public void ScanningDecodesTheCodesInOrderWhileEnabled()
        {
            // w disables scanning, so the first start fails, and v enables it. Each 6 starts a
            // decode and z prints the state. It is idle after CODE-1, decoding after two starts in
            // a row, and idle again once 7 stops it.
            var output = Run001(Open + "w\n6\nv\n6\nz\n6\n6\nz\n7\nz\n", Device + "code=CODE-1\ncode=CODE-2\n");
            Assert.Contains("The device disables code scanning\nts_scan_decode_start FAIL!!!\n", output);
            Assert.Contains("scan data len:6,cnt:1\nCODE-1\nstart\nscan device is idle", output);
            Assert.Contains("scan data len:6,cnt:2\nCODE-2\nstart\nstart\nscan device is decoding", output);
            Assert.Contains("stop\nscan device is idle", output);
        }

        [Fact]
        public void DeviceInformationComesFromTheScannerOnceConnected()
        {
            // Before Open the serial read is empty with status -1. After Open, keys 8, 9, a and b
            // read the four fields.
            var output = Run001("8\n" + Open + "8\n9\na\nb\n");
            Assert.Contains("SN:, -1, 24\n", output);
            Assert.Contains("SN:P-ID, 4, 24\nNAME:P-NAME, 6, 24\nFVER:FW-V, 4, 24\nCPL SN:CPL-SN, 6, 24\n", output);
        }

        [Fact]
        public void UserDataIsReadBackAsWritten()
        {
            // d reads the user area before and after c writes 2048 bytes of 5.
            var output = Run001(Open + "d\nc\nd\n");
            Assert.Contains(" ,ReadLen:0\n", output);
            Assert.Contains(" ,WriteLen: 2048\n", output);
            Assert.Contains(string.Concat(Enumerable.Repeat("5 ", 2048)) + " ,ReadLen:2048\n", output);
        }

        [Fact]
        public void DriverResourcesReleaseAndLoadTheDriver()
        {
            // f releases the driver, so u reports disconnect and the next Open fails. e reloads
            // it, after which Open and u succeed.
            var output = Run001(Open + "f\nu\n" + Open + "e\n" + Open + "u\n");
            Assert.Contains("scan state:0\nscan device is disconnect\n", output);
            Assert.Contains("ts_scan_uart_open FAIL!!!\n", output);
            Assert.EndsWith("uart open ok\nscan device is ok\n", output);
        }

        [Fact]
        public void LightModeIsKept()
        {
            // g fails before Open. Then h, i and g set modes 1, 2 and 0, each read back by j.
            var output = Run001("g\n" + Open + "h\nj\ni\nj\ng\nj\n");
            Assert.Contains("light mode 0 fail\n", output);
            Assert.Contains("light mode 1\nlight mode 2\nlight mode 0\n", output);
        }

        [Fact]
        public void BeeperPlaysOnlyOnAConnectedScanner()
        {
            // k reports -1 before Open. Afterwards k and l print nothing more, so the output ends
            // with the open confirmation.
            var output = Run001("k\n" + Open + "k\nl\n");
            Assert.Contains("beep -1\n", output);
            Assert.EndsWith("uart open ok\n", output);
        }

        [Fact]
        public void VoiceSendsTheWaveFileAndFailsOnAnyOtherFile()
        {
            // As in the 002 test, a ten-character non-wave file prints size 10 and fails playback.
            Assert.Contains("ts_scan_play_voice succ", Run001(Open + "m\n"));
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "test_round.wav"), "not a wave");
            Assert.Contains("file size:10\nts_scan_play_voice fail!!!", Run001(Open + "m\n", Device, dir));
        }

        [Fact]
        public void OneScanTimeIsReadBackInMilliseconds()
        {
            // n fails before Open. After Open, n sets the time and o reads back 5000 ms.
            var output = Run001("n\n" + Open + "n\no\n");
            Assert.Contains("set one scan time fall\n", output);
            Assert.Contains("set one scan time ok\nget one scan time 5000ms\n", output);
        }

        [Fact]
        public void PrefixAndSuffixAreKeptAndFrameEachCode()
        {
            // r fails before p sets a prefix. p and s set AB and QR (hex 41 42 and 51 52), read
            // back by r and t. Key 6 then reports MID framed as ABMIDQR, seven characters.
            var output = Run001(Open + "r\np\nr\ns\nt\n6\n", Device + "code=MID\n");
            Assert.Contains("get prefix fail\n", output);
            Assert.Contains("ts_scan_set_Prefix ok\nget prefix=41 42 \n", output);
            Assert.Contains("ts_scan_set_Suffix ok\nget suffix=51 52 \n", output);
            Assert.Contains("scan data len:7,cnt:1\nABMIDQR\n", output);
        }

        [Fact]
        public void ConnectionFollowsTheSerialPort()
        {
            // u reports disconnect before Open and is followed directly by key 1's port prompt.
            // After Open it reports ok.
            var output = Run001("u\n" + Open + "u\n");
            Assert.Contains("scan device is disconnect\n请输入串口号\n", output);
            Assert.EndsWith("uart open ok\nscan device is ok\n", output);
        }

        [Fact]
        public void NfcSettingsAreKeptAndKeysCheckedAgainstTheCard()
        {
            // abc is rejected at the work mode prompt. Option 8 fails on group 1 before option 7
            // sets key B. After that, group 4 is refused with the 1~3 prompt and group 2 succeeds.
            // With key type 0 and key A 1, group 3 succeeds. After option 9's change 1, the final
            // write of group 1 fails.
            var output = Run001(Open + "x\n1\nabc\nx\n1\n1\nx\n2\n5\nx\n3\n2\nx\n4\n64\nx\n5\n1\nx\n8\n1\nx\n7\n2\nx\n8\n4\nx\n8\n2\n"
                + "x\n9\n2\nx\n5\n0\nx\n6\n1\nx\n8\n3\nx\n9\n1\nx\n8\n1\n");
            Assert.Contains("请输入NFC工作模式\n\n无效指令\n", output);
            Assert.Contains("set work mode:1 succ", output);
            Assert.Contains("ts_scan_set_nfc_id_format5: FAIL!!!", output);
            Assert.Contains("ts_scan_set_nfc_data_format2: FAIL!!!", output);
            Assert.Contains("ts_scan_set_nfc_block_num64: FAIL!!!", output);
            Assert.Contains("set key type1: succ\n", output);
            Assert.Contains("ts_scan_nfc_block_data_write FAIL!!!\n", output);
            Assert.Contains("set key b2: succ\n", output);
            Assert.Contains("请输入写入块数据组 1~3\n", output);
            Assert.DoesNotContain("set write group:4", output);
            Assert.Contains("set write group:2\n", output);
            Assert.Contains("set change m=Mifere key 2: succ\n", output);
            Assert.Contains("set key a1: succ\n", output);
            Assert.Contains("set write group:3\n", output);
            Assert.Contains("set change m=Mifere key 1: succ\n", output);
            Assert.EndsWith("ts_scan_nfc_block_data_write FAIL!!!\n", output);
        }

        [Fact]
        public void NfcReadGivesTheIdInItsFormatAndTheBlockBehindTheKey()
        {
            // The card id 305419896 is 0x12345678, printed in decimal by default and by id format
            // 4 with its bytes reversed as 78563412. A block read fails before any key is set.
            // With key A 2, group 1 and data format 1, the block reads as 16 bytes, 11 to FF in
            // hex.
            Assert.Equal("305419896", ReadData(Run001(Open + "y\n0\n")));
            Assert.Equal("78563412", ReadData(Run001(Open + "x\n2\n4\ny\n0\n")));
            Assert.EndsWith("ts_scan_nfc_cmd_read_data FAIL!!!\n", Run001(Open + "y\n1\n"));
            Assert.Equal("11223344556677889900AABBCCDDEEFF", ReadData(Run001(Open + "x\n6\n2\nx\n8\n1\nx\n3\n1\ny\n1\n")));
        }
    }
}
