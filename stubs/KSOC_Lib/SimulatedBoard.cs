/*
 * Stand-in for the board vendor's KSOC_Lib: the simulated evaluation board. The board is the
 * folder named by the environment variable KSOC_EVK. It is plugged in while board.ini (Key=Value
 * lines) is there; flash.bin beside it is the board's 512 KB NOR flash, made erased when missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace KSOC_Lib
{
    internal class SimulatedBoard
    {
        public const int FLASH_SIZE = 512 * 1024;

        private readonly string folder = Environment.GetEnvironmentVariable("KSOC_EVK");

        /// <summary>
        /// The settings in board.ini, or null while the board is unplugged or KSOC_EVK is unset.
        /// </summary>
        public Dictionary<string, string> ReadSettings()
        {
            if (string.IsNullOrEmpty(folder))
            {
                return null;
            }

            Dictionary<string, string> settings = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines(Path.Combine(folder, "board.ini")))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }
            catch (IOException)
            {
                return null;
            }
            return settings;
        }

        /// <summary>
        /// Reads size bytes at address, or returns null when they lie outside the flash. Like the
        /// board's USB link, it takes about 4 ms a KB.
        /// </summary>
        public byte[] ReadFlash(uint address, int size)
        {
            Thread.Sleep(size / 256);
            return Read(address, size);
        }

        /// <summary>
        /// Erases (all bits set) or programs data at address. Programming works as NOR flash does:
        /// it only clears bits, so the stored byte is the old byte AND the new one. An erase takes
        /// about 1 ms a KB, programming 4 ms a KB.
        /// </summary>
        public bool WriteFlash(uint address, byte[] data, bool erase)
        {
            Thread.Sleep(data.Length / (erase ? 1024 : 256));
            byte[] stored = Read(address, data.Length);
            if (stored == null)
            {
                return false;
            }

            for (int i = 0; i < stored.Length; i++)
            {
                stored[i] = erase ? (byte)0xFF : (byte)(stored[i] & data[i]);
            }

            using (FileStream flash = OpenFlash())
            {
                flash.Position = address;
                flash.Write(stored, 0, stored.Length);
            }
            return true;
        }

        private byte[] Read(uint address, int size)
        {
            if (size < 0 || address + (long)size > FLASH_SIZE)
            {
                return null;
            }

            byte[] data = new byte[size];
            using (FileStream flash = OpenFlash())
            {
                flash.Position = address;
                flash.Read(data, 0, size);
            }
            return data;
        }

        private FileStream OpenFlash()
        {
            FileStream flash = new FileStream(Path.Combine(folder, "flash.bin"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (flash.Length == 0)
            {
                byte[] erased = new byte[FLASH_SIZE];
                for (int i = 0; i < erased.Length; i++)
                {
                    erased[i] = 0xFF;
                }
                flash.Write(erased, 0, erased.Length);
            }
            return flash;
        }
    }
}
