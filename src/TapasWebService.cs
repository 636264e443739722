/*
 * Zips a file as core.cfg into TMP, uploads that zip with ApiHelpers.Upload, saves the reply as
 * another zip in TMP and reads its Console.log entry as text. Only when that text contains LOGOK
 * are the reply zip, the uploaded zip and the given file deleted; otherwise they stay on disk.
 * Nothing happens when Filename does not exist.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.IO;
using System.Text;
using TapasApp.Helpers;
using System.Windows.Forms;

namespace TapasApp
{
    class TapasWebService
    {
        /// <summary>
        /// Being async void, it cannot be awaited and callers cannot catch its exceptions. It
        /// returns to the caller at the first await while the upload is still running.
        /// </summary>
        public async void SendLogAndExecute(string Filename,string BatchFile) {
            if (System.IO.File.Exists(Filename))
            {
                // Path.Combine rather than "TMP\\...": under Mono a backslash is part of a file
                // name, and MONO_IOMAP maps it when a file is opened but not for File.Delete.
                string pathSource = Path.Combine("TMP", "CyreNixLog_Out.zip");
                string pathOut = Path.Combine("TMP", "fromApi.zip");

                String returnLog = "";

                // Update mode opens the zip, or creates it when absent. If a zip kept from an
                // earlier run is reopened, the new core.cfg is added beside any existing entry of
                // that name.
                using (ZipArchive archive = ZipFile.Open(pathSource, ZipArchiveMode.Update))
                {
                    archive.CreateEntryFromFile(Filename, "core.cfg");
                }
                
                using (FileStream fsSource = new FileStream(pathSource, FileMode.Open, FileAccess.Read))
                {
                    ApiHelpers Api = new ApiHelpers();

                    string URL = "http://toolbox-api.example:888/WebApi/Api/Dalralin/GenerateToolboxes/GenerateToolboxes";

                    Stream stresults = await Api.Upload(URL, fsSource);

                    // With no reply stream, returnLog stays empty, so none of the files are
                    // deleted.
                    if (stresults != null)
                    {

                        using (FileStream output = System.IO.File.Create(pathOut))
                        {
                            //Copy the data from the result OutputStream into the output stream.
                            stresults.Seek(0, System.IO.SeekOrigin.Begin);
                            stresults.CopyTo(output);
                        }



                        using (ZipArchive archive = ZipFile.OpenRead(pathOut))
                        {

                            // Matched on the exact entry path, so the log must sit at the archive
                            // root under that name.
                            ZipArchiveEntry consoleLogEntry = archive.Entries.Where(x => x.FullName == "Console.log").FirstOrDefault();
                            if (consoleLogEntry != null)
                            {
                                using (var stream = consoleLogEntry.Open())
                                {
                                    using (var resultsMemoryStream = new MemoryStream())
                                    {
                                        stream.CopyTo(resultsMemoryStream);

                                        byte[] resultbytes = resultsMemoryStream.ToArray();
                                        // Decoded with the system's default encoding.
                                        returnLog = System.Text.Encoding.Default.GetString(resultbytes);


                                    }
                                }
                            }

                        }
                    }
                }

                if (returnLog.Contains("LOGOK")) {
                    System.IO.File.Delete(pathOut);
                    System.IO.File.Delete(pathSource);
                    System.IO.File.Delete(Filename);
                }

            }

        }
    }
}
