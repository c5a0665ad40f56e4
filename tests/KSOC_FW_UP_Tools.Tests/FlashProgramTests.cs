/*
 * Exercises Start Programming, its user-table and bootloader options, and the Erase ExROM and
 * erase-only buttons against a simulated 512 KB flash kept in flash.bin. Each test gives
 * TestWindow a board.ini, an optional starting flash and an optional chosen image. It waits for
 * the chip, firmware and AI labels to show detection, then sets check boxes, clicks and answers
 * message boxes. Finally it compares the flash region by region. Starting flash is filled with
 * 0x00 or 0x5A, so kept regions can be told apart from erased ones, which read 0xFF.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace KSOC_FW_UP_Tools.Tests
{
    /// <summary>
    /// The Flash Program tab: Start Programming with its options, and Erase ExROM.
    /// </summary>
    public class FlashProgramTests
    {
        /// <summary>
        /// 388 × 1024 = 397312 = 0x61000, so the user table is the last 4 KB, from 0x60000 to
        /// 0x61000.
        /// </summary>
        const int FullImageSize = 397312; /* 388 KB: code, AI weights and the 4 KB user table at 0x60000 */
        const string K60168B = "Port=VCP0|ChipID=K60168B_01|FWVersion=FW_NEW|AIWeightVersion=AI_NEW";
        const string K60168A = "Port=VCP0|ChipID=K60168A_01|SupportROM=1|FWVersion=FW_A|BootloaderVersion=BL_A|AIWeightVersion=AI_A";

        /// <summary>
        /// Bytes from start up to, but not including, end. Skip and Take stop at the array's end,
        /// so an end past the length yields a shorter array and the compare fails.
        /// </summary>
        static byte[] Range(byte[] data, int start, int end)
        {
            return data.Skip(start).Take(end - start).ToArray();
        }

        /// <summary>
        /// Compares whole spans, so a failure shows the expected and actual bytes side by side.
        /// </summary>
        static void AssertFilled(byte[] data, int start, int end, byte value)
        {
            Assert.Equal(TestWindow.Filled(end - start, value), Range(data, start, end));
        }

        [Fact]
        public void Programming_FullImageIntoK60168B_WritesFlashAndDetectsAfterReset()
        {
            // A fixed seed makes the image repeatable; with no flash given, the board starts
            // erased.
            byte[] image = TestWindow.Random(FullImageSize, 3);
            using (TestWindow window = new TestWindow(K60168B, null, image))
            {
                window.WaitForTexts("K60168B|internal code", "label8", "label_fw_ver");
                window.WaitFor(() => window.Enabled("BtnProgramming"), () => "Start Programming stays disabled");
                window.Click("BtnProgramming");

                // The Notification box marks the end of programming; it stays open until the flash
                // has been checked.
                window.WaitFor(() => TestWindow.OpenMessageBox("Notification") != null, () => window.Texts("progressBar1"));
                Assert.StartsWith("Done ( ", window.Texts("progressBar1"));
                byte[] flash = window.Flash;
                Assert.Equal(image, Range(flash, 0, image.Length));
                // Past the image the flash must be erased but never written.
                AssertFilled(flash, image.Length, TestWindow.FlashSize, 0xFF);

                // After OK the labels must show the versions in board.ini, FW_NEW and AI_NEW,
                // which the window only learns by detecting the board again.
                window.Answer("Notification", "OK");
                window.WaitForTexts("K60168B|FW_NEW|AI_NEW", "label8", "label_fw_ver", "label_ai_ver");
            }
        }

        [Fact]
        public void NotUpdateUserTable_KeepsTableSectorAndLabelFollowsBoxes()
        {
            byte[] image = TestWindow.Random(FullImageSize, 4);
            // Filling with 0x5A lets the kept table sector be told from erased or written bytes.
            using (TestWindow window = new TestWindow(K60168A, TestWindow.Filled(TestWindow.FlashSize, 0x5A), image))
            {
                window.WaitForTexts("K60168A_WITH_BL (BootROM = 64KB)|FW_A", "label8", "label_fw_ver");
                // The label follows both boxes. Not Update User Table drops the 4K table, and
                // unchecking Update All Flash also drops the 64K bootloader.
                Assert.Equal("[ BL Code + Ext Code + AI + User Table(4K) ] (388K)", window.Texts("label_not_user"));
                window.SetChecked("checkBoxNotUpdateUserTable", true);
                Assert.Equal("[ BL Code + Ext Code + AI ] (388K - 4K)", window.Texts("label_not_user"));
                window.SetChecked("checkBoxUpdateAllFlash", false);
                Assert.Equal("[ Ext Code + AI ] (388K - 64K - 4K)", window.Texts("label_not_user"));
                // Restored before programming, so only the user-table option is in effect.
                window.SetChecked("checkBoxUpdateAllFlash", true);

                window.Click("BtnProgramming");
                window.Answer("Notification", "Cancel");
                Assert.StartsWith("Done ( ", window.Texts("progressBar1"));
                byte[] flash = window.Flash;
                // Only 0 to 0x60000 is written; from 0x60000 on, the flash keeps 0x5A, so the
                // table sector is neither erased nor written.
                Assert.Equal(Range(image, 0, 0x60000), Range(flash, 0, 0x60000));
                AssertFilled(flash, 0x60000, TestWindow.FlashSize, 0x5A);
            }
        }

        [Fact]
        public void KeepingBootloader_MatchingImageProgramsPastTheBootloader()
        {
            byte[] image = TestWindow.Random(FullImageSize, 5);
            // Puts 0x60168A as a little-endian word at 0x10; with this word the board is labelled
            // with the 32 KB bootloader.
            TestWindow.PutWord(image, 0x10, 0x60168A);
            byte[] flash = TestWindow.Filled(TestWindow.FlashSize, 0x00);
            // The flash starts with the image's first 32 KB, so the kept bootloader matches the
            // image.
            Array.Copy(image, flash, 0x8000);

            using (TestWindow window = new TestWindow(K60168A, flash, image))
            {
                window.WaitForTexts("K60168A_WITH_NEW_BL (BootROM = 32KB)|FW_A", "label8", "label_fw_ver");
                Assert.Equal("[ Ext Code + AI + User Table(4K) ] (388K - 32K)", window.Texts("label_not_user"));

                window.Click("BtnProgramming");
                window.WaitFor(() => TestWindow.OpenMessageBox("Notification") != null, () => window.Texts("progressBar1"));
                flash = window.Flash;
                Assert.Equal(image, Range(flash, 0, image.Length));
                // Erasing reaches 0x70000 even though the image ends at 0x61000; the 0x00 bytes
                // past 0x70000 are left alone.
                AssertFilled(flash, image.Length, 0x70000, 0xFF);
                AssertFilled(flash, 0x70000, TestWindow.FlashSize, 0x00);

                window.Answer("Notification", "OK");
                window.WaitForTexts("K60168A_WITH_NEW_BL (BootROM = 32KB)|FW_A|AI_A", "label8", "label_fw_ver", "label_ai_ver");
            }
        }

        [Fact]
        public void KeepingBootloader_MismatchingImageErasesNothingAndLogsTheWordAddress()
        {
            byte[] image = TestWindow.Random(FullImageSize, 6);
            // A zero word at 0x10 gives the 64 KB bootloader label.
            TestWindow.PutWord(image, 0x10, 0);
            byte[] flash = TestWindow.Filled(TestWindow.FlashSize, 0x00);
            Array.Copy(image, flash, 0x10000);
            // One flipped byte makes the bootloader compare fail at exactly 0x1234, which is
            // 4-aligned, so the log names the word at 0x00001234.
            flash[0x1234] ^= 0xFF;

            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            // The window writes from its own UI thread, hence the synchronized writer; the finally
            // block restores the console for later tests.
            Console.SetOut(TextWriter.Synchronized(log));
            try
            {
                using (TestWindow window = new TestWindow(K60168A, flash, image))
                {
                    window.WaitForTexts("K60168A_WITH_BL (BootROM = 64KB)|FW_A", "label8", "label_fw_ver");
                    // Keeping the bootloader makes the tool compare it before erasing.
                    window.SetChecked("checkBoxUpdateAllFlash", false);

                    window.Click("BtnProgramming");
                    window.WaitFor(() => TestWindow.OpenMessageBox("Error") != null, () => window.Texts("progressBar1"));
                    Assert.Equal("Checking/Comparing Bootloader ...", window.Texts("progressBar1"));
                    window.Answer("Error", "OK");

                    // An unchanged flash shows that nothing was erased.
                    Assert.Equal(flash, window.Flash);
                    Assert.Contains("Compare DWORD:0x00001234 fail", log.ToString());
                    Assert.True(window.Enabled("BtnProgramming") && window.Enabled("BtnLoadFwFile"));
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void WrongSizeImageAnsweredNo_ErasesNothingAndLeavesButtonsUsable()
        {
            byte[] flash = TestWindow.Filled(TestWindow.FlashSize, 0x00);
            // 300000 bytes matches neither chip's image size, so the tool asks in a Notification
            // box whether to go on.
            using (TestWindow window = new TestWindow(K60168B, flash, TestWindow.Random(300000, 9)))
            {
                window.WaitForTexts("K60168B|FW_NEW", "label8", "label_fw_ver");
                window.Click("BtnProgramming");
                window.Answer("Notification", "No");

                // A shorter 5 s limit applies, since no erase should be under way.
                window.WaitFor(() => window.Enabled("BtnLoadFwFile") && window.Enabled("BtnProgramming"), () => "the buttons stay disabled", 5000);
                Assert.Equal(flash, window.Flash);
            }
        }

        [Fact]
        public void EraseExROM_OnNewBootloaderErasesOnly0x8000To0x1FFFF()
        {
            byte[] flash = TestWindow.Filled(TestWindow.FlashSize, 0x00);
            // With no image, the new-bootloader word sits in the flash itself, which gives the 32
            // KB bootloader label.
            TestWindow.PutWord(flash, 0x10, 0x60168A);

            // An empty RD_Setting.ini exists in the working folder only for this test and is
            // deleted in finally.
            File.WriteAllText("RD_Setting.ini", "");
            try
            {
                using (TestWindow window = new TestWindow(K60168A, flash))
                {
                    window.WaitForTexts("K60168A_WITH_NEW_BL (BootROM = 32KB)|FW_A", "label8", "label_fw_ver");
                    window.Click("BtnEraseExrom");
                    window.WaitForTexts("Done", "progressBar1");

                    byte[] erased = window.Flash;
                    Assert.Equal(Range(flash, 0, 0x8000), Range(erased, 0, 0x8000));
                    // Only 0x8000 to 0x20000 is erased; both the bootloader below it and the flash
                    // above it are unchanged.
                    AssertFilled(erased, 0x8000, 0x20000, 0xFF);
                    AssertFilled(erased, 0x20000, TestWindow.FlashSize, 0x00);
                }
            }
            finally
            {
                File.Delete("RD_Setting.ini");
            }
        }
    
        [Fact]
        public void NotUpdateUserTable_OnK60169KeepsTheTableAt0x29000With4KBSectors()
        {
            // 0x29000 + 4096 = 0x2A000 = 168 KB, so the table is the image's last 4 KB.
            byte[] image = TestWindow.Random(0x29000 + 4096, 7);
            using (TestWindow window = new TestWindow("Port=VCP0|ChipID=K60169_01|FWVersion=FW_9|AIWeightVersion=AI_9",
                TestWindow.Filled(TestWindow.FlashSize, 0x5A), image))
            {
                window.WaitForTexts("K60169|FW_9|AI_9", "label8", "label_fw_ver", "label_ai_ver");
                window.SetChecked("checkBoxNotUpdateUserTable", true);
                Assert.Equal("[ Ext Code + AI ] (168K - 4K)", window.Texts("label_not_user"));

                window.Click("BtnProgramming");
                window.Answer("Notification", "Cancel");
                byte[] flash = window.Flash;
                Assert.Equal(Range(image, 0, 0x29000), Range(flash, 0, 0x29000));
                // Everything from 0x29000 keeps 0x5A, so on K60169 the table sector starts at
                // 0x29000 instead of 0x60000.
                AssertFilled(flash, 0x29000, TestWindow.FlashSize, 0x5A);
            }
        }

        [Fact]
        public void Programming_ImageLargerThanFlashFailsToEraseAndWritesNothing()
        {
            byte[] flash = TestWindow.Filled(TestWindow.FlashSize, 0x00);
            // A 600 KB image cannot fit the 512 KB flash.
            using (TestWindow window = new TestWindow(K60168A, flash, TestWindow.Random(600 * 1024, 8)))
            {
                window.WaitForTexts("K60168A_WITH_BL (BootROM = 64KB)|FW_A|AI_A", "label8", "label_fw_ver", "label_ai_ver");
                window.Click("BtnProgramming");
                window.WaitForTexts("Erase Fail", "progressBar1");
                Assert.True(window.Enabled("BtnProgramming"));
                byte[] erased = window.Flash;
                // The erase already ran over the whole flash before failing, so every byte reads
                // 0xFF and none is written.
                AssertFilled(erased, 0, TestWindow.FlashSize, 0xFF);
            }
        }

        [Fact]
        public void EraseFlashOnly_ErasesAndWritesTheFixedFileOnceAndReturns()
        {
            byte[] file = TestWindow.Random(4096, 10);
            // The button writes a file with this fixed name from the working folder, so the test
            // puts one there and removes it in finally.
            File.WriteAllBytes("KKT_SOC_20200731_200231.bin", file);
            try
            {
                using (TestWindow window = new TestWindow(K60168B, TestWindow.Filled(TestWindow.FlashSize, 0x00)))
                {
                    window.WaitForTexts("K60168B|FW_NEW", "label8", "label_fw_ver");
                    // The button is hidden; shown, it is pressed as a user would.
                    Button button = (Button)window.Find("BtnEraseFlashOnly");
                    // BeginInvoke keeps a click that never returns from hanging the test; the wait
                    // below gives it 10 s.
                    IAsyncResult click = window.Form.BeginInvoke(new MethodInvoker(() =>
                    {
                        button.Visible = true;
                        button.PerformClick();
                    }));
                    bool returned = click.AsyncWaitHandle.WaitOne(10000);
                    if (!returned)
                    {
                        File.Delete(window.BoardIni); // unplugging ends the erase loop
                    }
                    Assert.True(returned, "the click did not return");

                    byte[] flash = window.Flash;
                    Assert.Equal(file, Range(flash, 0, 4096));
                    // The file lands at 0, the rest of the flash up to 0x60000 is erased, and the
                    // flash above that is left alone.
                    AssertFilled(flash, 4096, 0x60000, 0xFF);
                    AssertFilled(flash, 0x60000, TestWindow.FlashSize, 0x00);
                }
            }
            finally
            {
                File.Delete("KKT_SOC_20200731_200231.bin");
            }
        }
    }
}
