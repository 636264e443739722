/*
 * Builds S-record files with valid counts and checksums and checks what SREC_Parsing and
 * CanSingleton.FlashSrec make of them. The flashing tests run against an EcuBench and check every
 * written byte through Memory, plus the "start" line the S7 record leaves in the state file. Gaps
 * between records read as 0xFF. A file that is not an S-record must be refused with a message
 * before any session change. The last test calls the parser's paging directly, with no bench.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TapasApp.Tests
{
    public class FlashTests
    {
        // One S-record line with its count and checksum.
        static string Rec(int type, int addressBytes, uint address, byte[] data)
        {
            // The count byte covers the address bytes, the data and the checksum; the S0 header
            // below gives 2 + 4 + 1 = 7.
            var bytes = new List<byte> { (byte)(addressBytes + data.Length + 1) };
            // On a little-endian machine BitConverter gives the low byte first, so Take keeps the
            // low addressBytes bytes and Reverse puts them in big-endian order.
            bytes.AddRange(BitConverter.GetBytes(address).Take(addressBytes).Reverse());
            bytes.AddRange(data);
            // The checksum is the ones' complement of the low byte of the sum of count, address
            // and data.
            bytes.Add((byte)~bytes.Sum(b => b));
            return "S" + type + string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        // Lines at 0x1000 + 16 * i, S1, S2 and S3 in turn, every fifth one short.
        static string[] Srecord(int lines, out Dictionary<uint, byte> bytes)
        {
            // A fixed seed makes the data the same on every run.
            var random = new Random(7);
            var file = new List<string> { Rec(0, 2, 0, new byte[] { 0x54, 0x45, 0x53, 0x54 }) };
            bytes = new Dictionary<uint, byte>();
            for (int i = 0; i < lines; i++)
            {
                // Every fifth line (i % 5 == 4) is short: i = 4 gives 5 + 4 = 9 bytes, and i = 9
                // gives 5 + 2 = 7 bytes.
                var data = new byte[i % 5 == 4 ? 5 + i % 7 : 16];
                random.NextBytes(data);
                uint address = 0x1000 + 16u * (uint)i;
                // Types cycle S1, S2, S3 with 2-, 3- and 4-byte addresses.
                file.Add(Rec(i % 3 + 1, i % 3 + 2, address, data));
                for (int k = 0; k < data.Length; k++)
                    bytes[address + (uint)k] = data[k];
            }
            // The closing S7 record carries the start address 0x1234 and no data.
            file.Add(Rec(7, 4, 0x1234, new byte[0]));
            return file.ToArray();
        }

        [Fact]
        public void FlashedBytesLandAtTheFileAddresses()
        {
            using (var bench = new EcuBench())
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".s37");
                Dictionary<uint, byte> bytes;
                File.WriteAllLines(path, Srecord(40, out bytes));
                try
                {
                    Assert.True(bench.Can.FlashSrec(path));
                }
                finally
                {
                    File.Delete(path);
                }
                foreach (var b in bytes)
                    Assert.Equal(b.Value, bench.Memory(b.Key));
                Assert.Equal((byte)0xFF, bench.Memory(0x1000 + 16 * 4 + 15));   // after the first short line
                Assert.Contains("start 00001234", File.ReadAllLines(bench.StatePath));
                Assert.Equal(CanSingleton.SessionStatusEnum.NormalSession, bench.Can.sessionStatus);
            }
        }

        /// <summary>
        /// The addresses have their top bit set, which fits only the 4-byte S3 form.
        /// </summary>
        [Fact]
        public void RecordsOfThirtyTwoBytesAtAddressesFrom0x80000000AreFlashed()
        {
            using (var bench = new EcuBench())
            {
                var data = Enumerable.Range(0, 64).Select(i => (byte)(i * 3)).ToArray();
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".s37");
                File.WriteAllLines(path, new[] { Rec(3, 4, 0x80000000, data.Take(32).ToArray()),
                    Rec(3, 4, 0x80000020, data.Skip(32).ToArray()), Rec(7, 4, 0x80000000, new byte[0]) });
                try
                {
                    Assert.True(bench.Can.FlashSrec(path));
                }
                finally
                {
                    File.Delete(path);
                }
                for (uint i = 0; i < 64; i++)
                    Assert.Equal(data[i], bench.Memory(0x80000000 + i));
                Assert.Contains("start 80000000", File.ReadAllLines(bench.StatePath));
            }
        }

        [Fact]
        public void AFileThatIsNotAnSRecordIsRefusedWithAMessage()
        {
            using (var bench = new EcuBench())
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hex");
                File.WriteAllText(path, ":10010000214601360121470136007EFE09D2190140\r\n:00000001FF\r\n");   // Intel HEX
                UiDriver.AnswerNextMessageBox(DialogResult.OK);
                Assert.False(bench.Can.FlashSrec(path));
                File.Delete(path);
                Assert.Equal("Error: " + Path.GetFileName(path) + " is not an S-record file", UiDriver.LastMessage);
                // Status still NormalSession shows the file was refused before any session change
                // was sent.
                Assert.Equal(CanSingleton.SessionStatusEnum.NormalSession, bench.Can.sessionStatus);   // nothing sent
            }
        }

        [Fact]
        public void AShortLastPageIsFilledWithPaddingBlocks()
        {
            Dictionary<uint, byte> bytes;
            var srec = new SREC_Parsing(Srecord(18, out bytes));
            int total = 0;
            srec.ISO_ParseSREC_AddToArrayList_FillZeroDataBytes(ref total);

            Assert.Equal(2u, srec.GetNumberOfPages());
            PageDataElement last = srec.PagesArray[1];
            Assert.Equal(0x1000u + 16 * 16, last.GetPageStartingAddress());
            // The page reports a length of 16, while GetBytesInPage returns 256 bytes.
            Assert.Equal(16u, last.GetPageLength());
            int size = 0;
            byte[] page = last.GetBytesInPage(ref size);
            Assert.Equal(256, size);
            Assert.Equal(Enumerable.Range(0, 32).Select(i => bytes[0x1100 + (uint)i]), page.Take(32));
            Assert.All(page.Skip(32), b => Assert.Equal(0xFF, b));
        }
    }
}
