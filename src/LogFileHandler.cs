// Compile skeleton; replaced by the signals job.
using System.Collections.Generic;

namespace TapasApp
{
    public class LogFileHandler
    {
        public void Initialize(string log_file_path, ref List<string> signal_names) { }
        public string GetSignalParentApp(string signal) { return null; }
        public List<string> GetChildrenSignalsOfApp(string app) { return new List<string>(); }
    }
}
