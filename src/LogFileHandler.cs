using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TapasApp
{
    /// <summary>
    /// Reads which application holds which signals or child applications from the log file, one
    /// application a line: "App_Engine: Engine_Speed, App_Cooling".
    /// </summary>
    public class LogFileHandler
    {
        // Names are compared ignoring case, as the RTE file handler does.
        private Dictionary<string, string> parent_of_dict_ = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        private Dictionary<string, List<string>> children_of_dict_ = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Lines without a colon are skipped. A child that is neither a signal of the RTE file nor
        /// an application of the log is left out, since it has no address to read.
        /// </summary>
        public void Initialize(string log_file_path, ref List<string> signal_names)
        {
            var lines = File.ReadLines(log_file_path).Where(s => s.Contains(":")).ToList();
            foreach (string s in lines)
                children_of_dict_[s.Substring(0, s.IndexOf(':')).Trim()] = new List<string>();

            var signals = new HashSet<string>(signal_names, StringComparer.InvariantCultureIgnoreCase);
            foreach (string s in lines)
            {
                string app = s.Substring(0, s.IndexOf(':')).Trim();
                foreach (string child in s.Substring(s.IndexOf(':') + 1).Split(',').Select(c => c.Trim()))
                {
                    if (!signals.Contains(child) && !children_of_dict_.ContainsKey(child)) continue;
                    children_of_dict_[app].Add(child);
                    parent_of_dict_[child] = app;
                }
            }
        }

        /// <summary>
        /// The application that lists the signal (or application); null when none does.
        /// </summary>
        public string GetSignalParentApp(string signal)
        {
            string app;
            return parent_of_dict_.TryGetValue(signal, out app) ? app : null;
        }

        /// <summary>
        /// The signals and child applications the application lists; empty for an unknown name.
        /// </summary>
        public List<string> GetChildrenSignalsOfApp(string app)
        {
            List<string> children;
            return children_of_dict_.TryGetValue(app, out children) ? children : new List<string>();
        }
    }
}
