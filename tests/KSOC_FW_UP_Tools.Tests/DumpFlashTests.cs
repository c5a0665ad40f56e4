/*
 * Drives the Dump Flash tab on a simulated board through TestWindow. Each test starts the window
 * on a board.ini and waits for detection. It then clicks the dump button and checks the progress
 * bar, any message box and the file written to the chosen folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace KSOC_FW_UP_Tools.Tests
{
    /// <summary>
    /// The Dump Flash tab.
    /// </summary>
    public class DumpFlashTests
    {
        /// <summary>
        /// Each row pairs a chip with the span the dump must cover: 388 KB for K60168B and 168 KB
        /// for K60169. The 512 KB flash is random, so a short, long or shifted dump fails the byte
        /// compare.
        /// </summary>
        [Theory]
        [InlineData("Port=VCP0|ChipID=K60168B_01|FWVersion=FW_B|AIWeightVersion=AI_B", 388)]
        [InlineData("Port=VCP0|ChipID=K60169_01|FWVersion=FW_9|AIWeightVersion=AI_9", 168)]
        public void DumpFlash_WritesTimeStampedFileOfTheFlash(string boardIni, int sizeKB)
        {
            byte[] flash = TestWindow.Random(TestWindow.FlashSize, sizeKB);
            using (TestWindow window = new TestWindow(boardIni, flash))
            {
                // Detection is over once Select Bin File is enabled; on timeout the firmware label
                // is reported.
                window.WaitFor(() => window.Enabled("BtnLoadFwFile"), () => window.Texts("label_fw_ver"));
                // The folder picker stands in the way: the chosen folder goes where it puts it.
                string folder = Path.Combine(window.BoardFolder, "dump");
                Directory.CreateDirectory(folder);
                window.SetField("dumpFlashFolder", folder);

                window.SelectTab("tabPage1");
                // One second of slack on each side lets a millisecond stamp taken near the click
                // still fall in range.
                DateTime before = DateTime.Now.AddSeconds(-1);
                window.Click("BtnStartDumpFlash");
                window.WaitForTexts("Done", "progressBar2");

                // Single fails if the dump wrote no file or more than one.
                string file = Directory.GetFiles(folder).Single();
                Assert.Equal(flash.Take(sizeKB * 1024), File.ReadAllBytes(file));
                // ParseExact throws when the name departs from the pattern, so the name format is
                // checked as well as the time.
                DateTime stamp = DateTime.ParseExact(Path.GetFileName(file), "'K60SOC_M0_'yyyyMMdd_HHmmss.fff'.bin'", CultureInfo.InvariantCulture);
                Assert.InRange(stamp, before, DateTime.Now.AddSeconds(1));
            }
        }

        [Fact]
        public void DumpFlash_WithoutFolderShowsError()
        {
            using (TestWindow window = new TestWindow("Port=VCP0|ChipID=K60168B_01|FWVersion=FW_B|AIWeightVersion=AI_B"))
            {
                window.WaitForTexts("internal code", "label_fw_ver");
                window.SelectTab("tabPage1");
                window.Click("BtnStartDumpFlash");
                window.Answer("Error", "OK");
                // The error stops the dump before any progress text is shown.
                Assert.Equal("", window.Texts("progressBar2"));
            }
        }
    }
}
