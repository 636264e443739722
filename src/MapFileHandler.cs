using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TapasApp
{
    /// <summary>
    /// Reads the start address of the RTE data block from the linker map file: the first line that
    /// names the symbol Rte_Data and a hexadecimal address, e.g. "  0x20001000    Rte_Data".
    /// </summary>
    public class MapFileHandler
    {
        private uint rte_start_address_;

        private static string kRteDataSymbol = "Rte_Data";

        /// <summary>
        /// Throws InvalidDataException when no line names the symbol with an address.
        /// </summary>
        public void Initialize(string map_file_path)
        {
            foreach (string s in File.ReadLines(map_file_path))
            {
                string[] words = s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string address = words.FirstOrDefault(w => w.StartsWith("0x", StringComparison.OrdinalIgnoreCase));
                if (address != null && words.Contains(kRteDataSymbol))
                {
                    rte_start_address_ = UInt32.Parse(address.Substring(2), NumberStyles.HexNumber);
                    return;
                }
            }
            throw new InvalidDataException("map file names no " + kRteDataSymbol + " address");
        }

        public uint GetRteStartAddress()
        {
            return rte_start_address_;
        }
    }
}
