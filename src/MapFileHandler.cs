// Compile skeleton; replaced by the signals job.
namespace TapasApp
{
    public class MapFileHandler
    {
        public void Initialize(string map_file_path) { }
        public uint GetRteStartAddress() { return 0; }
    }
}
