using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace TapasApp.Helpers
{
    public class ApiHelpers
    {
        /// <summary>
        /// Posts the stream as the request body (a zip) and returns the answer's body in memory,
        /// so it can be sought. Null when the call fails or the answer is not a success.
        /// </summary>
        public async Task<Stream> Upload(string url, Stream stream)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (StreamContent content = new StreamContent(stream))
                {
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                    using (HttpResponseMessage response = await client.PostAsync(url, content))
                    {
                        if (!response.IsSuccessStatusCode)
                            return null;
                        MemoryStream result = new MemoryStream();
                        await response.Content.CopyToAsync(result);
                        return result;
                    }
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
            catch (TaskCanceledException) // the time-out
            {
                return null;
            }
        }
    }
}
