using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using ToolboxService;
using Xunit;

namespace TapasApp.Tests
{
    public class WebServiceTests
    {
        // One stand-in for the class: the proxy named by http_proxy is taken once per process.
        static readonly ToolboxServiceStandIn Service = new ToolboxServiceStandIn(0);

        // Tells when the async void SendLogAndExecute has finished, and keeps what it threw.
        class Completion : SynchronizationContext
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public Exception Error;
            public override void Post(SendOrPostCallback d, object state)
            {
                // An exception leaving an async void method is posted to the captured context.
                // Catching it here keeps it for the assertion instead of letting it end the
                // process.
                try { d(state); } catch (Exception e) { Error = e; }
            }
            /// <summary>
            /// The async void method calls this when it finishes, whether it returned or threw.
            /// </summary>
            public override void OperationCompleted() => Done.Set();
        }

        // Sends the log in a fresh working directory holding TMP/CyreNixLog_Out.zip and my.cfg.
        static string SendLog(string coreCfg)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "TMP"));
            // run.log holds "started", 7 characters, which the answer's console log reports as its
            // size.
            using (var zip = ZipFile.Open(Path.Combine(dir, "TMP", "CyreNixLog_Out.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("run.log").Open()))
                writer.Write("started");
            File.WriteAllText(Path.Combine(dir, "my.cfg"), coreCfg);

            string cwd = Environment.CurrentDirectory;
            var completion = new Completion();
            try
            {
                Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Service.Port);
                // The call runs with the new folder as the current directory. The directory and
                // the context are restored in finally, so later tests see the process as before.
                Environment.CurrentDirectory = dir;
                // Installed before the call so that the async void method captures it; this is how
                // its completion and its errors are seen.
                SynchronizationContext.SetSynchronizationContext(completion);
                new TapasWebService().SendLogAndExecute(Path.Combine(dir, "my.cfg"), null);
                // Fails the test if the method has not finished within 30 seconds.
                Assert.True(completion.Done.Wait(30000));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
                Environment.CurrentDirectory = cwd;
            }
            Assert.Null(completion.Error);
            return dir;
        }

        [Fact]
        public void LogOkRemovesTheLocalFiles()
        {
            string dir = SendLog("mode=1");
            // With mode=1 no file may remain anywhere under the folder, the zip and the config
            // included.
            Assert.Empty(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void AnswerWithoutLogOkKeepsTheFiles()
        {
            string dir = SendLog("");
            Assert.True(File.Exists(Path.Combine(dir, "my.cfg")));
            Assert.True(File.Exists(Path.Combine(dir, "TMP", "CyreNixLog_Out.zip")));
            using (var answer = ZipFile.OpenRead(Path.Combine(dir, "TMP", "fromApi.zip")))
            using (var log = new StreamReader(answer.GetEntry("Console.log").Open()))
                Assert.Equal("run.log 7\ncore.cfg 0\nERROR: core.cfg missing or empty\n", log.ReadToEnd().Replace("\r", ""));
        }
    }
}
