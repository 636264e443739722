using System;
using System.IO;
using System.Threading;

namespace TapasApp.Tests
{
    /// <summary>
    /// Gives a test its own copy of the shipped database file: <c>using (new TestDatabase()) { ... }</c>.
    /// DbEntities opens |DataDirectory|/TapasApp.db and DataDirectory is shared by the whole
    /// AppDomain, so tests holding a copy run one at a time.
    /// </summary>
    internal sealed class TestDatabase : IDisposable
    {
        private static readonly SemaphoreSlim OneAtATime = new SemaphoreSlim(1, 1);
        private readonly object previous;

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "TapasApp.Tests." + Guid.NewGuid().ToString("N"));

        public TestDatabase()
        {
            OneAtATime.Wait();
            try
            {
                Directory.CreateDirectory(Folder);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TapasApp.db"), Path.Combine(Folder, "TapasApp.db"));
            }
            catch
            {
                OneAtATime.Release();
                throw;
            }
            previous = AppDomain.CurrentDomain.GetData("DataDirectory");
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", previous);
            Directory.Delete(Folder, true);
            OneAtATime.Release();
        }
    }
}
