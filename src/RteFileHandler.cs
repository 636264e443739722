/*
 * Parses a text file of signal definitions. It takes a count from the first line containing
 * RTE_DATA_NUM and maps each later RTE_DATA_ID_ name to its bracketed number. Initialize must run
 * before the getters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TapasApp
{
    public class RteFileHandler
    {
        private uint rte_data_num_;
        private Dictionary<string, uint> name_value_dict_ = new Dictionary<string, uint>(StringComparer.InvariantCultureIgnoreCase);
        private string[] rte_file_lines_;

        private static string kRteDataId = "RTE_DATA_ID_";
        private static string kRteDataNum = "RTE_DATA_NUM";

        /// <summary>
        /// Takes the text between the first '(' and the next ')', so "(12)" yields 12; a line
        /// without brackets or with non-digit text there throws.
        /// </summary>
        private uint GetValueWithinBracketsInLine(string s)
        {
            return Convert.ToUInt32(s.Split('(', ')')[1]);
        }

        /// <summary>
        /// For "#define RTE_DATA_ID_Speed (5)" this returns ("Speed", 5); the name ends at the
        /// first space after the prefix.
        /// </summary>
        private Tuple<string, uint> GetSignalNameAndValue(string s)
        {
            string name = s.Substring(s.IndexOf(kRteDataId) + kRteDataId.Length);
            name = name.Substring(0, name.IndexOf(" "));
            uint value = GetValueWithinBracketsInLine(s);
            return Tuple.Create<string, uint>(name, value);
        }

        private void ParseRteFile(ref List<string> signal_names)
        {
            bool is_rte_data_num_fetched = false;
            foreach (string s in rte_file_lines_)
            {
                // ID lines that come before the count line are skipped.
                if (!is_rte_data_num_fetched && s.Contains(kRteDataNum))
                {
                    rte_data_num_ = GetValueWithinBracketsInLine(s);
                    is_rte_data_num_fetched = true;
                }

                if (is_rte_data_num_fetched && s.Contains(kRteDataId))
                {
                    Tuple<string, uint> name_and_value_of_signal = GetSignalNameAndValue(s);
                    signal_names.Add(name_and_value_of_signal.Item1);
                    // The dictionary ignores case, so names differing only in case are duplicates,
                    // and a duplicate makes Add throw.
                    name_value_dict_.Add(name_and_value_of_signal.Item1, name_and_value_of_signal.Item2);
                }
            }
        }

        private void SortSignalNames(ref List<string> signal_names)
        {
            // Builds a new sorted list and replaces the caller's reference with it.
            signal_names = signal_names.OrderBy(q => q).ToList();
        }

        public void Initialize(string rte_file_path, ref List<string> signal_names)
        {
            rte_file_lines_ = File.ReadLines(rte_file_path).ToArray();
            ParseRteFile(ref signal_names);
            SortSignalNames(ref signal_names);
        }

        public uint GetRteDataNum()
        {
            return rte_data_num_;
        }

        public uint GetRteSignalValue(string s)
        {
            // Throws KeyNotFoundException for a name that parsing did not store.
            return name_value_dict_[s];
        }
    }
}
