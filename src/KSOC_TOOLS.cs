/*
 * Main window of a USB flash tool. It reaches an attached device through the KSOC_Integration
 * library, identifies the chip and its firmware, and programs, erases or dumps the device's flash.
 * KSOC_Auto_Connect runs on a worker thread at load and after each matching plug or unplug event.
 * It tries the VCP transport and then SPI, and records the chip type in static fields that
 * UpdateFWUI, the checkbox handlers, RunFWUpdate and the ExROM erase handler branch on. Flash jobs
 * run on their own threads and change controls only through Invoke, and they share the file path
 * and size set by BtnLoadFwFile_Click. Other handlers drive register access, mass-data charting
 * and VCP loopback tests.
 */
using System;
using LibUsbDotNet;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.Main;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using KSOC_Lib;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Configuration;

namespace KSOC_USB_Tools
{
    public partial class KSOC_TOOLS : Form
    {
        /* SPI */
        public static UsbDeviceFinder MyUsbFinder = new UsbDeviceFinder(0x04B4, 0x000A);   //Cypress SPI USB IC VID/PID

        public static UsbDevice MyUsbDevice;


        /// <summary>
        /// Opened in KSOC_TOOLS_Load. Its OnDeviceNotify event feeds onDevNotify, which restarts
        /// device detection when a matching device is plugged in or removed.
        /// </summary>
        IDeviceNotifier devNotifier;

        /* for bin loading */
        private string filename;
        /// <summary>
        /// The file path above and this size are set together by BtnLoadFwFile_Click, and the path
        /// stays null until a file is chosen. The size is cast to int from FileInfo.Length.
        /// RunFWUpdate derives the user-table size, erase range and progress maximum from it, and
        /// dump_image(0) reads back this many bytes, rounded up to whole 256-byte blocks.
        /// </summary>
        private int filesize;

        /// <summary>
        /// Set by KSOC_Auto_Connect, sometimes inside an Invoke, and cleared on each of its failure
        /// paths. Together with a non-null filename it decides whether BtnProgramming is enabled.
        /// </summary>
        Boolean m_DeviceConnected = false;
        /// <summary>
        /// Set to true only when a K60168A_WITHOUT_BL chip answers the old version query. It is set
        /// back to false by a normal version read, by a plug or unplug event and by the UI reset
        /// after a software reset.
        /// </summary>
        Boolean m_IsOldFwVersion = false;
        /// <summary>
        /// Mirrors checkBoxNotUpdateUserTable and is written only by
        /// checkBoxNotUpdateUserTable_CheckedChanged_items. When true, RunFWUpdate removes the
        /// user-table bytes from the end of both the erase range and the program range.
        /// </summary>
        Boolean m_IsNotUpdateUserTable = false;

        /// <summary>
        /// The one library handle that every device call goes through: connect and close, chip and
        /// version queries, flash read, write and erase, register access and the mass-data buffer.
        /// The connect, update, erase and dump threads all use this same instance.
        /// </summary>
        private readonly KSOC_Integration ksocIntegration = new KSOC_Integration();

        /// <summary>
        /// Chip-ID prefixes tested with StartsWith. K60168B is tested before K60169. An ID that
        /// matches neither leaves chipType NONE, and KSOC_Auto_Connect then probes the chip as a
        /// K60168A. The K60168A prefix is passed only to the AI-weight query.
        /// </summary>
        const string PREFIX_CHIP_ID_K60168 = "K60168";
        const string PREFIX_CHIP_ID_K60168_A = "K60168A";
        const string PREFIX_CHIP_ID_K60168_B = "K60168B";
        const string PREFIX_CHIP_ID_K60169 = "K60169";

        /// <summary>
        /// Serialises KSOC_Auto_Connect runs. It is static and gets replaced rather than reused:
        /// each run sets it to null after releasing it, and onDevNotify and the post-update reset
        /// set it to null after aborting a connect thread. The next run therefore builds a fresh
        /// Mutex instead of waiting on one that an aborted thread may still own.
        /// </summary>
        static Mutex m_mutex = new Mutex();
        /// <summary>
        /// Raw ID string returned by GetChipID and passed on to GetVersion. It is cleared at the
        /// start of every pass that gets a connection.
        /// </summary>
        static string chipID = "";
        /// <summary>
        /// Chip classification shared by all threads. KSOC_Auto_Connect writes it, and UpdateFWUI,
        /// the user-table label, isBootloaderEqual, RunFWUpdate and BtnEraseExrom_Click branch on
        /// it. NONE means no device, or one not yet classified.
        /// </summary>
        static KSOC_Chip_Type chipType = KSOC_Chip_Type.NONE;

        /// <summary>
        /// Phase values that GetRuntimePhase may report for K60168B and K60169. Internal code ends
        /// detection with only the firmware label set. External code goes on to the firmware and
        /// AI-weight version reads. Any other value is treated as an error.
        /// </summary>
        const int RUNTIME_PHASE_INTERNAL_CODE = 0;
        const int RUNTIME_PHASE_EXTERNAL_CODE = 1;

        /// <summary>
        /// RunFWUpdate computes user_table_size as filesize minus this address and expects 4096. A
        /// complete K60168 image is therefore 0x60000 + 0x1000 = 397312 bytes (388 KB), and a
        /// complete K60169 image is 0x29000 + 0x1000 = 172032 bytes (168 KB).
        /// </summary>
        const int USER_TABLE_ADDRESS = 0x060000; /* 393216  =  384k = 6*64k */
        const int USER_TABLE_ADDRESS_K60169 = 0x29000; /* 167936  =  164k = 41*4k */

        /// <summary>
        /// Last byte of the bootloader region. Adding one gives its size: 64 KB for K60168A_WITH_BL
        /// and 32 KB for K60168A_WITH_NEW_BL. isBootloaderEqual compares that many bytes, and the
        /// bootloader-keeping programming path skips that many bytes of the image.
        /// </summary>
        const int OLD_BOOTLOADER_LAST_ADDRESS = 0xFFFF; /* 64k - 1 */
        const int NEW_BOOTLOADER_LAST_ADDRESS = 0x7FFF; /* 32k - 1 */
        /// <summary>
        /// Flash word read with Flash_Read_Reg during detection. KSOC_Auto_Connect compares it with
        /// a fixed constant to tell K60168A_WITH_NEW_BL apart from K60168A_WITH_BL.
        /// </summary>
        const UInt32 NEW_BOOTLOADER_FLAG_ADDRESS = 0x10; /* 16 */

        /// <summary>
        /// Cleared on the UI thread when RunFWUpdate or RunEraseExROM starts, and set back to true
        /// on each of their exit paths.
        /// </summary>
        private Boolean m_ReconnectEnabled = true;

        /// <summary>
        /// Copied from checkBoxUpdateAllFlash on the UI thread in BtnProgramming_Click before
        /// RunFWUpdate starts, so the worker never reads the checkbox itself. True erases and
        /// programs from address 0; false keeps the K60168A bootloader in place.
        /// </summary>
        private Boolean m_IsUpdateAllFlash = true;

        /// <summary>
        /// DumpFlash multiplies these by 1024. That gives 397312 bytes normally and 172032 bytes
        /// when the chip ID starts with K60169, the same full image sizes derived from the
        /// user-table addresses.
        /// </summary>
        const int DEFAULT_DUMP_FLASH_SIZE = 388; //K-bytes = K60168B
        const int K60169_DUMP_FLASH_SIZE = 168; //K-bytes = K60169

        /// <summary>
        /// Set only by the folder dialog. BtnStartDumpFlash_Click refuses to start while it is null
        /// or empty.
        /// </summary>
        private string dumpFlashFolder;
        /// <summary>
        /// Frame index, 0 to 3, for the logo animation in timer1_Tick.
        /// </summary>
        private int kkt_log_img_cnt = 0;

        /// <summary>
        /// Worker threads for detection, programming, flash dump and ExROM erase. Each is kept in a
        /// field so that onDevNotify, RunFWUpdate or the closing handler can Abort it. All are
        /// created as foreground threads.
        /// </summary>
        Thread m_ConnectThread;
        Thread m_UpdateThread;
        Thread m_DumpFlashThread;
        Thread m_EraseExROMThread;

        /************************************************
        * Chartting page usage.
        ************************************************/
        private RealtimeChartForm realtimeChartForm;

        /// <summary>
        /// UI-thread timer. get_raw_data_bt_Click replaces it with a new instance on every start,
        /// and each tick drains the mass-data buffer into realtimeChartForm.
        /// </summary>
        private System.Windows.Forms.Timer charttingUpdateTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Result of one MassDataBuffer_Get: a frame counter and a sample array for each of two
        /// channels. The library fills all four members through ref.
        /// </summary>
        private struct FrameData
        {
            public ushort ch1_frameCount;
            public short[] ch1;

            public ushort ch2_frameCount;
            public short[] ch2;
        }

        /// <summary>
        /// prevFrameData keeps the counters from the previous fetch so that each tick can see how
        /// far each channel's frame count moved. frameData is the reusable target of every fetch.
        /// </summary>
        private FrameData prevFrameData;
        private FrameData frameData;

        /// <summary>
        /// The button's current Text also serves as the charting on/off state.
        /// get_raw_data_bt_Click compares it with the start string to pick a branch, so
        /// KSOC_TOOLS_Load must put exactly this string on the button.
        /// </summary>
        private string drawingAdcChartStartStr = "Drawing Mass Chart Start";
        private string drawingAdcChartStopStr = "Drawing Mass Chart Stop";
        private Color drawingCharButtom_StartColor = Color.LightGreen;
        private Color drawingCharButtom_StopColor = Color.LightPink;

        private ConcurrentQueue<FrameData> frameDataQueueBuffer = new ConcurrentQueue<FrameData>();
        /**********************************************************
        * END of Chartting
        ********************************************************/

        private delegate void UpdateLogUI(string str);


        /// <summary>
        /// RD_Setting.ini is looked up in the current working directory. When it exists, the ExROM
        /// erase button and the Update All Flash checkbox, both hidden by the designer, are shown.
        /// When it does not, the Log tab is removed, although add_log_string still writes into that
        /// tab's text box.
        /// </summary>
        public KSOC_TOOLS()
        {
            InitializeComponent();
            if (File.Exists("RD_Setting.ini"))
            {
                BtnEraseExrom.Visible = true;
                checkBoxUpdateAllFlash.Visible = true;
                add_log_string("File.Exists => RD_Setting.ini");
            }
            else
            {
                this.main_tabControl.TabPages.Remove(this.tabPage_log);
            }

        }

