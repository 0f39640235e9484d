/*
 * Runs one of two built demo programs under mono as a child process, gives it a fresh temporary
 * device file through TS_SCAN_DEVICE, types the given keys followed by q, and returns what it
 * printed with line endings normalized. Run001 and Run002 both go through Run, and ReadData turns
 * printed byte lines back into text.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ScannerTests
{
    /// <summary>
    /// Starts a built program under Mono as the README does, with a device file of its own for the
    /// stand-in scanner, types the keys and returns what the program printed.
    /// </summary>
    static class Scanner
    {
        /// <summary>
        /// Climbs five directories above the test output folder; program paths and the default
        /// working directory are resolved against this.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

        /// <summary>
        /// Default device contents: one key=value pair a line, each ending in a newline.
        /// </summary>
        public const string Device = "product_name=P-NAME\nproduct_id=P-ID\nproduct_date=P-DATE\n"
            + "custom_name=C-NAME\ncustom_id=C-ID\ncustom_date=C-DATE\nhardware_version=HW-V\n"
            + "firmware_version=FW-V\ncomplex_sn=CPL-SN\nproduct_type=7\nport=4\naddress=0x0001\n"
            + "card_id=12 34 56 78\ncard_key=FF FF FF FF FF FF FF FF FF FF FF FF\n";

        public static string Run001(string keys, string device = Device, string dir = null) => Run("001_dlldemo", keys, device, dir);

        public static string Run002(string keys, string device = Device, string dir = null) => Run("002_dlldemo", keys, device, dir);

        static string Run(string program, string keys, string device, string dir)
        {
            // A new GUID name per run keeps concurrent runs from sharing one device file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // With a null device no file is written, yet the variable still names the path.
            if (device != null) File.WriteAllText(file, device);
            var start = new ProcessStartInfo("mono", Path.Combine(Root, program, "bin/Debug/net48", program + ".exe"))
            {
                WorkingDirectory = dir ?? Root,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.Environment["MONO_IOMAP"] = "all";
            start.Environment["TS_SCAN_DEVICE"] = file;
            start.Environment["LANG"] = "C.UTF-8";
            using var process = Process.Start(start);
            // Reading starts before input is written, so a full output pipe cannot stall the
            // child.
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(keys + "q\n");
            process.StandardInput.Close();
            // Waits up to 30 seconds; the temp file is deleted before the assert, so it is removed
            // even when the program hangs and is killed.
            bool quit = process.WaitForExit(30000);
            if (!quit) process.Kill();
            File.Delete(file);
            Assert.True(quit, program + " did not quit on q");
            return output.Result.Replace("\r\n", "\n");
        }

        /// <summary>The bytes that key y printed, one "0x.." a line, as text.</summary>
        public static string ReadData(string output) => string.Concat(Regex.Matches(output, "^0x([0-9a-f]+) $", RegexOptions.Multiline)
            .Select(m => (char)Convert.ToByte(m.Groups[1].Value, 16)));
    }
}
