/*
 * Stand-in for the board vendor's KSOC_Lib: the board's command set, written from the EVK FW
 * Update Tool's calls, answered by the simulated board (SimulatedBoard.cs). Every command fails
 * while the board is not connected or has been unplugged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace KSOC_Lib
{
    public class KSOC_Integration
    {
        public enum VersionType
        {
            VERSION_FW,
            VERSION_BOOTLOADER,
        }

        const uint FIRMWARE_ADDRESS = 0x10000;
        const uint ERASED_WORD = 0xFFFFFFFF;
        const int MASS_DATA_FRAME_SAMPLES = 64;

        private struct MassDataFrame
        {
            public ushort frameCount;
            public short[] ch1;
            public short[] ch2;
        }

        private readonly SimulatedBoard board = new SimulatedBoard();
        private bool connected = false;

        private readonly Dictionary<uint, uint> deviceRegs = new Dictionary<uint, uint>();
        private readonly Dictionary<ushort, ushort> rficRegs = new Dictionary<ushort, ushort>();
        private byte vcpCmd;
        private byte[] vcpPkg;

        private Thread massDataThread;
        private volatile bool massDataRunning = false;
        private readonly ConcurrentQueue<MassDataFrame> massDataFrames = new ConcurrentQueue<MassDataFrame>();
        private int massDataFramesMade;
        private int massDataFramesHanded;

        public event EventHandler<MsgEventArgs> MsgEventNotified
        {
            add { CodeHelp.MsgLogged += value; }
            remove { CodeHelp.MsgLogged -= value; }
        }

        /// <summary>
        /// board.ini's settings while connected to a board that is still plugged in, else null.
        /// </summary>
        private Dictionary<string, string> ConnectedBoard()
        {
            Dictionary<string, string> settings = connected ? board.ReadSettings() : null;
            connected = settings != null;
            return settings;
        }

        private static string Setting(Dictionary<string, string> settings, string key)
        {
            string value;
            return settings.TryGetValue(key, out value) ? value : "";
        }

        private KKT_Class_State Status(bool ok)
        {
            return !connected ? KKT_Class_State.KKT_CLASS_DEVICE_NOT_CONNECTED
                : ok ? KKT_Class_State.KKT_CLASS_OK : KKT_Class_State.KKT_CLASS_FAIL;
        }

        /// <summary>
        /// Answers a query from the connected board's settings: it fails while not connected or when
        /// the key is missing or empty.
        /// </summary>
        private KKT_Class_State Query(Dictionary<string, string> settings, string key, ref string value)
        {
            if (settings == null || Setting(settings, key) == "")
            {
                return Status(false);
            }
            value = Setting(settings, key);
            return KKT_Class_State.KKT_CLASS_OK;
        }

        private bool IsErased(uint address)
        {
            byte[] word = board.ReadFlash(address, 4);
            return BitConverter.ToUInt32(word, 0) == ERASED_WORD;
        }

        public KKT_Class_State ConnectUsbDevice(Kit_Communication_Type type, KKT_USB_Device_Index index)
        {
            Dictionary<string, string> settings = board.ReadSettings();
            connected = settings != null && Setting(settings, "Port") == type.ToString();
            CodeHelp.OutputLogMsg(String.Format("ConnectUsbDevice {0}: {1}", type, connected ? "connected" : "no device"));
            return connected ? KKT_Class_State.KKT_CLASS_OK : KKT_Class_State.KKT_CLASS_DEVICE_NOT_FOUND;
        }

        public KKT_Class_State CloseUsbDevice()
        {
            connected = false;
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State SwitchAutoPowerStateMachine(bool enable)
        {
            return Status(ConnectedBoard() != null);
        }

        public KKT_Class_State SetEraseROMFlags(bool enable)
        {
            return Status(ConnectedBoard() != null);
        }

        public KKT_Class_State Flash_Ready_Check()
        {
            return Status(ConnectedBoard() != null);
        }

        public KKT_Class_State Reset_Device()
        {
            return Status(ConnectedBoard() != null);
        }

        public KKT_Class_State KSOC_Set_Config(Ksoc_Config_Type type, int value)
        {
            return Status(ConnectedBoard() != null);
        }

        public KKT_Class_State GetChipID(ref string chipID)
        {
            return Query(ConnectedBoard(), "ChipID", ref chipID);
        }

        public KKT_Class_State GetFWVersion(ref string version)
        {
            return Query(ConnectedBoard(), "FWVersion", ref version);
        }

        public KKT_Class_State GetAIWeightVer(ref string version, string chipIDPrefix)
        {
            return Query(ConnectedBoard(), "AIWeightVersion", ref version);
        }

        /// <summary>
        /// Only a board without a ROM loader (SupportROM=0) answers the old firmware version query.
        /// </summary>
        public KKT_Class_State GetOldFWVersion(ref string version)
        {
            Dictionary<string, string> settings = ConnectedBoard();
            if (settings == null || Setting(settings, "SupportROM") != "0")
            {
                return Status(false);
            }
            return Query(settings, "FWVersion", ref version);
        }

        /// <summary>
        /// A ROM loader answers (SupportROM=1) on a K60168A with a bootloader.
        /// </summary>
        public KKT_Class_State IsSupportROM(ref bool isSupport)
        {
            Dictionary<string, string> settings = ConnectedBoard();
            isSupport = settings != null && Setting(settings, "SupportROM") == "1";
            return Status(isSupport);
        }

        /// <summary>
        /// 0 (internal code) while the flash's first word is erased, else 1 (external code).
        /// </summary>
        public KKT_Class_State GetRuntimePhase(ref int phase)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }
            phase = IsErased(0) ? 0 : 1;
            return KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// The bootloader answers while it runs with no firmware past it (a ROM loader and an
        /// erased word at 0x10000); otherwise the firmware answers.
        /// </summary>
        public KKT_Class_State GetVersion(ref string version, ref VersionType type, string chipID)
        {
            Dictionary<string, string> settings = ConnectedBoard();
            if (settings == null)
            {
                return Status(false);
            }

            if (Setting(settings, "SupportROM") == "1" && IsErased(FIRMWARE_ADDRESS))
            {
                type = VersionType.VERSION_BOOTLOADER;
                return Query(settings, "BootloaderVersion", ref version);
            }
            type = VersionType.VERSION_FW;
            return Query(settings, "FWVersion", ref version);
        }

        public KKT_Class_State Flash_Erase_Cmd(uint address, int size)
        {
            if (ConnectedBoard() == null || size < 0)
            {
                return Status(false);
            }
            return Status(board.WriteFlash(address, new byte[size], true));
        }

        public KKT_Class_State Flash_Write_Reg(uint address, uint[] data)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            byte[] bytes = new byte[data.Length * 4];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            bool ok = board.WriteFlash(address, bytes, false);
            if (!ok)
            {
                CodeHelp.OutputLogMsg(String.Format("Flash_Write_Reg: 0x{0:X08} is outside the flash", address));
            }
            return Status(ok);
        }

        public KKT_Class_State Flash_Read_Reg(uint address, int count, ref uint[] data)
        {
            byte[] bytes = ConnectedBoard() == null ? null : board.ReadFlash(address, count * 4);
            if (bytes == null)
            {
                return Status(false);
            }

            data = new uint[count];
            Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State Device_Write_Reg(uint address, uint[] regs)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            for (int i = 0; i < regs.Length; i++)
            {
                deviceRegs[address + (uint)(i * 4)] = regs[i];
            }
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State Device_Read_Reg(uint address, int count, ref uint[] regs)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            regs = new uint[count];
            for (int i = 0; i < count; i++)
            {
                deviceRegs.TryGetValue(address + (uint)(i * 4), out regs[i]);
            }
            return KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// The register address is in the high 16 bits of cmd and its value in the low 16 bits.
        /// </summary>
        public KKT_Class_State RFIC_Cmd_Write(uint cmd)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            rficRegs[(ushort)(cmd >> 16)] = (ushort)(cmd & 0xFFFF);
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State RFIC_Cmd_Read(ushort address, ref ushort value)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            rficRegs.TryGetValue(address, out value);
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State VCP_SET_PKG(byte cmd, byte[] data)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            vcpCmd = cmd;
            vcpPkg = (byte[])data.Clone();
            return KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// The board echoes the package that VCP_SET_PKG sent, with its command byte.
        /// </summary>
        public KKT_Class_State VCP_GET_PKG(ref byte cmd, ref byte[] pkg)
        {
            if (ConnectedBoard() == null || vcpPkg == null)
            {
                return Status(false);
            }

            cmd = vcpCmd;
            pkg = vcpPkg;
            vcpPkg = null;
            return KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// Starts the board's frames of two channels, one every 10 ms. MassData_Diff hands on each
        /// frame less the one before it.
        /// </summary>
        public KKT_Class_State MassDataBuffer_Start(MassDataProc_Type type, int option)
        {
            if (ConnectedBoard() == null)
            {
                return Status(false);
            }

            MassDataBuffer_Stop();
            massDataRunning = true;
            massDataThread = new Thread(() => MakeMassData(type));
            massDataThread.IsBackground = true;
            massDataThread.Start();
            return KKT_Class_State.KKT_CLASS_OK;
        }

        private void MakeMassData(MassDataProc_Type type)
        {
            MassDataFrame before = new MassDataFrame();

            for (ushort frameCount = 0; massDataRunning; frameCount++)
            {
                MassDataFrame frame = new MassDataFrame();
                frame.frameCount = frameCount;
                frame.ch1 = new short[MASS_DATA_FRAME_SAMPLES];
                frame.ch2 = new short[MASS_DATA_FRAME_SAMPLES];
                for (int i = 0; i < MASS_DATA_FRAME_SAMPLES; i++)
                {
                    double phase = 2 * Math.PI * (frameCount + i) / MASS_DATA_FRAME_SAMPLES;
                    frame.ch1[i] = (short)(1000 * Math.Sin(phase));
                    frame.ch2[i] = (short)(1000 * Math.Cos(phase));
                }
                massDataFramesMade++;

                if (type == MassDataProc_Type.MassData_Original)
                {
                    massDataFrames.Enqueue(frame);
                }
                else if (before.ch1 != null)
                {
                    MassDataFrame diff = frame;
                    diff.ch1 = new short[MASS_DATA_FRAME_SAMPLES];
                    diff.ch2 = new short[MASS_DATA_FRAME_SAMPLES];
                    for (int i = 0; i < MASS_DATA_FRAME_SAMPLES; i++)
                    {
                        diff.ch1[i] = (short)(frame.ch1[i] - before.ch1[i]);
                        diff.ch2[i] = (short)(frame.ch2[i] - before.ch2[i]);
                    }
                    massDataFrames.Enqueue(diff);
                }
                before = frame;
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Hands on the oldest frame waiting; fails when none waits.
        /// </summary>
        public KKT_Class_State MassDataBuffer_Get(ref ushort ch1FrameCount, ref short[] ch1, ref ushort ch2FrameCount, ref short[] ch2)
        {
            MassDataFrame frame;
            if (!massDataFrames.TryDequeue(out frame))
            {
                return KKT_Class_State.KKT_CLASS_FAIL;
            }

            massDataFramesHanded++;
            ch1FrameCount = frame.frameCount;
            ch1 = frame.ch1;
            ch2FrameCount = frame.frameCount;
            ch2 = frame.ch2;
            return KKT_Class_State.KKT_CLASS_OK;
        }

        public KKT_Class_State MassDataBuffer_Stop()
        {
            massDataRunning = false;
            if (massDataThread != null)
            {
                massDataThread.Join();
            }

            MassDataFrame frame;
            while (massDataFrames.TryDequeue(out frame))
            {
            }
            return KKT_Class_State.KKT_CLASS_OK;
        }

        /// <summary>
        /// The thread that makes the frames, how many it has made and how many were handed on.
        /// </summary>
        public KKT_Class_State MassDataBuffer_Info(out Thread thread, out int framesMade, out int framesHanded)
        {
            thread = massDataThread;
            framesMade = massDataFramesMade;
            framesHanded = massDataFramesHanded;
            return KKT_Class_State.KKT_CLASS_OK;
        }
    }
}
