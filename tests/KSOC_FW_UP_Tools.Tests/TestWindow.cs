using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KSOC_USB_Tools;
using Xunit;

// The window keeps static state (chip type, detection mutex) and the board is named by a process
// environment variable: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KSOC_FW_UP_Tools.Tests
{
    /// <summary>
    /// A simulated board in a folder of its own (board.ini, flash.bin) and the program's window
    /// started on it as Program does, on a UI thread of its own.
    /// </summary>
    internal sealed class TestWindow : IDisposable
    {
        public const int FlashSize = 512 * 1024;

        public readonly string BoardFolder = Path.Combine(Path.GetTempPath(), "ksoc_evk_" + Guid.NewGuid().ToString("N"));
        public KSOC_TOOLS Form;
        private readonly Thread ui;

        /// <param name="boardIni">board.ini's lines separated by '|'; null for no board</param>
        /// <param name="flash">flash.bin's content; null for erased flash</param>
        /// <param name="image">the image chosen with Select Bin File before the board is detected</param>
        public TestWindow(string boardIni, byte[] flash = null, byte[] image = null)
        {
            Directory.CreateDirectory(BoardFolder);
            if (boardIni != null)
            {
                File.WriteAllText(BoardIni, boardIni.Replace('|', '\n'));
            }
            if (flash != null)
            {
                File.WriteAllBytes(Path.Combine(BoardFolder, "flash.bin"), flash);
            }
            Environment.SetEnvironmentVariable("KSOC_EVK", BoardFolder);

            ManualResetEventSlim shown = new ManualResetEventSlim();
            ui = new Thread(() =>
            {
                Form = new KSOC_TOOLS();
                if (image != null)
                {
                    // The file picker stands in the way: the chosen file goes where it puts it.
                    string imagePath = Path.Combine(BoardFolder, "image.bin");
                    File.WriteAllBytes(imagePath, image);
                    SetField("filename", imagePath);
                    SetField("filesize", image.Length);
                }
                Form.Shown += (sender, e) => shown.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.Wait(20000), "the window did not open");
        }

        public string BoardIni => Path.Combine(BoardFolder, "board.ini");

        public byte[] Flash => File.Exists(Path.Combine(BoardFolder, "flash.bin"))
            ? File.ReadAllBytes(Path.Combine(BoardFolder, "flash.bin")) : Filled(FlashSize, 0xFF);

        public static byte[] Filled(int size, byte value)
        {
            return Enumerable.Repeat(value, size).ToArray();
        }

        public static byte[] Random(int size, int seed)
        {
            byte[] data = new byte[size];
            new Random(seed).NextBytes(data);
            return data;
        }

        public static void PutWord(byte[] data, int address, uint word)
        {
            BitConverter.GetBytes(word).CopyTo(data, address);
        }

        public void SetField(string name, object value)
        {
            typeof(KSOC_TOOLS).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public Control Find(string name)
        {
            return Get(() => Form.Controls.Find(name, true).Single());
        }

        /// <summary>
        /// The texts of the named controls, a progress bar's CustomText for a progress bar, joined by '|'.
        /// </summary>
        public string Texts(params string[] names)
        {
            return Get(() => string.Join("|", names.Select(name =>
            {
                Control control = Form.Controls.Find(name, true).Single();
                return control is TextProgressBar ? ((TextProgressBar)control).CustomText : control.Text;
            })));
        }

        public bool Enabled(string name)
        {
            Control control = Find(name);
            return Get(() => control.Enabled);
        }

        public void SetChecked(string name, bool value)
        {
            CheckBox box = (CheckBox)Find(name);
            Get(() => box.Checked = value);
        }

        public void SelectTab(string name)
        {
            TabControl tabs = (TabControl)Find("main_tabControl");
            Get(() => tabs.SelectedTab = tabs.TabPages[name]);
        }

        /// <summary>
        /// Presses the button as a user does; a message box it opens does not block the test.
        /// </summary>
        public void Click(string name)
        {
            Button button = (Button)Find(name);
            Form.BeginInvoke(new MethodInvoker(() => button.PerformClick()));
        }

        public void WaitFor(Func<bool> condition, Func<string> state, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out; the window shows: " + state());
                Thread.Sleep(50);
            }
        }

        public void WaitForTexts(string expected, params string[] names)
        {
            WaitFor(() => Texts(names) == expected, () => Texts(names));
        }

        /// <summary>
        /// Waits for the message box with this caption and presses its button.
        /// </summary>
        public void Answer(string caption, string button)
        {
            Form box = null;
            WaitFor(() => (box = OpenMessageBox(caption)) != null, () => "no message box " + caption);
            box.Invoke(new MethodInvoker(() =>
                box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick()));
            WaitFor(() => OpenMessageBox(caption) == null, () => "message box " + caption + " still open");
        }

        public static Form OpenMessageBox(string caption)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().FirstOrDefault(form =>
                    form.GetType().Name == "MessageBoxForm" && form.Text == caption);
            }
            catch (InvalidOperationException)
            {
                return null; // the list changed while it was read
            }
        }

        public void Dispose()
        {
            // Lets the detection thread finish before the window closes.
            Thread.Sleep(500);
            Form.Invoke(new MethodInvoker(() => Form.Close()));
            ui.Join(10000);
            foreach (string file in Directory.GetFiles(BoardFolder, "*", SearchOption.AllDirectories).Where(file => file != BoardIni))
            {
                File.Delete(file);
            }
        }
    }
}
