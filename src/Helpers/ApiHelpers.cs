// Compile skeleton; replaced by the web service job.
using System.IO;
using System.Threading.Tasks;

namespace TapasApp.Helpers
{
    public class ApiHelpers
    {
        public Task<Stream> Upload(string url, Stream stream) { return Task.FromResult<Stream>(null); }
    }
}
