/*
 * Drives the tool window through TestWindow, built from a board description string plus optional
 * flash content and image, and checks named controls. Results are polled with WaitFor and
 * WaitForTexts because detection, programming and logging update the window after it opens.
 * Renaming the board file unplugs the board, and an RD_Setting.ini file adds the Log tab.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace KSOC_FW_UP_Tools.Tests
{
    /// <summary>
    /// Start, detection of the board, unplugging and plugging it, and the Log tab.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Board description as '|'-separated key=value pairs; it is detected as chip K60168B with
        /// firmware FW_B_1.0 and AI AI_B_1.0.
        /// </summary>
        const string K60168B = "Port=VCP0|ChipID=K60168B_01|FWVersion=FW_B_1.0|AIWeightVersion=AI_B_1.0";

        static string[] TabTexts(TestWindow window)
        {
            TabControl tabs = (TabControl)window.Find("main_tabControl");
            // Tab captions are read through window.Get, in display order, as every control read
            // here is.
            return window.Get(() => tabs.TabPages.Cast<TabPage>().Select(tab => tab.Text).ToArray());
        }

        [Fact]
        public void Start_ShowsTitleLogoFramesAndTabsWithoutLog()
        {
            using (TestWindow window = new TestWindow(K60168B))
            {
                Assert.Equal("EVK FW Update Tool", window.Get(() => window.Form.Text));
                Assert.Equal(new[] { "Flash Program", "Dump Flash" }, TabTexts(window));

                PictureBox logo = (PictureBox)window.Find("pictureBox1");
                Image first = window.Get(() => logo.Image);
                // Passes only if the logo image changes from its first frame within the 3000
                // limit, so the logo must be animated.
                window.WaitFor(() => window.Get(() => logo.Image) != first, () => "the logo frame did not change", 3000);
            }
        }

        /// <summary>
        /// Each row gives the board description, the flash state, and the expected chip, firmware
        /// and AI texts joined by '|'.
        /// </summary>
        [Theory]
        [InlineData(K60168B, "programmed", "K60168B|FW_B_1.0|AI_B_1.0")]
        [InlineData("Port=VCP0|ChipID=K60169_01|FWVersion=FW_9|AIWeightVersion=AI_9", "erased", "K60169|internal code|")]
        [InlineData("Port=VCP0|ChipID=K60168A_01|SupportROM=1|FWVersion=FW_A|BootloaderVersion=BL_64|AIWeightVersion=AI_A",
            "programmed", "K60168A_WITH_BL (BootROM = 64KB)|FW_A|AI_A")]
        [InlineData("Port=VCP0|ChipID=K60168A_02|SupportROM=1|FWVersion=FW_A|BootloaderVersion=BL_32|AIWeightVersion=AI_A",
            "new bootloader only", "K60168A_WITH_NEW_BL (BootROM = 32KB)|BL_32 @ Boot ROM|")]
        [InlineData("Port=VCP0|ChipID=K60168A_03|SupportROM=0|FWVersion=OLD_FW_0.9", "programmed", "K60168A_WITHOUT_BL (Old FW)|OLD_FW_0.9|")]
        [InlineData("Port=SPI|ChipID=K60168B_02|FWVersion=FW_SPI|AIWeightVersion=AI_SPI", "programmed", "K60168B|FW_SPI|AI_SPI")]
        [InlineData(null, "erased", "|No available device !|")]
        public void Start_DetectsEachChipFamily(string boardIni, string flash, string chipFirmwareAI)
        {
            // "programmed" fills flash with 0x00; every other state starts as all 0xFF.
            byte[] content = TestWindow.Filled(TestWindow.FlashSize, flash == "programmed" ? (byte)0x00 : (byte)0xFF);
            if (flash == "new bootloader only")
            {
                // Only the new-bootloader row writes the word 0x60168A at offset 0x10 of erased
                // flash.
                TestWindow.PutWord(content, 0x10, 0x60168A);
            }

            using (TestWindow window = new TestWindow(boardIni, content))
            {
                // Each '|'-separated part must appear in the listed control at the same position,
                // e.g. label8 shows K60168B.
                window.WaitForTexts(chipFirmwareAI, "label8", "label_fw_ver", "label_ai_ver");
            }
        }

        [Fact]
        public void UnplugAndPlug_StopsProgrammingAndDetectsAgain()
        {
            byte[] image = TestWindow.Random(397312, 1);
            using (TestWindow window = new TestWindow(K60168B, TestWindow.Filled(TestWindow.FlashSize, 0x00), image))
            {
                window.WaitForTexts("K60168B|FW_B_1.0|AI_B_1.0", "label8", "label_fw_ver", "label_ai_ver");
                window.Click("BtnProgramming");
                // Programming has to be underway before the board is removed, so the removal
                // interrupts it.
                window.WaitFor(() => window.Texts("progressBar1").StartsWith("Programming "), () => window.Texts("progressBar1"));

                File.Move(window.BoardIni, window.BoardIni + ".away");
                // With no board, the chip, AI and progress texts are empty, and programming is
                // disabled.
                window.WaitForTexts("|No available device !||", "label8", "label_fw_ver", "label_ai_ver", "progressBar1");
                Assert.False(window.Enabled("BtnProgramming"));
                // The interrupted write must not leave the whole image in flash.
                Assert.NotEqual(image, window.Flash.Take(image.Length));

                // Restoring the file name plugs the board back, and detection runs again.
                File.Move(window.BoardIni + ".away", window.BoardIni);
                window.WaitForTexts("K60168B|FW_B_1.0|AI_B_1.0", "label8", "label_fw_ver", "label_ai_ver");
            }
        }

        [Fact]
        public void LogTab_WithRDSettingShowsLinesAndClears()
        {
            // An empty file is enough to add the Log tab; finally deletes it so other tests see
            // only two tabs.
            File.WriteAllText("RD_Setting.ini", "");
            try
            {
                using (TestWindow window = new TestWindow(K60168B))
                {
                    Assert.Equal(new[] { "Flash Program", "Dump Flash", "Log" }, TabTexts(window));
                    window.WaitForTexts("internal code", "label_fw_ver");
                    window.SelectTab("tabPage_log");
                    Assert.Contains("chipID: K60168B_01", window.Texts("richTextBox1"));

                    window.Click("button_clr_log");
                    window.WaitForTexts("", "richTextBox1");
                }
            }
            finally
            {
                File.Delete("RD_Setting.ini");
            }
        }
    }
}