        /// <summary>
        /// Each pass tries one transport with up to three ConnectUsbDevice calls, and closes the
        /// device after every failed call. Once connected, the pass turns off the chip's automatic
        /// power switching, reads and classifies the chip ID, then reads the firmware and AI-weight
        /// versions into the labels. Every break below the retry loop leaves the transport loop, so
        /// it ends detection whether the step succeeded or failed.
        /// </summary>
        private void KSOC_Auto_Connect()
        {
            string version = "";
            KKT_Class_State ret = (KKT_Class_State)(0x17);
            KSOC_Integration.VersionType versionType = (KSOC_Integration.VersionType)(-1);
            int connect_retry = 0;

            const int COUNT_CONNECT_DEVICE_LIST = 2;

            // Three attempts per transport; with two transports that is at most six
            // ConnectUsbDevice calls per run.
            int retry_count = 3;
            Kit_Communication_Type comm_type = 0;

            // Set inside the UI Invoke when GetVersion reports the bootloader, and tested
            // afterwards to skip the AI-weight read. Invoke waits for the delegate to finish, so
            // the flag is already set when the test runs.
            Boolean run_at_bootloader_K60168A = false;

            // m_mutex is null after every completed run and after another thread has dropped it,
            // so a new one is created here.
            if (m_mutex == null)
            {
                m_mutex = new Mutex();
            }

            // If the 10 s wait times out, the method returns at once: no connection attempt, no UI
            // change and no release.
            if (m_mutex.WaitOne(10000))
            {

                // Pass 0 uses VCP0 and pass 1 uses SPI.
                for (int dev_list_count = 0; dev_list_count < COUNT_CONNECT_DEVICE_LIST; dev_list_count++)
                {
                    if (dev_list_count == 0)
                    {
                        // VCP first
                        comm_type = Kit_Communication_Type.VCP0;
                    }
                    if (dev_list_count == 1)
                    {
                        // SPI second
                        comm_type = Kit_Communication_Type.SPI;
                    }

                    connect_retry = 0;

                    //retry reconnecting
                    while (connect_retry < retry_count)
                    {
                        ret = ksocIntegration.ConnectUsbDevice(comm_type,
                                KKT_USB_Device_Index.KKT_USB_DEVICE_0);
                        if (ret == KKT_Class_State.KKT_CLASS_OK)
                        {
                            break;
                        }
                        else
                        {
                            // Each failed attempt resets the device panel and disables programming
                            // and ExROM erase, so a device that never answers leaves the UI
                            // showing "No available device !".
                            this.Invoke(new MethodInvoker(() =>
                            {

                                BtnEraseExrom.Enabled = false;
                                BtnProgramming.Enabled = false;

                                progressBar1.Value = 0;
                                label_fw_ver.Text = "No available device !";
                                label_fw_ver.ForeColor = Color.Red;

                                label7.Text = "AI Weight Version : ";
                                label_ai_ver.Text = "";
                                label8.Text = "";
                                label_not_user.Text = "";
                                chipType = KSOC_Chip_Type.NONE;
                                this.progressBar1.CustomText = "";
                                m_DeviceConnected = false;
                            }));
                        }
                        // Reached only after a failed attempt, because success breaks out first.
                        // The device is closed before the next try.
                        ksocIntegration.CloseUsbDevice();
                        connect_retry++;
                    }
                    Console.WriteLine("ConnectUsbDevice: {0}", ret);
                    add_log_string("ConnectUsbDevice: " + ret);
                    // ret still holds the last ConnectUsbDevice result. If all three attempts
                    // failed, the else branch at the end of the pass updates the labels and the
                    // loop moves on to the next transport.
                    if (ret == KKT_Class_State.KKT_CLASS_OK)
                    {
                        chipType = KSOC_Chip_Type.NONE;
                        chipID = "";

                        // A failure here closes the device and ends detection with "Can't Stop
                        // auto power state machine !".
                        ret = ksocIntegration.SwitchAutoPowerStateMachine(true); /* the chip won't be in sleep mode */
                        Console.WriteLine("SwitchAutoPowerStateMachine: {0}", ret);
                        add_log_string("SwitchAutoPowerStateMachine: " + ret);
                        if (ret == KKT_Class_State.KKT_CLASS_OK)
                        {
                            //Get Chip ID to identify K60168A/B
                            ret = ksocIntegration.GetChipID(ref chipID);
                            Console.WriteLine("chipID: {0}", chipID);
                            add_log_string("chipID: " + chipID);
                            if (ret == KKT_Class_State.KKT_CLASS_OK)
                            {
                                // -1 matches neither phase constant, so if the phase is not
                                // written the check below still treats it as an error.
                                int eRuntimePhase = -1;

                                // K60168B and K60169 are recognised from the chip ID alone. Any
                                // other ID leaves chipType NONE, and the bootloader probe further
                                // down classifies the chip.
                                if (chipID.StartsWith(PREFIX_CHIP_ID_K60168_B))
                                {
                                    chipType = KSOC_Chip_Type.K60168B;
                                    Console.WriteLine("KSOC_Chip_Type.K60168B");
                                    add_log_string("KSOC_Chip_Type.K60168B");
                                    this.Invoke(new MethodInvoker(() =>
                                    {
                                        label8.Text = PREFIX_CHIP_ID_K60168_B;
                                        label8.ForeColor = Color.Blue;
                                    }));
                                }
                                else if (chipID.StartsWith(PREFIX_CHIP_ID_K60169))
                                {
                                    chipType = KSOC_Chip_Type.K60169;
                                    Console.WriteLine("KSOC_Chip_Type.K60169");
                                    add_log_string("KSOC_Chip_Type.K60169");
                                    this.Invoke(new MethodInvoker(() =>
                                    {
                                        label8.Text = PREFIX_CHIP_ID_K60169;
                                        label8.ForeColor = Color.Blue;
                                    }));
                                }

                                // Only these two types read the runtime phase. An error or unknown
                                // phase closes the device and ends detection. Internal code shows
                                // "internal code", marks the device connected and ends detection
                                // without any version reads. External code falls through to
                                // GetVersion.
                                if (chipType == KSOC_Chip_Type.K60168B || chipType == KSOC_Chip_Type.K60169)
                                {
                                    ret = ksocIntegration.GetRuntimePhase(ref eRuntimePhase);
                                    Console.WriteLine("GetRuntimePhase: {0}", ret);
                                    add_log_string("GetRuntimePhase: " + ret);
                                    if (ret != KKT_Class_State.KKT_CLASS_OK
                                        || (eRuntimePhase != RUNTIME_PHASE_INTERNAL_CODE
                                        && eRuntimePhase != RUNTIME_PHASE_EXTERNAL_CODE))
                                    {
                                        this.Invoke(new MethodInvoker(() =>
                                        {
                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = "ERROR @ GetRuntimePhase !";
                                            label_fw_ver.ForeColor = Color.Red;
                                        }));
                                        m_DeviceConnected = false;
                                        ksocIntegration.CloseUsbDevice();
                                        break;
                                    }

                                    if (eRuntimePhase == RUNTIME_PHASE_INTERNAL_CODE)
                                    {
                                        this.Invoke(new MethodInvoker(() =>
                                        {
                                            UpdateFWUI();

                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = "internal code";
                                            label_fw_ver.ForeColor = Color.DodgerBlue;

                                            label7.Text = "AI Weight Version : ";
                                            label_ai_ver.Text = "";

                                            BtnLoadFwFile.Enabled = true;
                                        }));
                                        m_DeviceConnected = true;
                                        break;
                                    }
                                }
                            }

                            // The chip ID matched neither prefix, so the chip is probed as a
                            // K60168A. The chip counts as having boot-ROM support when
                            // IsSupportROM returns OK or sets its flag, even if the call itself
                            // failed.
                            if (chipType == KSOC_Chip_Type.NONE)
                            {
                                bool isSupportLoader = false;

                                ret = ksocIntegration.IsSupportROM(ref isSupportLoader);
                                Console.WriteLine("isSupportLoader: {0}", isSupportLoader);
                                add_log_string("isSupportLoader: " + isSupportLoader);
                                if (ret == KKT_Class_State.KKT_CLASS_OK || isSupportLoader == true)
                                {
                                    UInt32[] bootMark = new UInt32[1];
                                    // Reads one 32-bit word at flash address 0x10. A value other
                                    // than the fixed mark classifies the chip as K60168A_WITH_BL.
                                    // An equal value classifies it as K60168A_WITH_NEW_BL, which
                                    // also enables the ExROM erase button. A failed read closes
                                    // the device and ends detection.
                                    ret = ksocIntegration.Flash_Read_Reg(NEW_BOOTLOADER_FLAG_ADDRESS, 1, ref bootMark);
                                    if (ret == KKT_Class_State.KKT_CLASS_OK)
                                    {
                                        if (bootMark[0] != 0x60168A)
                                        {
                                            chipType = KSOC_Chip_Type.K60168A_WITH_BL;
                                            Console.WriteLine("KSOC_Chip_Type.K60168A_WITH_BL");
                                            add_log_string("KSOC_Chip_Type.K60168A_WITH_BL");
                                            this.Invoke(new MethodInvoker(() =>
                                            {
                                                label8.Text = "K60168A_WITH_BL (BootROM = 64KB)";
                                                label8.ForeColor = Color.Blue;
                                            }));
                                        }
                                        else
                                        {
                                            chipType = KSOC_Chip_Type.K60168A_WITH_NEW_BL;
                                            Console.WriteLine("KSOC_Chip_Type.K60168A_WITH_NEW_BL");
                                            add_log_string("KSOC_Chip_Type.K60168A_WITH_NEW_BL");
                                            this.Invoke(new MethodInvoker(() =>
                                            {
                                                BtnEraseExrom.Enabled = true;
                                                label8.Text = "K60168A_WITH_NEW_BL (BootROM = 32KB)";
                                                label8.ForeColor = Color.Blue;
                                            }));
                                        }
                                    }
                                    else
                                    {
                                        this.Invoke(new MethodInvoker(() =>
                                        {
                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = "ERROR @ Flash_Read_Reg !";
                                            label_fw_ver.ForeColor = Color.Red;
                                        }));
                                        m_DeviceConnected = false;
                                        ksocIntegration.CloseUsbDevice();
                                        break;
                                    }
                                }
                                else
                                {
                                    // Without boot-ROM support only the older version query is
                                    // tried. Either result ends detection, so this type never
                                    // reaches GetVersion or the AI-weight read.
                                    chipType = KSOC_Chip_Type.K60168A_WITHOUT_BL;
                                    Console.WriteLine("KSOC_Chip_Type.K60168A_WITHOUT_BL");

                                    add_log_string("KSOC_Chip_Type.K60168A_WITHOUT_BL");
                                    this.Invoke(new MethodInvoker(() =>
                                    {
                                        label8.Text = "K60168A_WITHOUT_BL (Old FW)";
                                        label8.ForeColor = Color.Blue;

                                        label7.Text = "AI Weight Version : ";
                                        label_ai_ver.Text = "";
                                    }));

                                    // The wrapper tries the library's old-version call first and
                                    // falls back to GetFWVersion.
                                    ret = GetOldFWVersion(out version);

                                    if (ret == KKT_Class_State.KKT_CLASS_OK)
                                    {
                                        m_IsOldFwVersion = true;
                                        this.Invoke(new MethodInvoker(() =>
                                        {
                                            UpdateFWUI();
                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = version;
                                            label_fw_ver.ForeColor = Color.Blue;
                                            m_DeviceConnected = true;

                                            BtnLoadFwFile.Enabled = true;

                                            add_log_string("Firmware Version : " + version);
                                        }));
                                        break;
                                    }
                                    else
                                    {
                                        this.Invoke(new MethodInvoker(() =>
                                        {
                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = "Not support !";
                                            label_fw_ver.ForeColor = Color.Red;
                                        }));
                                        m_DeviceConnected = false;
                                        ksocIntegration.CloseUsbDevice();
                                        break;
                                    }
                                }
                            }

                            // Common version read for all remaining types, with the chip ID passed
                            // along. A failure closes the device and ends detection.
                            ret = ksocIntegration.GetVersion(ref version, ref versionType, chipID);
                            Console.WriteLine("GetVersion: {0}", ret);
                            add_log_string("GetVersion: " + ret);
                            if (ret != KKT_Class_State.KKT_CLASS_OK)
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    label3.Text = "Firmware Version : ";
                                    label_fw_ver.Text = "Not support !";
                                    label_fw_ver.ForeColor = Color.Red;
                                }));
                                m_DeviceConnected = false;
                                ksocIntegration.CloseUsbDevice();
                                break;
                            }

                            Console.WriteLine("GetVersion: {0}", version);
                            add_log_string("GetVersion: " + version);
                            m_IsOldFwVersion = false;
                            // VERSION_FW shows the firmware version in blue. VERSION_BOOTLOADER
                            // means only the boot ROM answered: its version is shown in orange
                            // with "@ Boot ROM" and the AI-weight read is skipped. In either case
                            // the Select Bin File button is enabled.
                            this.Invoke(new MethodInvoker(() =>
                            {
                                switch (versionType)
                                {
                                    case KSOC_Integration.VersionType.VERSION_FW:
                                        {/* FW already exists */
                                            UpdateFWUI();

                                            label3.Text = "Firmware Version : ";
                                            label_fw_ver.Text = version;
                                            label_fw_ver.ForeColor = Color.Blue;
                                            m_DeviceConnected = true;

                                            add_log_string("Firmware Version : " + version);
                                        }
                                        break;
                                    case KSOC_Integration.VersionType.VERSION_BOOTLOADER:
                                        {/* FW doesn't exist (version == "bootloader") */
                                            UpdateFWUI();

                                            label3.Text = "Bootloader Version :";
                                            label_fw_ver.Text = version + " @ Boot ROM";
                                            label_fw_ver.ForeColor = Color.DarkOrange;
                                            label7.Text = "AI Weight Version : ";
                                            label_ai_ver.Text = "";

                                            m_DeviceConnected = true;
                                            add_log_string("Bootloader Version : " + version);
                                            run_at_bootloader_K60168A = true;
                                        }
                                        break;
                                }

                                BtnLoadFwFile.Enabled = true;
                            }));

                            if (run_at_bootloader_K60168A == true)
                            {
                                break;
                            }

                            // The AI-weight query takes the chip family prefix, and both K60168A
                            // bootloader kinds use the K60168A prefix.
                            if (chipType == KSOC_Chip_Type.K60169)
                            {
                                ret = ksocIntegration.GetAIWeightVer(ref version, PREFIX_CHIP_ID_K60169);
                            }
                            else if (chipType == KSOC_Chip_Type.K60168B)
                            {
                                ret = ksocIntegration.GetAIWeightVer(ref version, PREFIX_CHIP_ID_K60168_B);
                            }
                            else if (chipType == KSOC_Chip_Type.K60168A_WITH_BL || chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                            {
                                ret = ksocIntegration.GetAIWeightVer(ref version, PREFIX_CHIP_ID_K60168_A);
                            }
                            else
                            {
                                MessageBox.Show("ERROR @  Get AI Weight Version  !!!", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            Console.WriteLine("GetAIWeightVer: {0}", ret);
                            add_log_string("GetAIWeightVer: " + ret);

                            // A failed AI-weight read only turns that label red. m_DeviceConnected
                            // stays true from the version step.
                            if (ret != KKT_Class_State.KKT_CLASS_OK)
                            {

                                this.Invoke(new MethodInvoker(() =>
                                {
                                    label7.Text = "AI Weight Version : ";
                                    label_ai_ver.Text = "ERROR @ read AI Weight Version !";
                                    label_ai_ver.ForeColor = Color.Red;
                                }));

                            }
                            else
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    label7.Text = "AI Weight Version : ";
                                    label_ai_ver.Text = version;
                                    label_ai_ver.ForeColor = Color.Blue;

                                    add_log_string("AI Weight Version : " + version);
                                }));
                            }

                        }
                        else
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                label3.Text = "Firmware Version : ";
                                label_fw_ver.Text = "Can't Stop auto power state machine !";
                                label_fw_ver.ForeColor = Color.Red;
                            }));
                            m_DeviceConnected = false;
                            ksocIntegration.CloseUsbDevice();
                            break;
                        }

                    }
                    else
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            label3.Text = "Firmware Version : ";
                            label_fw_ver.Text = "No available device !";
                            label_fw_ver.ForeColor = Color.Red;

                            label7.Text = "AI Weight Version : ";
                            label_ai_ver.Text = "";
                            label8.Text = "";
                            label_not_user.Text = "";
                            chipType = KSOC_Chip_Type.NONE;
                        }));
                        m_DeviceConnected = false;
                    }

                    // ret holds the result of the last call made in this pass, so detection stops
                    // here only when that call succeeded. Otherwise the next transport is tried,
                    // if one is left.
                    if (ret == KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }
                }
                // Runs on this worker thread. CheckBtnProgrammingEnable changes the button through
                // Invoke.
                CheckBtnProgrammingEnable();
                // Released and then dropped, so the next run creates a new Mutex (see the null
                // check at the top).
                m_mutex.ReleaseMutex();
                m_mutex = null;
            }
        }

        /// <summary>
        /// Sets the caption from the assembly's title attribute, starts listening for USB plug
        /// events and starts the first KSOC_Auto_Connect on a new thread. The form therefore
        /// appears before any device work is done.
        /// </summary>
        private void KSOC_TOOLS_Load(object sender, EventArgs e)
        {
            string caption = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
            this.Text = caption;

            this.StartPosition = FormStartPosition.CenterScreen;

            get_raw_data_bt.Text = drawingAdcChartStartStr;
            get_raw_data_bt.BackColor = drawingCharButtom_StartColor;

            devNotifier = DeviceNotifier.OpenDeviceNotifier();
            devNotifier.OnDeviceNotify += onDevNotify;

            // Register log callback function.
            ksocIntegration.MsgEventNotified += MsgNotified;

            m_ConnectThread = new Thread(KSOC_Auto_Connect);
            m_ConnectThread.Start();
        }

        /// <summary>
        /// Sets the two update-option checkboxes for the current chipType, then refreshes the
        /// user-table label. K60168A_WITHOUT_BL forces a full-flash update with the user table
        /// included. Both K60168A bootloader kinds let the user choose, with full flash checked by
        /// default only for the 64 KB kind. K60168B and K60169 hide the full-flash option but keep
        /// it checked. Every caller shown runs it on the UI thread.
        /// </summary>
        private void UpdateFWUI()
        {

            /* K60168A_WITHOUT_BL => Old FW */
            if (chipType == KSOC_Chip_Type.K60168A_WITHOUT_BL)
            {
                checkBoxUpdateAllFlash.Visible = true;
                checkBoxUpdateAllFlash.Checked = true;
                checkBoxUpdateAllFlash.Enabled = false;

                checkBoxNotUpdateUserTable.Checked = false;
                checkBoxNotUpdateUserTable.Enabled = false;
            }
            /* K60168A_WITH_BL => Old FW or New FW */
            else if (chipType == KSOC_Chip_Type.K60168A_WITH_BL)
            {
                checkBoxUpdateAllFlash.Visible = true;
                checkBoxUpdateAllFlash.Checked = true;
                checkBoxUpdateAllFlash.Enabled = true;

                checkBoxNotUpdateUserTable.Checked = false;
                checkBoxNotUpdateUserTable.Enabled = true;
            }
            /* K60168A_WITH_NEW_BL => Old FW or New FW */
            else if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
            {
                checkBoxUpdateAllFlash.Visible = true;
                checkBoxUpdateAllFlash.Checked = false;
                checkBoxUpdateAllFlash.Enabled = true;

                checkBoxNotUpdateUserTable.Checked = false;
                checkBoxNotUpdateUserTable.Enabled = true;
            }
            /* K60168B,  K60169 => New FW, external code */
            else if (chipType == KSOC_Chip_Type.K60168B || chipType == KSOC_Chip_Type.K60169)
            {
                checkBoxUpdateAllFlash.Visible = false;
                checkBoxUpdateAllFlash.Checked = true;
                checkBoxUpdateAllFlash.Enabled = false;

                checkBoxNotUpdateUserTable.Checked = false;
                checkBoxNotUpdateUserTable.Enabled = true;
            }

            else
            {
                // NONE: both options enabled and full flash checked; the user-table checkbox keeps
                // its current Checked state.
                checkBoxUpdateAllFlash.Checked = true;
                checkBoxUpdateAllFlash.Enabled = true;

                checkBoxNotUpdateUserTable.Enabled = true;
            }

            // Called explicitly because setting Checked raises CheckedChanged only when the value
            // really changes. Without this call the label could keep the previous chip's text.
            checkBoxNotUpdateUserTable_CheckedChanged_items();
        }


        void RegActionLogNotified(object source, RegActionLogEventArgs e)
        {
        }

        void MsgNotified(object source, MsgEventArgs e)
        {
        }

        /* for USB devices connected / disconnected notification  */
        private void onDevNotify(object sender, DeviceNotifyEventArgs e)
        {
            // Only three vendor/product pairs are handled, one of them the pair in MyUsbFinder;
            // other devices are ignored. Removal aborts any running connect, update and ExROM
            // erase threads, clears the device panel and starts a new connect thread. Arrival
            // waits 2 s, aborts any running connect thread and starts a fresh one.
            if (e.EventType == EventType.DeviceRemoveComplete)
            {
                if ((e.Device != null) && ((e.Device.IdVendor == 0x0416 && e.Device.IdProduct == 0xDC02) || (e.Device.IdVendor == 0x04B4 && e.Device.IdProduct == 0x000A) || (e.Device.IdVendor == 0x152D && e.Device.IdProduct == 0x0581)))
                {
                    if (m_ConnectThread != null)
                    {
                        m_ConnectThread.Abort();
                        // Dropped so that the restarted KSOC_Auto_Connect does not wait on a mutex
                        // the aborted thread may still hold.
                        if (m_mutex != null)
                        {
                            m_mutex = null;
                        }
                        m_ConnectThread = null;
                    }

                    // The firmware-update and ExROM-erase threads are aborted when the board is
                    // unplugged.
                    if (m_UpdateThread != null)
                    {
                        m_UpdateThread.Abort();
                        m_UpdateThread = null;
                    }

                    if (m_EraseExROMThread != null)
                    {
                        m_EraseExROMThread.Abort();
                        m_EraseExROMThread = null;
                    }

                    // chipType is not reset here, so UpdateFWUI applies the previous chip's
                    // settings until the new connect pass classifies the device again.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        m_IsOldFwVersion = false;
                        UpdateFWUI();

                        label3.Text = "Firmware Version : ";
                        label_fw_ver.Text = "";
                        label_fw_ver.ForeColor = Color.Blue;

                        label7.Text = "AI Weight Version : ";
                        label_ai_ver.Text = "";
                        label8.Text = "";
                        label_not_user.Text = "";
                        this.BtnProgramming.Enabled = false;
                        this.progressBar1.Value = 0;
                        this.progressBar1.CustomText = "";
                    }));
                    // A new Thread object every time, because a .NET thread cannot be started
                    // again once it has ended or been aborted.
                    m_ConnectThread = new Thread(KSOC_Auto_Connect);
                    m_ConnectThread.IsBackground = false;
                    m_ConnectThread.Start();

                }
                return;
            }
            else if (e.EventType == EventType.DeviceArrival)
            {
                if (e.Device != null)
                {
                    if ((e.Device.IdVendor == 0x0416 && e.Device.IdProduct == 0xDC02) || (e.Device.IdVendor == 0x04B4 && e.Device.IdProduct == 0x000A) || (e.Device.IdVendor == 0x152D && e.Device.IdProduct == 0x0581))
                    {
                        // Waits 2 s before a new detection starts. The wait blocks whichever
                        // thread raised the notification.
                        Thread.Sleep(2000);

                        if (m_ConnectThread != null)
                        {
                            m_ConnectThread.Abort();
                            if (m_mutex != null)
                            {
                                m_mutex = null;
                            }
                            m_ConnectThread = null;
                        }
                        this.Invoke(new MethodInvoker(() =>
                        {
                            m_IsOldFwVersion = false;
                            UpdateFWUI();



                            label3.Text = "Firmware Version : ";
                            label_fw_ver.Text = "";
                            label_fw_ver.ForeColor = Color.Blue;

                            label7.Text = "AI Weight Version : ";
                            label_ai_ver.Text = "";
                            label8.Text = "";
                            label_not_user.Text = "";
                        }));
                        m_ConnectThread = new Thread(KSOC_Auto_Connect);
                        m_ConnectThread.IsBackground = false;
                        m_ConnectThread.Start();
                    }

                    return;
                }
            }

            return;
        }

        private void clear_msg_bt_Click(object sender, EventArgs e)
        {

        }

        private void deviceInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Connects directly on the UI thread, without touching chipType, the labels or the
        /// detection mutex.
        /// </summary>
        private void connectToCypressSPIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = ksocIntegration.ConnectUsbDevice(Kit_Communication_Type.SPI,
                                                KKT_USB_Device_Index.KKT_USB_DEVICE_0);
        }

        private void connectToVirtualComPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = ksocIntegration.ConnectUsbDevice(Kit_Communication_Type.VCP0,
                                                        KKT_USB_Device_Index.KKT_USB_DEVICE_0);
        }

        /// <summary>
        /// Closes the device before closing the form; KSOC_TOOLS_FormClosing closes it again on the
        /// way out.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ksocIntegration.CloseUsbDevice();
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutBox1 = new AboutBox1();
            aboutBox1.ShowDialog();
        }



        private void main_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both text boxes are parsed as hexadecimal digits without a 0x prefix, so "1A0" means
        /// 0x1A0. If either parse fails, nothing is written.
        /// </summary>
        private void reg_write_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = (KKT_Class_State)(0x17);

            uint read_address;
            uint[] write_regs = { 0 };

            if (uint.TryParse(reg_address_tb.Text, NumberStyles.HexNumber, null, out read_address) && uint.TryParse(reg_value_tb.Text, NumberStyles.HexNumber, null, out write_regs[0]))
            {
                ret = ksocIntegration.Device_Write_Reg(read_address, write_regs);
            }
        }

        /// <summary>
        /// The word count is parsed as hex too, so "10" reads 16 words. After a successful read,
        /// read_address advances by 4 for each returned word and ends just past the last word read.
        /// </summary>
        private void reg_read_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = (KKT_Class_State)(0x17);

            uint read_address = 0;
            int read_len;
            uint[] read_regs = null;

            if (uint.TryParse(reg_address_tb.Text, NumberStyles.HexNumber, null, out read_address) && int.TryParse(num_of_words_tb.Text, NumberStyles.HexNumber, null, out read_len))
            {
                ret = ksocIntegration.Device_Read_Reg(read_address, read_len, ref read_regs);
            }

            if (ret == KKT_Class_State.KKT_CLASS_OK)
            {
                foreach (UInt32 r in read_regs)
                {
                    read_address = read_address + 4;
                }
            }
        }



        /// <summary>
        /// The cast keeps only the low 16 bits of the parsed address, so 0x12345 reads register
        /// 0x2345.
        /// </summary>
        private void rfic_reg_read_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = (KKT_Class_State)(0x17);

            uint read_address = 0;
            UInt16 read_rfic_reg = 0;

            if (uint.TryParse(rfic_reg_address_tb.Text, NumberStyles.HexNumber, null, out read_address))
            {
                ret = ksocIntegration.RFIC_Cmd_Read((UInt16)(read_address), ref read_rfic_reg);
            }
        }


        private void rfic_reg_write_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = (KKT_Class_State)(0x17);

            uint read_address = 0;
            uint write_reg_value = 0;

            if (uint.TryParse(rfic_reg_address_tb.Text, NumberStyles.HexNumber, null, out read_address))
            {
                if (uint.TryParse(rfic_reg_value_tb.Text, NumberStyles.HexNumber, null, out write_reg_value))
                {
                    // Packs the address into the upper 16 bits and the value's low 16 bits below
                    // it. Address 0x12 with value 0x3456 gives 0x00123456, and a value of 0x12345
                    // is masked to 0x2345. Address bits above bit 15 are shifted out of the 32-bit
                    // result.
                    uint write_reg = (read_address << 16) + (0xFFFF & write_reg_value);
                    ret = ksocIntegration.RFIC_Cmd_Write(write_reg);
                }
            }
        }

        private void rfic_enable_15but_address_cb_CheckedChanged(object sender, EventArgs e)
        {

        }

        /*
         * Timer update while the chartting function activated.
         */
        void charttingUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Drains every frame the library has buffered within one tick and stops at the first
            // non-OK result, so a 10 ms tick can deliver several frames or none. Each frame
            // replaces the chart data.
            while (true)
            {
                KKT_Class_State tmp =
                    ksocIntegration.MassDataBuffer_Get(ref frameData.ch1_frameCount, ref frameData.ch1, ref frameData.ch2_frameCount, ref frameData.ch2);

                if (tmp != KKT_Class_State.KKT_CLASS_OK)
                {
                    break;
                }

                realtimeChartForm.setData(frameData.ch1, frameData.ch2);
                int one_ch1_frame_advance_count = frameData.ch1_frameCount - prevFrameData.ch1_frameCount;
                int one_ch2_frame_advance_count = frameData.ch2_frameCount - prevFrameData.ch2_frameCount;

                // Stored after the difference is taken, so the next frame is compared with this
                // one.
                prevFrameData.ch1_frameCount = frameData.ch1_frameCount;
                prevFrameData.ch2_frameCount = frameData.ch2_frameCount;

            }
        }

        /// <summary>
        /// Starting shows the chart window (recreating it if it was disposed), starts a new 10 ms
        /// timer and then starts the mass-data buffer in original mode. Stopping stops the buffer
        /// first, then the timer, then closes the window.
        /// </summary>
        private void get_raw_data_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret;

            if (get_raw_data_bt.Text == drawingAdcChartStartStr)
            {
                get_raw_data_bt.Text = drawingAdcChartStopStr;
                get_raw_data_bt.BackColor = drawingCharButtom_StopColor;

                if (realtimeChartForm == null || realtimeChartForm.IsDisposed)
                {
                    realtimeChartForm = new RealtimeChartForm(this);
                }

                realtimeChartForm.Show();

                // A new Timer with its Tick handler is created on every start. The stop branch
                // stops whichever instance the field holds at that moment.
                charttingUpdateTimer = new System.Windows.Forms.Timer();
                charttingUpdateTimer.Tick += new EventHandler(charttingUpdateTimer_Tick);
                charttingUpdateTimer.Interval = 10; /* mass data fetch interval - 10 (ms) */
                charttingUpdateTimer.Start();

                ret = ksocIntegration.MassDataBuffer_Start(KSOC_Lib.MassDataProc_Type.MassData_Original, 0);

            }
            else
            {
                get_raw_data_bt.Text = drawingAdcChartStartStr;
                get_raw_data_bt.BackColor = drawingCharButtom_StartColor;



                ret = ksocIntegration.MassDataBuffer_Stop();

                charttingUpdateTimer.Stop();
                realtimeChartForm.setClose();
                realtimeChartForm.Close();
            }
        }


        /// <summary>
        /// Starts the buffer in original mode and shows the chart. A newly created window gets a
        /// FormClosing hook that posts a click on the stop button through BeginInvoke, so closing
        /// the window also stops the buffer, just after the closing event returns.
        /// </summary>
        private void ges_proc_start_normal_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = ksocIntegration.MassDataBuffer_Start(KSOC_Lib.MassDataProc_Type.MassData_Original, 0);

            if (realtimeChartForm == null || realtimeChartForm.IsDisposed)
            {
                realtimeChartForm = new RealtimeChartForm(this);
                realtimeChartForm.FormClosing += new FormClosingEventHandler(
                  delegate (Object sender1, FormClosingEventArgs e1)
                  {
                      this.BeginInvoke(new EventHandler(
                        delegate (Object by, EventArgs g)
                        {
                            Gesture_polling_stop_bt.PerformClick();
                        }));
                  }
                );
            }

            realtimeChartForm.Show();
        }

        /// <summary>
        /// Same as the normal start but with MassData_Diff processing. The closing hook is attached
        /// only when a window is created, so a reused window keeps the hook it got first.
        /// </summary>
        private void ges_proc_start_test_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = ksocIntegration.MassDataBuffer_Start(KSOC_Lib.MassDataProc_Type.MassData_Diff, 0);

            if (realtimeChartForm == null || realtimeChartForm.IsDisposed)
            {
                realtimeChartForm = new RealtimeChartForm(this);
                realtimeChartForm.FormClosing += new FormClosingEventHandler(
                  delegate (Object sender1, FormClosingEventArgs e1)
                  {
                      this.BeginInvoke(new EventHandler(
                        delegate (Object by, EventArgs g)
                        {
                            Gesture_polling_stop_bt.PerformClick();
                        }));
                  }
                );
            }

            realtimeChartForm.Show();
        }

        private void Gesture_polling_stop_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret = ksocIntegration.MassDataBuffer_Stop();

            if (realtimeChartForm != null)
            {
                realtimeChartForm.setClose();
                realtimeChartForm.Close();
            }
        }

        /// <summary>
        /// Fetches one buffered frame on demand. On success it sends the frame to the chart window
        /// and formats the samples as hex text.
        /// </summary>
        private void get_gesture_data_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret;
            string id_msg = "";
            ret = ksocIntegration.MassDataBuffer_Get(ref frameData.ch1_frameCount, ref frameData.ch1, ref frameData.ch2_frameCount, ref frameData.ch2);

            if (ret == KKT_Class_State.KKT_CLASS_OK)
            {
                realtimeChartForm.setData(frameData.ch1, frameData.ch2);
            }

            if (ret == KKT_Class_State.KKT_CLASS_OK)
            {
                id_msg = " CH1 : ";
                foreach (short entry in frameData.ch1)
                {
                    // The ushort cast shows negative samples in two's complement: -1 becomes
                    // 0xFFFF and 256 becomes 0x0100.
                    UInt16 entry_uInt16 = (ushort)(entry);
                    id_msg = id_msg + string.Format(" 0x{0:X04},", entry_uInt16);
                }

                id_msg = " CH2 : ";
                foreach (short entry in frameData.ch2)
                {
                    UInt16 entry_uInt16 = (ushort)(entry);
                    id_msg = id_msg + string.Format(" 0x{0:X04},", entry_uInt16);
                }
            }
        }


        /// <summary>
        /// Queries the library's mass-data worker thread. status is true only when a thread is
        /// returned and that thread is alive.
        /// </summary>
        private void info_bt_Click(object sender, EventArgs e)
        {
            KKT_Class_State ret;

            bool status;
            int thread_product_addr;
            int normalThreadIndex;
            Thread thd_info;
            ret = ksocIntegration.MassDataBuffer_Info(out thd_info, out thread_product_addr, out normalThreadIndex);
            status = (thd_info != null ? thd_info.IsAlive : false);
        }

        private void disconnectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ksocIntegration.CloseUsbDevice();
        }


        /// <summary>
        /// Aborts every worker this form started and then closes the device, so no form thread
        /// keeps talking to the device after the window closes.
        /// </summary>
        private void KSOC_TOOLS_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_ConnectThread.Abort();

            if (m_DumpFlashThread != null)
            {
                m_DumpFlashThread.Abort();
                m_DumpFlashThread = null;
            }

            if (m_UpdateThread != null)
            {
                m_UpdateThread.Abort();
                m_UpdateThread = null;
            }

            if (m_EraseExROMThread != null)
            {
                m_EraseExROMThread.Abort();
                m_EraseExROMThread = null;
            }

            ksocIntegration.CloseUsbDevice();
        }

        /// <summary>
        /// Stress test on a thread-pool task. It runs up to 100 connect/close cycles over VCP0,
        /// waiting 500 ms after each connect and each close, and stops at the first failed connect.
        /// A full run takes about 100 s.
        /// </summary>
        private void test_vcp_connect_bt_Click(object sender, EventArgs e)
        {
            Task task = Task.Run(() =>
            {
                KKT_Class_State ret;

                    for (int i = 0; i < 100; i++)
                    {
                        ret = ksocIntegration.ConnectUsbDevice(Kit_Communication_Type.VCP0,
                                                                KKT_USB_Device_Index.KKT_USB_DEVICE_0);
                        if (ret != KKT_Class_State.KKT_CLASS_OK)
                        {
                            break;
                        }

                        Thread.Sleep(500);


                        ksocIntegration.CloseUsbDevice();

                        Thread.Sleep(500);
                    }
                });
        }

        /// <summary>
        /// Log mode is 1 while the box is checked and 0 otherwise.
        /// </summary>
        private void reg_log_enable_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (reg_log_enable_cb.Checked == true)
            {
                ksocIntegration.KSOC_Set_Config(Ksoc_Config_Type.KSOC_CONFIG_LOG_MODE, 1);
            }
            else
            {
                ksocIntegration.KSOC_Set_Config(Ksoc_Config_Type.KSOC_CONFIG_LOG_MODE, 0);
            }
        }

        private void test_vcp_pkg_bt_Click(object sender, EventArgs e)
        {
            Task task = Task.Run(() =>
            {
                test_vcp_pkg();
            });
        }

        /// <summary>
        /// Loopback test: 100 rounds, each sending 14336 random bytes with VCP_SET_PKG and reading
        /// them back with VCP_GET_PKG. It stops at the first round where either call fails, the
        /// reply length differs or any byte differs.
        /// </summary>
        private void test_vcp_pkg()
        {
            int count = 14336;
            byte[] data = new byte[count];
            byte size = 0;
            byte[] pkg = null;
            bool isMismatched = false;
            bool isMatched = false;
            // Seeded from a new GUID's hash, so each run sends different data. rnd.Next(255)
            // yields 0 to 254.
            Random rnd = new Random(Guid.NewGuid().GetHashCode());

            for (int i = 0; i < 100; i++)
            {
                isMatched = false;

                for (int j = 0; j < count; j++)
                {
                    data[j] = (byte)rnd.Next(255);
                }

                KKT_Class_State status = ksocIntegration.VCP_SET_PKG(0x80, data);

                if (status == KKT_Class_State.KKT_CLASS_OK)
                {
                    status = ksocIntegration.VCP_GET_PKG(ref size, ref pkg);

                    if (status == KKT_Class_State.KKT_CLASS_OK && data.Length == pkg.Length)
                    {
                        isMismatched = false;
                        for (int j = 0; j < count; j++)
                        {
                            if (data[j] != pkg[j])
                            {
                                isMismatched = true;
                                break;
                            }
                        }

                        if (!isMismatched)
                        {
                            isMatched = true;
                        }
                    }
                }

                if (!isMatched)
                {
                    break;
                }

                Thread.Sleep(10);
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Cancelling the dialog keeps the previous file. A chosen file replaces filename and
        /// filesize, and the programming button is enabled only if a device is connected.
        /// </summary>
        private void BtnLoadFwFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog theDialog = openFileDialog1;
            theDialog.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";

            if (theDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            filename = null;
            filesize = 0;
            Console.WriteLine("imported image\n");
            filename = theDialog.FileName;
            filesize = (int)(new System.IO.FileInfo(filename).Length);
            Console.WriteLine("filename is {0}\n", filename);
            Console.WriteLine("filesize is {0}\n", filesize);

            if (theDialog.FileName.Length > 0)
            {
                label_file_name.Text = Path.GetFileName(filename) + " ( " + filesize.ToString() + " bytes )";
            }

            add_log_string("filename: " + label_file_name.Text);

            if (m_DeviceConnected == true && filename != null)
            {
                this.BtnProgramming.Enabled = true;
            }
            else
            {
                this.BtnProgramming.Enabled = false;
            }

        }

        /// <summary>
        /// Reads flash from address 0 in 256-byte blocks (64 words per Flash_Read_Reg) into a file
        /// in the working directory. Type 0 reads filesize bytes into K60SOC_M0_Dump.bin; type 1
        /// reads 384 KB into K60SOC_M0.bin; any other type reads nothing because read_size stays 0.
        /// Whole blocks are written, so a filesize of 1000 gives four blocks, 1024 bytes.
        /// </summary>
        void dump_image(int type)
        {
            int read_size = 0;

            int offset = 0;
            int len = 4;
            int PayloadLenMax = 256;
            int count = PayloadLenMax / len;
            uint[] read_data = new uint[count];

            String filename = "K60SOC_M0_Dump.bin";

            if (type == 0)
            {
                /* Dump user image */
                read_size = filesize;
                filename = "K60SOC_M0_Dump.bin";
            }
            else if (type == 1)
            {
                read_size = 384 * 1024;
                filename = "K60SOC_M0.bin";
            }

            KKT_Class_State ret;

            try
            {
                // The old file is deleted first because the stream below opens in Append mode. An
                // IOException, such as the file being in use, is only printed.
                File.Delete(filename);
            }
            catch (IOException e)
            {
                Console.WriteLine(e.Message);
            }

            using (System.IO.FileStream output = new System.IO.FileStream(filename,
                                            System.IO.FileMode.Append, System.IO.FileAccess.Write))
            {
                int total_size = read_size;

                // If the flash is not ready, the method returns and leaves an empty file.
                ret = ksocIntegration.Flash_Ready_Check();
                if (ret != KKT_Class_State.KKT_CLASS_OK)
                {
                    return;
                }

                while (total_size > 0)
                {
                    Array.Clear(read_data, 0, read_data.Length);

                    byte[] read_data_byte = new byte[read_data.Length * 4];

                    ret = ksocIntegration.Flash_Read_Reg((uint)offset, count, ref read_data);
                    // A checksum error repeats the same block, because offset and total_size
                    // advance only after a good read. Any other error ends the dump with whatever
                    // has been written so far.
                    if (ret != KKT_Class_State.KKT_CLASS_OK)
                    {
                        if (ret == KKT_Class_State.KKT_CLASS_SERIAL_COMM_API_SERIAL_RESPONSE_CHECKSUM_ERROR)
                        {
                            continue;
                        }
                        break;
                    }

                    // Copies the words in memory order, so each word's bytes reach the file in the
                    // host's byte order (low byte first on little-endian machines).
                    System.Buffer.BlockCopy(read_data, 0, read_data_byte, 0, read_data.Length * 4);
                    output.Write(read_data_byte, 0, read_data_byte.Length);


                    total_size -= PayloadLenMax;
                    offset = offset + PayloadLenMax;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.progressBar1.PerformStep();
                    }));

                }

                output.Close();
            }
        }

        KKT_Class_State send_chunk(byte[] source, int oft)
        {
            /*
             * Check (1) data length aligned 4-bytes or not
             *       (2) convert byte to unit 32 according chip endian.  
             */

            int data_len = source.Length / 4;
            // data_len is rounded up to whole words: 4098 bytes give 1024 full words plus one
            // more, with remain = 2.
            int remain = source.Length % 4;
            if (remain != 0)
            {
                data_len++;
            }

            uint[] parameter = new uint[data_len];
            int index_of_source = 0;
            byte[] write_byte = new byte[4];

            for (int i = 0; i < data_len; i++)
            {
                // The last word of an unaligned buffer takes the remaining bytes first and 0xFF in
                // the unused positions. Two trailing bytes 11 22 become the word built from 11 22
                // FF FF.
                if ((remain != 0) && ((i == (data_len - 1))))
                {
                    /* Current index is out of byte source boundary */
                    for (int j = 0; j < 4; j++)
                    {
                        write_byte[j] = 0xFF;
                        if (j < remain)
                        {
                            write_byte[j] = source[index_of_source++];
                        }
                    }
                }
                else
                {
                    write_byte[0] = source[index_of_source++];
                    write_byte[1] = source[index_of_source++];
                    write_byte[2] = source[index_of_source++];
                    write_byte[3] = source[index_of_source++];
                }

                // BitConverter uses the machine's byte order, so on a little-endian host byte 0
                // becomes the low byte of each word.
                parameter[i] = System.BitConverter.ToUInt32(write_byte, 0);
            }

            this.Invoke(new MethodInvoker(() =>
            {
                progressBar1.PerformStep();
            }));

            // The progress bar has already stepped once for this chunk. All words go in one write
            // starting at oft.
            KKT_Class_State ret = ksocIntegration.Flash_Write_Reg((uint)oft, parameter);

            return ret;
        }

        /// <summary>
        /// Dumps filesize bytes with dump_image(0) and compares them byte for byte with the start
        /// of the selected file. ReadBytes stops at end of file, so a short dump gives arrays of
        /// different lengths and SequenceEqual returns false.
        /// </summary>
        bool verify_flash()
        {
            dump_image(0);
            using (FileStream fsSource = new FileStream(filename,
                FileMode.Open, FileAccess.Read, FileShare.Read))
            using (FileStream fsFlash = new FileStream("K60SOC_M0_Dump.bin",
            FileMode.Open, FileAccess.Read, FileShare.Read))
            using (BinaryReader brSource = new BinaryReader(fsSource))
            using (BinaryReader brFlash = new BinaryReader(fsFlash))
            {
                byte[] source = brSource.ReadBytes(filesize);
                byte[] flash = brFlash.ReadBytes(filesize);

                if (!source.SequenceEqual(flash))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }


        /// <summary>
        /// Runs the erase, program and verify sequence on m_UpdateThread. The full-flash path erases
        /// from address 0. The bootloader-keeping path, available only on K60168A variants, first
        /// checks that the image's bootloader matches the one in flash, then erases and writes past
        /// it. Every 1 KB block is read back and compared as it is written.
        /// </summary>
        private void RunFWUpdate()
        {
            int erase_size;
            int offset;

            // Disables the file and program buttons for the whole run; each return path below
            // enables them again.
            this.Invoke(new MethodInvoker(() =>
            {
                m_ReconnectEnabled = false;
                this.progressBar1.Visible = true;

                this.BtnProgramming.Enabled = false;
                this.BtnLoadFwFile.Enabled = false;
            }));

            // On a mismatch nothing has been erased yet, and the buttons are restored before the
            // message box appears.
            if (!m_IsUpdateAllFlash)
            {
                if (chipType == KSOC_Chip_Type.K60168A_WITH_BL || chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.progressBar1.CustomText = "Checking/Comparing Bootloader ...";
                    }));
                    bool ret = isBootloaderEqual();
                    if (!ret)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.BtnProgramming.Enabled = true;
                            this.BtnLoadFwFile.Enabled = true;
                            this.progressBar1.Visible = false;
                            m_ReconnectEnabled = true;

                            MessageBox.Show("" + "Bootloader mismatch! Please make \"Update All Flash\" option checked first.",
                                    "" + "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }));
                        return;
                    }
                }
            }

            KKT_Class_State ret_status = KKT_Class_State.KKT_CLASS_OK;

            // Erase granularity is 64 KB sectors, or 4 KB for K60169 (set below). Programming
            // always uses 1 KB blocks of 256 words.
            int erase_align = 65536;
            const int program_align = 1024; /* Payload = 256 Int32 = 1024 bytes*/

            byte[] readByteArray = new byte[program_align];
            byte[] writeByteArray = new byte[program_align];

            uint[] pData = new uint[program_align / 4];
            uint[] rData = new uint[program_align / 4];

            int file_size = filesize;
            double user_table_size;

            // For a complete K60169 image of 172032 bytes, 172032 - 0x29000 = 4096. For a complete
            // K60168 image of 397312 bytes, 397312 - 0x60000 = 4096.
            if (chipType == KSOC_Chip_Type.K60169)
            {
                user_table_size = (filesize - USER_TABLE_ADDRESS_K60169);
                erase_align = 4096;
            }
            else
            {
                user_table_size = (filesize - USER_TABLE_ADDRESS);
            }

            // A size other than 4096 asks the user only on K60168B and K60169; the K60168A types
            // carry on without asking. The box is shown from this worker thread.
            if (user_table_size != 4096)
            {
                if (chipType == KSOC_Chip_Type.K60168B || chipType == KSOC_Chip_Type.K60169)
                {
                    DialogResult result = MessageBox.Show("ERROR @ filesize or user_table_size !!!\r\nDo you want to continue updating ?", "Notification", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (result == DialogResult.No)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.BtnProgramming.Enabled = true;
                            this.BtnLoadFwFile.Enabled = true;
                            this.progressBar1.Visible = false;
                            m_ReconnectEnabled = true;
                        }));
                        return;
                    }
                }
            }
            Console.WriteLine("user_table_size: {0}", user_table_size);
            Console.WriteLine("m_IsNotUpdateUserTable: {0}", m_IsNotUpdateUserTable);
            add_log_string("user_table_size: " + user_table_size);
            add_log_string("m_IsNotUpdateUserTable: " + m_IsNotUpdateUserTable);
            // Dropping the user table shortens the erase range, for example from 397312 to 393216
            // bytes.
            if (m_IsNotUpdateUserTable == true)
            {
                file_size -= (int)user_table_size;
            }

            // Full flash starts at address 0. 397312 bytes / 65536 = 6.06, rounded up to 7
            // sectors, gives erase_size 458752. Without the user table, 393216 bytes is exactly 6
            // sectors. A complete K60169 image is 172032 / 4096 = 42 sectors.
            if (m_IsUpdateAllFlash)
            {
                offset = 0;

                double dErase_size = file_size;
                int sectors = (int)Math.Ceiling(dErase_size / erase_align);

                erase_size = sectors * erase_align;
            }
            else
            {
                if (chipType == KSOC_Chip_Type.K60168A_WITH_BL || chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    // Both K60168A kinds start at 64 KB here. 397312 - 65536 = 331776 bytes, which
                    // is 5.06 rounded up to 6 sectors, so erase_size is 393216 bytes from 0x10000.
                    offset = 0x010000; /* 64kB */
                    file_size -= offset;

                    double dErase_size = file_size;

                    int sectors = (int)Math.Ceiling(dErase_size / erase_align);

                    erase_size = sectors * erase_align;
                }
                else
                {
                    // Any other chip type is refused on this path before anything is erased.
                    MessageBox.Show("ERROR @ RunFWUpdate =>  chipType != K60168A_WITH_BL or K60168A_WITH_NEW_BL!!!", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    add_log_string("ERROR @ RunFWUpdate: chipType = " + chipType);
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.BtnProgramming.Enabled = true;
                        this.BtnLoadFwFile.Enabled = true;
                        this.progressBar1.Visible = false;
                        m_ReconnectEnabled = true;
                    }));
                    return;
                }
            }

            Console.WriteLine("filesize: {0} [0x{0:X}]", filesize, filesize);
            Console.WriteLine("offset: 0x{0:X}", offset);
            Console.WriteLine("erase_size: {0} [0x{0:X}]", erase_size, erase_size);

            this.Invoke(new MethodInvoker(() =>
            {
                this.progressBar1.CustomText = "Erasing " + erase_size.ToString() + " bytes  ( Erase Sector = " + erase_align.ToString() + " )";

                add_log_string("filesize: " + filesize.ToString());
                add_log_string("offset: " + offset.ToString());
                add_log_string("erase_align(sector): " + erase_align.ToString());
                add_log_string("erase_size: " + erase_size.ToString());
                add_log_string("Erasing...");
            }));

            // Timing starts before the erase, so the reported update time includes erasing.
            DateTime updateStartTime = DateTime.Now;
            if (m_IsUpdateAllFlash)
            {
                // On both K60168A kinds the library's erase-ROM flags are set before a full erase.
                // ret_status starts as OK, so other chips go straight to the erase.
                if (chipType == KSOC_Chip_Type.K60168A_WITH_BL || chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    ret_status = ksocIntegration.SetEraseROMFlags(true);
                }
                if(ret_status == KKT_Class_State.KKT_CLASS_OK)
                {
                    ret_status = RunFlashErase(offset, erase_size, erase_align);
                }
                
            }
            else
            {
                if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    Console.WriteLine("RunFlashErase: start @ {0}", 0x8000);
                    // Erasing the single 32 KB block at 0x8000 resets the new bootloader's
                    // erase-ROM flags. The next erase runs only when this one succeeds.
                    ret_status = RunFlashErase(0x8000, 0x8000, 0x8000);  //reset bootloader's erase_rom_flags

        

                        // After the 32 KB erase, the range from 0x10000 computed above is erased.
                        // offset then moves back to 0x8000, so programming starts right after the
                        // 32 KB bootloader; 0x8000 to 0xFFFF was cleared by the first erase.
                        Console.WriteLine("RunFlashErase: {0}", offset);
                    if (ret_status == KKT_Class_State.KKT_CLASS_OK)
                    {
                        ret_status = RunFlashErase(offset, erase_size, erase_align);
                    }

                    offset = 0x8000;

                    Console.WriteLine("offset: {0}", offset);
                }
                else
                {
                    // K60168A_WITH_BL erases from 0x10000 only, leaving its 64 KB bootloader
                    // untouched.
                    ret_status = RunFlashErase(offset, erase_size, erase_align);
                }
            }



            if (ret_status != KKT_Class_State.KKT_CLASS_OK)
            {
                /* Erase failure */
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnProgramming.Enabled = true;
                    this.progressBar1.CustomText = "Erase Fail";
                    BtnLoadFwFile.Enabled = true;
                    m_ReconnectEnabled = true;
                    add_log_string("Erase Fail !");
                }));
                return;
            }

            /*
             * Programming part
             */

            this.Invoke(new MethodInvoker(() =>
            {

                this.progressBar1.Value = 0;
                // One step per 1 KB block: a 397312-byte file gives 388 steps, and a partial last
                // block adds one more.
                this.progressBar1.Maximum = (filesize / program_align);
                if (filesize % program_align != 0)
                {
                    this.progressBar1.Maximum = this.progressBar1.Maximum + 1;
                }
                this.progressBar1.Step = 1;

                progressBar1.CustomText = "Programming";
                add_log_string("Programming...");
            }));

            using (System.IO.FileStream fs = new System.IO.FileStream(filename,
                                                        System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                int program_percentage;
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                int program_size = (int)fs.Length;
                // With a full K60168 image and the user table skipped, 397312 - 4096 = 393216
                // bytes are programmed, exactly 384 blocks.
                if (m_IsNotUpdateUserTable == true)
                {
                    /* Skip User Table (4KB) */
                    program_size -= (int)user_table_size;
                }
                int bytes_program = program_size;

                // Each pass reads the next 1 KB of the file and packs it into 256 words; a short
                // final read leaves the remaining words zero from the Array.Clear calls. The block
                // is written at offset, read back and compared word by word. Any write, read-back
                // or compare failure ends the loop with ret_status not OK.
                do
                {
                    Array.Clear(readByteArray, 0, program_align);
                    Array.Clear(writeByteArray, 0, program_align);
                    Array.Clear(pData, 0, program_align / 4);
                    Array.Clear(rData, 0, program_align / 4);

                    readByteArray = br.ReadBytes(program_align);

                    Array.Copy(readByteArray, 0, writeByteArray, 0, readByteArray.Length);

                    for (int i = 0; i < readByteArray.Length; i += 4)
                    {
                        pData[i / 4] = System.BitConverter.ToUInt32(writeByteArray, i);
                    }

                    // On the bootloader-keeping path the first blocks of the file are read but not
                    // written while bytes_program is still above program_size minus the bootloader
                    // size: 64 blocks for WITH_BL, 32 for WITH_NEW_BL. offset does not move
                    // meanwhile, and continue jumps to the while test. The first block written
                    // (file offset 0x10000 or 0x8000) therefore lands at the same flash address.
                    if (!m_IsUpdateAllFlash)
                    {
                        if (chipType == KSOC_Chip_Type.K60168A_WITH_BL)
                        {
                            if (bytes_program > program_size - OLD_BOOTLOADER_LAST_ADDRESS - 1)
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    this.progressBar1.PerformStep();
                                }));
                                bytes_program = bytes_program - program_align;
                                continue;
                            }
                        }
                        else if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                        {
                            if (bytes_program > program_size - NEW_BOOTLOADER_LAST_ADDRESS - 1)
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    this.progressBar1.PerformStep();
                                }));
                                bytes_program = bytes_program - program_align;
                                continue;
                            }
                        }
                        else
                        {
                            MessageBox.Show("ERROR#2 @ RunFWUpdate =>  chipType != K60168A_WITH_BL or K60168A_WITH_NEW_BL!!!", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            add_log_string("ERROR#2 @ RunFWUpdate: chipType = " + chipType);
                            this.Invoke(new MethodInvoker(() =>
                            {
                                this.BtnProgramming.Enabled = true;
                                this.BtnLoadFwFile.Enabled = true;
                                this.progressBar1.Visible = false;
                                m_ReconnectEnabled = true;
                            }));
                            return;
                        }
                    }

                    // Always writes the full 256-word block at offset.
                    ret_status = ksocIntegration.Flash_Write_Reg((uint)offset, pData);

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }
                    // Reads the same 256 words back for the compare below.
                    ret_status = ksocIntegration.Flash_Read_Reg((uint)offset, program_align / 4, ref rData);

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    // The first differing word is logged with its flash address, offset + i * 4,
                    // and the run is marked as a verify failure.
                    for (int i = 0; i < (program_align / 4); i++)
                    {
                        if (pData[i] != rData[i])
                        {
                            CodeHelp.OutputLogMsg(String.Format("Compare DWORD:0x{0:X08} fail  write:0x{1:X08} read:0x{2:X08} ", offset + i * 4, pData[i], rData[i]));
                            ret_status = KKT_Class_State.KKT_CLASS_CUSTOM_UART_RSP_DATA_NOT_MATCH;
                            break;
                        }
                    }

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    // progressBar1.Value counts blocks handled, skipped ones included, so it reads
                    // as kilobytes. A log line is added when 100 * bytes_program / program_size is
                    // a multiple of 10. With integer division that can happen on several
                    // consecutive blocks.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.progressBar1.PerformStep();
                        progressBar1.CustomText = "Programming " + progressBar1.Value.ToString() + "K bytes ( " + bytes_program.ToString() + " bytes remaining )";

                        program_percentage = (100 * bytes_program / program_size);
                        if (program_percentage % 10 == 0)
                        {
                            add_log_string("Programming: " + progressBar1.Value.ToString() + " K bytes");
                        }
                    }));

                    // On the last block bytes_program can drop below zero when program_size is not
                    // a multiple of 1024, which also ends the loop.
                    bytes_program = bytes_program - program_align;
                    offset += program_align;
                }
                while (bytes_program > 0);
                br.Close();
                fs.Close();
            }

            // Reports the seconds since just before the erase, waits 1 s and asks the user to
            // power-cycle. OK sends a software reset and restarts detection from scratch; Cancel
            // leaves the current connection as it is.
            if (ret_status == KKT_Class_State.KKT_CLASS_OK)
            {
                int update_time_sec = (int)DateTime.Now.Subtract(updateStartTime).TotalSeconds;
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnProgramming.Enabled = true;
                    this.progressBar1.CustomText = "Done ( " + update_time_sec.ToString() + " seconds )";
                    BtnLoadFwFile.Enabled = true;
                    m_ReconnectEnabled = true;

                    add_log_string("Done !");
                    add_log_string("FW Update Time = " + update_time_sec.ToString() + " seconds ");
                }));
				
                Thread.Sleep(1000);
				DialogResult cmd_ret_1 = MessageBox.Show("Please power off the device then power on to reload the new firmware !\n\nClick [OK] button to send SW Reset cmd to the device.", "Notification", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
				
				if (cmd_ret_1 == DialogResult.OK)
				{
                    add_log_string("SW Reset !");
                    ret_status = ksocIntegration.Reset_Device();

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        add_log_string("ERROR @ SW Reset ! status = " + ret_status);
                    }

				    
                    // Detection is restarted only if a connect thread is recorded. The device is
                    // closed and given 2 s before that thread is aborted, and m_mutex is dropped
                    // for the same reason as in onDevNotify.
                    if (m_ConnectThread != null)
                    {
                        add_log_string("CloseUsbDevice !");
                        ksocIntegration.CloseUsbDevice();
                        Thread.Sleep(2000);
                        m_ConnectThread.Abort();
                        if (m_mutex != null)
                        {
                            m_mutex = null;
                        }
                        m_ConnectThread = null;
                    }
                   

                    add_log_string("Reset UI !");
                    this.Invoke(new MethodInvoker(() =>
                    {
                        m_IsOldFwVersion = false;
                        UpdateFWUI();

                        label3.Text = "Firmware Version : ";
                        label_fw_ver.Text = "";
                        label_fw_ver.ForeColor = Color.Blue;

                        label7.Text = "AI Weight Version : ";
                        label_ai_ver.Text = "";
                        label8.Text = "";
                        label_not_user.Text = "";
                        this.BtnProgramming.Enabled = false;
                        this.progressBar1.Value = 0;
                        this.progressBar1.CustomText = "";
                    }));

                    // After a further 1 s a new connect thread runs KSOC_Auto_Connect, which
                    // classifies the reset device again.
                    add_log_string("Create KSOC_Auto_Connect Thread !");
					Thread.Sleep(1000);
                    m_ConnectThread = new Thread(KSOC_Auto_Connect);
                    m_ConnectThread.IsBackground = false;
                    m_ConnectThread.Start();
                }
            }
            else
            {
                // The progress text "Programming Fail" covers write, read-back and compare
                // failures alike.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnProgramming.Enabled = true;
                    this.progressBar1.CustomText = "Programming Fail";
                    BtnLoadFwFile.Enabled = true;
                    m_ReconnectEnabled = true;

                    add_log_string("Programming Fail !");
                }));
            }

            return;
        }

        /// <summary>
        /// Single entry point for erasing; it passes its arguments unchanged to the batch loop.
        /// </summary>
        KKT_Class_State RunFlashErase(int offset, int erase_size, int erase_align)
        {
            return RunBatchFlashErase(offset, erase_size, erase_align);
        }

        /// <summary>
        /// Sends one Flash_Erase_Cmd of erase_align bytes per pass, moving offset by erase_align
        /// until erase_size is covered, and stops at the first failure. For offset 0x10000,
        /// erase_size 393216 and 64 KB sectors that is six commands, at 0x10000 through 0x60000. If
        /// erase_size is not positive, no command is sent and the value set before the loop is
        /// returned.
        /// </summary>
        KKT_Class_State RunBatchFlashErase(int offset, int erase_size, int erase_align)
        {
            KKT_Class_State ret_status = (KKT_Class_State)(0x17);

            int target_erase_size = erase_size;

            while (target_erase_size > 0)
            {
                /* Erase one sector each time */
                this.Invoke(new MethodInvoker(() =>
                {
                    // Shows the total size and the part still to erase. The Refresh calls repaint
                    // the bar and its containers at once.
                    this.progressBar1.CustomText = "Erasing " + erase_size.ToString() + " bytes  ( Erase Sector = " + erase_align.ToString() + " ) [" + target_erase_size.ToString() + "]";

                    this.progressBar1.Refresh();
                    this.groupBox3.Refresh();
                    this.tabPage2.Refresh();
                    this.main_tabControl.Refresh();
                }));
                Console.WriteLine("offset: {0}, erase_align: {1}", offset, erase_align);

                ret_status = ksocIntegration.Flash_Erase_Cmd((UInt32)offset, erase_align);

                if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                {
                    break;
                }

                offset += erase_align;
                target_erase_size -= erase_align;
            }

            return ret_status;
        }

        /// <summary>
        /// Returns the old-style version when the library's GetOldFWVersion succeeds. Otherwise it
        /// clears version and returns whatever GetFWVersion reports.
        /// </summary>
        KKT_Class_State GetOldFWVersion(out string version)
        {

            KKT_Class_State ret = (KKT_Class_State)(0x17);
            version = "";

            ret = ksocIntegration.GetOldFWVersion(ref version);
            Console.WriteLine("GetOldFWVersion: {0}", version);

            if (ret == KKT_Class_State.KKT_CLASS_OK)
            {
                return ret;
            }

            version = "";

            // Fallback query; its result and version are passed straight back to the caller.
            ret = ksocIntegration.GetFWVersion(ref version);

            Console.WriteLine("GetOldFWVersion2: {0}", version);

            return ret;
        }

        /// <summary>
        /// Goes through Invoke because KSOC_Auto_Connect calls it from its worker thread.
        /// </summary>
        private void CheckBtnProgrammingEnable()
        {
            if (m_DeviceConnected == true && filename != null)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnProgramming.Enabled = true;
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnProgramming.Enabled = false;
                }));
            }
        }

        /// <summary>
        /// The button stays disabled while the update runs, and RunFWUpdate enables it again.
        /// Without a selected file it is re-enabled at once and nothing starts.
        /// </summary>
        private void BtnProgramming_Click(object sender, EventArgs e)
        {
            this.BtnProgramming.Enabled = false;

            if (this.filename == null || this.filename.Length == 0)
            {
                this.BtnProgramming.Enabled = true;
                return;
            }

            // Read here on the UI thread so the worker uses the option as it was at the moment of
            // the click.
            m_IsUpdateAllFlash = checkBoxUpdateAllFlash.Checked;
            m_UpdateThread = new Thread(RunFWUpdate);
            m_UpdateThread.Start();
        }

        /// <summary>
        /// Compares the first 32 KB (WITH_NEW_BL) or 64 KB (WITH_BL) of the selected file with
        /// flash from address 0, 1 KB at a time, so 32 or 64 reads. Returns false for any other
        /// chip type, for a failed read, or at the first differing word, which is logged with its
        /// address.
        /// </summary>
        private Boolean isBootloaderEqual()
        {
            const int program_align = 1024; /* Payload = 256 Int32 = 1024 bytes*/

            int bootloader_end_address;

            if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
            {
                bootloader_end_address = NEW_BOOTLOADER_LAST_ADDRESS + 1;
            }
            else if (chipType == KSOC_Chip_Type.K60168A_WITH_BL)
            {
                bootloader_end_address = OLD_BOOTLOADER_LAST_ADDRESS + 1;
            }
            else
            {
                return false;
            }
            int bootloader_total_size = bootloader_end_address;

            byte[] readByteArray = new byte[program_align];
            uint[] pData = new uint[program_align / 4];
            uint[] rData = new uint[program_align / 4];
            int offset = 0;

            KKT_Class_State ret_status = (KKT_Class_State)(0x17);

            using (System.IO.FileStream fs = new System.IO.FileStream(filename,
                                                        System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

                do
                {
                    Array.Clear(readByteArray, 0, program_align);
                    Array.Clear(rData, 0, program_align / 4);

                    readByteArray = br.ReadBytes(program_align);

                    for (int i = 0; i < readByteArray.Length; i += 4)
                    {
                        pData[i / 4] = System.BitConverter.ToUInt32(readByteArray, i);  /* Merge 4 bytes -> 1 DWORD */
                    }

                    ret_status = ksocIntegration.Flash_Read_Reg((uint)offset, program_align / 4, ref rData);

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    for (int i = 0; i < pData.Length; i++)
                    {
                        if (pData[i] != rData[i])
                        {
                            CodeHelp.OutputLogMsg(String.Format("[isBootloaderEqual] Compare DWORD:0x{0:X08} fail  file:0x{1:X08} read:0x{2:X08} ", offset + i * 4, pData[i], rData[i]));
                            ret_status = KKT_Class_State.KKT_CLASS_CUSTOM_UART_RSP_DATA_NOT_MATCH; /* treat as verify fail */
                            break;
                        }
                    }

                    if (ret_status != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    // Both loop conditions follow the same count, so the loop ends once
                    // bootloader_end_address bytes have been compared.
                    bootloader_total_size = bootloader_total_size - program_align;
                    offset += program_align;
                }
                while (bootloader_total_size > 0 && (offset <= (bootloader_end_address - 1)));
                br.Close();
                fs.Close();
            }

            return ret_status == KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// Sets the progress range and runs dump_image(1) for its fixed 384 KB read. The maximum
        /// stays 96 unless filesize is not a multiple of 4096, in which case it becomes filesize /
        /// 4096 + 1.
        /// </summary>
        private void BtnDumpFlash_action()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                progressBar1.Value = 0;

                progressBar1.Maximum = 96;
                if (filesize % 4096 != 0)
                {
                    progressBar1.Maximum = (filesize / 4096) + 1;
                }
                progressBar1.Step = 1;
                progressBar1.CustomText = "Dumping Flash";
            }));

            dump_image(1);

            this.Invoke(new MethodInvoker(() =>
            {
                progressBar1.CustomText = "Done";
            }));
        }

        /// <summary>
        /// Runs dump_image(0) on the UI thread, so the window does not respond until the read-back
        /// of filesize bytes ends.
        /// </summary>
        private void BtnDumpFlash_Click(object sender, EventArgs e)
        {
            dump_image(0);
        }

        private void utilityToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void BtnEraseFlashOnly_Click(object sender, EventArgs e)
        {
            while (true)
            {
                KKT_Class_State ret;

                // Erases from 0 with the user-table address (384 KB) as the size argument, then
                // writes the first 4 KB of a file with a fixed name. The loop runs once and leaves
                // early when one of these calls fails.
                ret = ksocIntegration.Flash_Erase_Cmd(0, USER_TABLE_ADDRESS);

                if (ret != KSOC_Lib.KKT_Class_State.KKT_CLASS_OK)
                {
                    break;
                }

                // One 4 KB page is read from the file. send_chunk packs it into 1024 words and
                // writes them starting at address 0.
                int pageSize = 4096;
                byte[] readByteArray = new byte[pageSize];
                int targetAddress = 0;
                string targetFilePath = "KKT_SOC_20200731_200231.bin";

                // The fixed file name is looked up in the working directory; opening it throws if
                // it is missing.
                using (System.IO.FileStream fs = new System.IO.FileStream(targetFilePath,
                                                      System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                    int remainBytes = (int)fs.Length;

                    Array.Clear(readByteArray, 0, readByteArray.Length);

                    readByteArray = br.ReadBytes(pageSize);

                    // A failed write leaves the loop at once.
                    ret = send_chunk(readByteArray, targetAddress);

                    if (ret != KSOC_Lib.KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    remainBytes -= pageSize;
                    targetAddress = targetAddress + pageSize;

                    if (ret == KSOC_Lib.KKT_Class_State.KKT_CLASS_OK)
                    {
                        br.Close();
                    }
                    fs.Close();

                }
                break;
            }


        }

        /// <summary>
        /// Keeps m_IsNotUpdateUserTable in step with the checkbox and describes in label_not_user
        /// what will be written for the current chip and options. Both checkbox handlers and
        /// UpdateFWUI call it, so the label follows either option and the detected chip. The sizes
        /// in the text are fixed and not computed from the selected file.
        /// </summary>
        private void checkBoxNotUpdateUserTable_CheckedChanged_items()
        {
            if (this.checkBoxNotUpdateUserTable.Checked == true)
            {
                /* Not update user table */
                m_IsNotUpdateUserTable = true;
                if (chipType == KSOC_Chip_Type.K60168B)
                {
                    label_not_user.Text = "[ Ext Code + AI ] (388K - 4K)";
                }
                else if (chipType == KSOC_Chip_Type.K60169)
                {
                    label_not_user.Text = "[ Ext Code + AI ] (168K - 4K)";
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITHOUT_BL)
                {
                    // UpdateFWUI unchecks and disables this checkbox for K60168A_WITHOUT_BL, so
                    // this text shows only if it is checked some other way.
                    label_not_user.Text = "!!! ERROR !!!";
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITH_BL)
                {
                    if (checkBoxUpdateAllFlash.Checked == true)
                    {
                        label_not_user.Text = "[ BL Code + Ext Code + AI ] (388K - 4K)";
                    }
                    else
                    {
                        label_not_user.Text = "[ Ext Code + AI ] (388K - 64K - 4K)";
                    }
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    if (checkBoxUpdateAllFlash.Checked == true)
                    {
                        label_not_user.Text = "[ BL Code + Ext Code + AI ] (388K - 4K)";
                    }
                    else
                    {
                        label_not_user.Text = "[ Ext Code + AI ] (388K - 32K - 4K)";
                    }
                }
                else
                {
                    label_not_user.Text = "";
                }
            }
            else if (this.checkBoxNotUpdateUserTable.Checked == false)
            {
                /* Update user table */
                m_IsNotUpdateUserTable = false;
                if (chipType == KSOC_Chip_Type.K60168B)
                {
                    label_not_user.Text = "[ Ext Code + AI + User Table(4K) ] (388K)";
                }
                else if (chipType == KSOC_Chip_Type.K60169)
                {
                    label_not_user.Text = "[ Ext Code + AI + User Table(4K) ] (168K)";
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITHOUT_BL)
                {
                    label_not_user.Text = "[ Ext Code(with 1K User Setting) + AI ] (368K)";
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITH_BL)
                {
                    if (checkBoxUpdateAllFlash.Checked == true)
                    {
                        label_not_user.Text = "[ BL Code + Ext Code + AI + User Table(4K) ] (388K)";
                    }
                    else
                    {
                        label_not_user.Text = "[ Ext Code + AI + User Table(4K) ] (388K - 64K)";
                    }
                }
                else if (chipType == KSOC_Chip_Type.K60168A_WITH_NEW_BL)
                {
                    if (checkBoxUpdateAllFlash.Checked == true)
                    {
                        label_not_user.Text = "[ BL Code + Ext Code + AI + User Table(4K) ] (388K)";
                    }
                    else
                    {
                        label_not_user.Text = "[ Ext Code + AI + User Table(4K) ] (388K - 32K)";
                    }
                }
                else
                {
                    label_not_user.Text = "";
                }
            }
        }

        private void checkBoxNotUpdateUserTable_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxNotUpdateUserTable_CheckedChanged_items();
        }


        /// <summary>
        /// Stores the chosen folder and puts the caret at the end of the text box, so the end of a
        /// long path is in view.
        /// </summary>
        private void btnDumpFlashFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string folderName = folderBrowserDialog.SelectedPath;

                this.txtDumpFlashFolder.Text = folderName;
                this.txtDumpFlashFolder.Select(this.txtDumpFlashFolder.Text.Length, 0);

                dumpFlashFolder = folderName;
            }
        }

        /// <summary>
        /// Needs a folder first. A dump thread that is still running is aborted before the new one
        /// starts.
        /// </summary>
        private void BtnStartDumpFlash_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dumpFlashFolder))
            {
                MessageBox.Show("Please select a folder for flash dump first.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The aborted dump's partial file stays in the folder.
            if (m_DumpFlashThread != null)
            {
                m_DumpFlashThread.Abort();
                m_DumpFlashThread = null;
            }

            m_DumpFlashThread = new Thread(DumpFlash);
            m_DumpFlashThread.Start();
        }

        private void checkBoxUpdateAllFlash_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxNotUpdateUserTable_CheckedChanged_items();
        }

        /// <summary>
        /// timer1 calls this every 1000 ms. It shows resources evdeto_30 to evdeto_33 in turn and
        /// wraps the index from 4 back to 0, so the cycle repeats every 4 s.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (kkt_log_img_cnt == 0)
            {
                this.pictureBox1.Image = KSOC_FW_UP_Tools.Properties.Resources.evdeto_30;
            }
            else if (kkt_log_img_cnt == 1)
            {
                this.pictureBox1.Image = KSOC_FW_UP_Tools.Properties.Resources.evdeto_31;
            }
            else if (kkt_log_img_cnt == 2)
            {
                this.pictureBox1.Image = KSOC_FW_UP_Tools.Properties.Resources.evdeto_32;
            }
            else
            {
                this.pictureBox1.Image = KSOC_FW_UP_Tools.Properties.Resources.evdeto_33;
            }

            kkt_log_img_cnt = kkt_log_img_cnt + 1;

            if (kkt_log_img_cnt > 3)
            {
                kkt_log_img_cnt = 0;
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it calls itself again through Invoke,
        /// which waits until the line is appended. Each line gets a MM/dd HH:mm:ss timestamp
        /// formatted with the invariant culture.
        /// </summary>
        private void add_log_string(String str)
        {
            if (this.InvokeRequired)
            {
                UpdateLogUI d = new UpdateLogUI(add_log_string);
                this.Invoke(d, new object[] { str });
            }
            else
            {
                string dateStr = DateTime.Now.ToString("MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                
                // Once the box holds more than 10000 characters, only its last 1000 are kept
                // before the new line is appended. The kept text may begin partway through a line.
                if(this.richTextBox1.Text.Length > 10000)
                {
                    this.richTextBox1.Text = this.richTextBox1.Text.Substring(this.richTextBox1.Text.Length - 1000) + "\n[" + dateStr + "] " + str;
                }
                else
                {
                    this.richTextBox1.Text = this.richTextBox1.Text + "\n[" + dateStr + "] " + str;
                }

                this.richTextBox1.SelectionStart = this.richTextBox1.Text.Length;
                this.richTextBox1.ScrollToCaret();
            }
        }

        private void button_clr_log_Click(object sender, EventArgs e)
        {
            this.richTextBox1.Text = "";
        }

        /// <summary>
        /// Worker for BtnEraseExrom_Click on K60168A_WITH_NEW_BL chips. It erases the 32 KB block
        /// at 0x8000 and, only if that succeeds, the range from 0x10000 to 131072. Together these
        /// clear 0x8000 to 0x1FFFF (96 KB). Either result re-enables the erase, program and file
        /// buttons.
        /// </summary>
        private void RunEraseExROM()
        {
            this.Invoke(new MethodInvoker(() =>
            {
                m_ReconnectEnabled = false;
                this.progressBar1.Visible = true;

                this.BtnProgramming.Enabled = false;
                this.BtnLoadFwFile.Enabled = false;
            }));

            KKT_Class_State ret_status = KKT_Class_State.KKT_CLASS_OK;

            const int erase_align = 65536; /* sector = maximun size */
            int offset;

            const double END_OF_ADDR_EXROM_WITH_NEW_FW = 131072;
            const int ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW = 0x8000;

            offset = 65536;

            // 131072 - 65536 = 65536 bytes, which is exactly one 64 KB sector, so erase_size is
            // 65536.
            double dErase_size = END_OF_ADDR_EXROM_WITH_NEW_FW - offset;
            int sectors = (int)Math.Ceiling(dErase_size / erase_align);

            int erase_size = sectors * erase_align;

            Console.WriteLine("offset: 0x{0:X}", offset);
            Console.WriteLine("erase_size: {0} [0x{0:X}]", erase_size, erase_size);

            this.Invoke(new MethodInvoker(() =>
            {
                this.progressBar1.CustomText = "Erasing " + erase_size.ToString() + " bytes [96KB]  ( 0x8000 ~ 0x1FFFF)";

                add_log_string("Erasing " + erase_size.ToString() + " bytes [96KB]  ( 0x8000 ~ 0x1FFFF)");
                add_log_string("Erasing...");
            }));

            Console.WriteLine("RunFlashErase: start @ {0}", ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW);
            // The erase below runs only when this one succeeds, so either failure ends in
            // "Erase Fail".
            ret_status = RunFlashErase(ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW, ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW, ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW);  //reset bootloader's erase_rom_flags

            Console.WriteLine("RunFlashErase: {0}", offset);
            if (ret_status == KKT_Class_State.KKT_CLASS_OK)
            {
                ret_status = RunFlashErase(offset, erase_size, erase_align);
            }

            offset = ALTER_ADDR_OF_BOOTLODER_WITH_NEW_FW;

            Console.WriteLine("offset: {0}", offset);

            if (ret_status != KKT_Class_State.KKT_CLASS_OK)
            {
                /* Erase failure */
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnEraseExrom.Enabled = true;
                    this.BtnProgramming.Enabled = true;
                    this.progressBar1.CustomText = "Erase Fail";
                    BtnLoadFwFile.Enabled = true;
                    m_ReconnectEnabled = true;
                    add_log_string("Erase Fail !");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.BtnEraseExrom.Enabled = true;
                this.BtnProgramming.Enabled = true;
                this.progressBar1.CustomText = "Done";
                BtnLoadFwFile.Enabled = true;
                m_ReconnectEnabled = true;
                add_log_string("Done !");
            }));
        }

        /// <summary>
        /// Refuses to start on any chip other than K60168A_WITH_NEW_BL and re-enables the button.
        /// Otherwise the button stays disabled until RunEraseExROM re-enables it.
        /// </summary>
        private void BtnEraseExrom_Click(object sender, EventArgs e)
        {
            this.BtnEraseExrom.Enabled = false;

            if (chipType != KSOC_Chip_Type.K60168A_WITH_NEW_BL)
            {
                this.BtnEraseExrom.Enabled = true;
                return;
            }

            m_EraseExROMThread = new Thread(RunEraseExROM);
            m_EraseExROMThread.Start();
        }

        /// <summary>
        /// Worker for the Dump Flash tab. It picks the read size from a fresh GetChipID: 388 KB, or
        /// 168 KB for a K60169 ID, and a failed ID read keeps 388 KB. It checks that the flash is
        /// ready, then reads from address 0 in 1 KB blocks into a timestamped file in
        /// dumpFlashFolder. A failed read stops the dump, keeps the partial file and reports "Dump
        /// Flash Fail".
        /// </summary>
        private void DumpFlash()
        {
            int read_align = 1024;
            int readsize = DEFAULT_DUMP_FLASH_SIZE * read_align;

            string productID = "";

            this.Invoke(new MethodInvoker(() =>
            {
                this.BtnStartDumpFlash.Enabled = false;
            }));

            KKT_Class_State ret = (KKT_Class_State)(0x17);

            // Read again here instead of using the static chipType, so the size matches the chip
            // currently attached.
            ret = ksocIntegration.GetChipID(ref productID);
            if (ret == KKT_Class_State.KKT_CLASS_OK && productID.StartsWith(PREFIX_CHIP_ID_K60169))
            {
                readsize = K60169_DUMP_FLASH_SIZE * read_align;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.BtnStartDumpFlash.Enabled = false;

                // progressBar2 counts bytes, with a 1024-byte step: 397312 bytes gives 388 steps.
                this.progressBar2.Maximum = readsize;
                this.progressBar2.Value = 0;
                this.progressBar2.Step = read_align;
                this.progressBar2.CustomText = "Dumping Flash";
            }));

            ret = ksocIntegration.Flash_Ready_Check();
            if (ret != KKT_Class_State.KKT_CLASS_OK)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnStartDumpFlash.Enabled = true;

                    this.progressBar2.Value = readsize;
                    this.progressBar2.CustomText = "Flash Not Ready";
                }));
                return;
            }

            // The file is opened in Append mode.
            string filename = String.Format("K60SOC_M0_{0:yyyyMMdd_HHmmss.fff}.bin", DateTime.Now);
            // The timestamp includes milliseconds, so dumps started in different milliseconds
            // never share a file.
            string targetFilePath = Path.Combine(dumpFlashFolder, filename);

            uint[] read_data = new uint[read_align / 4];
            int offset = 0;

            using (System.IO.FileStream output = new System.IO.FileStream(targetFilePath,
                                            System.IO.FileMode.Append, System.IO.FileAccess.Write))
            {
                int total_size = readsize;

                // Every block is exactly 1024 bytes and both sizes are multiples of 1024, so
                // total_size reaches 0 exactly.
                while (total_size > 0)
                {
                    Array.Clear(read_data, 0, read_data.Length);

                    byte[] read_data_byte = new byte[read_data.Length * 4];

                    // Any failed read, checksum errors included, ends the loop with the non-OK
                    // state that decides the final message.
                    ret = ksocIntegration.Flash_Read_Reg((uint)offset, read_align / 4, ref read_data);
                    if (ret != KKT_Class_State.KKT_CLASS_OK)
                    {
                        break;
                    }

                    System.Buffer.BlockCopy(read_data, 0, read_data_byte, 0, read_data.Length * 4);
                    output.Write(read_data_byte, 0, read_data_byte.Length);

                    total_size -= read_align;
                    offset = offset + read_align;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.progressBar2.PerformStep();
                    }));
                }

                output.Close();
            }

            if (ret == KKT_Class_State.KKT_CLASS_OK)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnStartDumpFlash.Enabled = true;
                    this.progressBar2.CustomText = "Done";
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.BtnStartDumpFlash.Enabled = true;

                    this.progressBar2.Value = readsize;
                    this.progressBar2.CustomText = "Dump Flash Fail";
                }));
            }
        }
    }
}
