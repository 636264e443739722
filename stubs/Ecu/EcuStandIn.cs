// Stand-in for the ECU (a device): it answers the frames the program sends, UDS over ISO-TP on
// its diagnostic ids and TXCP value requests and heartbeats, computing every answer from its
// state and the request. Its state is a plain text file (format in the README); what it stores
// is written back to that file. The PCAN driver stand-in and the serial ECU (stubs/EcuSerial)
// hand it the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ecu
{
    /// <summary>
    /// One answer frame. GapMs is the time after the frame before it, or after the frame that
    /// caused it if that came later, at which it goes on the bus.
    /// </summary>
    public class EcuFrame
    {
        public uint Id;
        public byte[] Data;
        public int GapMs;
    }

    public class EcuStandIn
    {
        /// <summary>
        /// Every answer is delayed by the full 50 ms, whereas UDS only requires a device to answer
        /// within P2.
        /// </summary>
        public const int kAnswerGapMs = 50;        // Time to answer a frame (the UDS P2 time)
        public const int kFrameGapMs = 10;         // Least time between consecutive frames
        private const byte kPadding = 0x55;

        private readonly string statePath;
        public uint DiagRequestId = 0x7E0, DiagResponseId = 0x7E8;
        public uint TxcpRequestId = 0x2A0, TxcpResponseId = 0x1A0, HeartBeatRequestId = 0x2A1, HeartBeatResponseId = 0x1A1;
        public int BaudrateKbit = 500;

        private readonly SortedDictionary<uint, byte> memory = new SortedDictionary<uint, byte>();
        private readonly SortedDictionary<int, int[]> dtcs = new SortedDictionary<int, int[]>();   // index -> error count, severity code
        private uint? flashStartAddress;
        private byte session = 1;                 // 1 default, 2 programming, 3 extended
        private uint heartBeats;

        // Download (RequestDownload .. RequestTransferExit)
        private bool downloadActive;
        private uint downloadAddress, downloadOffset;
        private byte nextBlockCounter;

        // A request arriving in consecutive frames
        private List<byte> rxData;
        private int rxRemaining;
        private byte rxSequence;

        // An answer waiting for the tester's flow control
        private byte[] txPending;
        private int txPos;
        private byte txSequence;

        private EcuStandIn(string path)
        {
            statePath = path;
        }

        /// <summary>
        /// Reads the state file; null when there is none (like a device that is not there).
        /// </summary>
        public static EcuStandIn Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            EcuStandIn ecu = new EcuStandIn(path);
            foreach (string raw in File.ReadAllLines(path))
            {
                string[] f = raw.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                    continue;
                switch (f[0])
                {
                    case "baud":
                        ecu.BaudrateKbit = int.Parse(f[1]);
                        break;
                    case "diag":
                        ecu.DiagRequestId = Hex(f[1]);
                        ecu.DiagResponseId = Hex(f[2]);
                        break;
                    case "txcp":
                        ecu.TxcpRequestId = Hex(f[1]);
                        ecu.TxcpResponseId = Hex(f[2]);
                        ecu.HeartBeatRequestId = Hex(f[3]);
                        ecu.HeartBeatResponseId = Hex(f[4]);
                        break;
                    case "dtc":
                        ecu.dtcs[int.Parse(f[1])] = new[] { int.Parse(f[2]), int.Parse(f[3]) };
                        break;
                    case "mem":
                        string bytes = string.Concat(f.Skip(2));
                        uint address = Hex(f[1]);
                        for (int i = 0; i + 1 < bytes.Length; i += 2)
                            ecu.memory[address + (uint)(i / 2)] = byte.Parse(bytes.Substring(i, 2), NumberStyles.HexNumber);
                        break;
                    case "start":
                        ecu.flashStartAddress = Hex(f[1]);
                        break;
                    default:
                        throw new InvalidDataException("ECU state file: unknown line: " + raw);
                }
            }
            return ecu;
        }

        private static uint Hex(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            return uint.Parse(text, NumberStyles.HexNumber);
        }

        private void Save()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("baud " + BaudrateKbit);
            sb.AppendLine(string.Format("diag {0:X} {1:X}", DiagRequestId, DiagResponseId));
            sb.AppendLine(string.Format("txcp {0:X} {1:X} {2:X} {3:X}", TxcpRequestId, TxcpResponseId, HeartBeatRequestId, HeartBeatResponseId));
            foreach (var d in dtcs)
                sb.AppendLine(string.Format("dtc {0} {1} {2}", d.Key, d.Value[0], d.Value[1]));
            if (flashStartAddress.HasValue)
                sb.AppendLine(string.Format("start {0:X8}", flashStartAddress.Value));
            // Runs of consecutive addresses, 16 bytes a line
            uint lineStart = 0, next = 0;
            StringBuilder line = null;
            foreach (var m in memory)
            {
                if (line == null || m.Key != next || m.Key - lineStart == 16)
                {
                    if (line != null)
                        sb.AppendLine(line.ToString());
                    lineStart = m.Key;
                    line = new StringBuilder(string.Format("mem {0:X8} ", m.Key));
                }
                line.Append(m.Value.ToString("X2"));
                next = m.Key + 1;
            }
            if (line != null)
                sb.AppendLine(line.ToString());
            File.WriteAllText(statePath, sb.ToString());
        }

        /// <summary>
        /// Takes one frame from the bus and returns the frames the ECU sends because of it.
        /// </summary>
        public List<EcuFrame> Receive(uint id, byte[] data)
        {
            List<EcuFrame> answer = new List<EcuFrame>();
            if (id == DiagRequestId)
                ReceiveDiag(data, answer);
            else if (id == TxcpRequestId)
                ReceiveTxcp(data, answer);
            else if (id == HeartBeatRequestId)
                answer.Add(new EcuFrame { Id = HeartBeatResponseId, Data = BitConverter.GetBytes((ulong)++heartBeats), GapMs = kAnswerGapMs });
            return answer;
        }

        //-------------------TXCP: bytes 0..3 address LE (bit 31 = write), 4..7 value*100 LE------------
        private void ReceiveTxcp(byte[] data, List<EcuFrame> answer)
        {
            bool write = (data[3] & 0x80) != 0;
            uint address = BitConverter.ToUInt32(data, 0) & 0x7FFFFFFF;
            if (!Holds(address, 4))
                return;
            if (write)
            {
                Store(address, BigEndian(BitConverter.ToUInt32(data, 4), 4));
                Save();
            }
            int value = (int)ReadBigEndian(address, 4);
            byte[] frame = new byte[8];
            BitConverter.GetBytes(address).CopyTo(frame, 0);
            if (value < 0)
                frame[3] |= 0x80;
            BitConverter.GetBytes((uint)Math.Abs((long)value)).CopyTo(frame, 4);
            answer.Add(new EcuFrame { Id = TxcpResponseId, Data = frame, GapMs = kAnswerGapMs });
        }

        //-------------------ISO-TP on the diagnostic ids--------------------------------------------
        private void ReceiveDiag(byte[] data, List<EcuFrame> answer)
        {
            switch (data[0] >> 4)
            {
                case 0: // single frame
                    rxData = null;
                    int length = data[0] & 0x0F;
                    // A single frame of declared length 1 holding 0x36 is read as a start address,
                    // taken from bytes 2..5 beyond that length, and answered with a bare 76. UDS
                    // TransferData instead carries a block sequence counter after the SID and
                    // echoes it in its 76 reply.
                    if (length == 1 && data[1] == 0x36)
                        // The flash tool's start address frame: 01 36, then the address MSB first
                        Answer(StartAddress(data), answer);
                    else if (length >= 1 && length <= 7)
                        Answer(Handle(data.Skip(1).Take(length).ToArray()), answer);
                    break;
                case 1: // first frame: the ECU takes any length and asks for the rest at once
                    rxRemaining = ((data[0] & 0x0F) << 8 | data[1]) - 6;
                    rxData = data.Skip(2).Take(6).ToList();
                    rxSequence = 1;
                    answer.Add(Frame(new byte[] { 0x30, 0x00, 0x00 }, kAnswerGapMs));
                    break;
                case 2: // consecutive frame
                    if (rxData == null)
                        break;
                    if ((data[0] & 0x0F) != rxSequence)
                    {
                        rxData = null; // lost frame: the request is dropped
                        break;
                    }
                    rxSequence = (byte)((rxSequence + 1) & 0x0F);
                    rxData.AddRange(data.Skip(1).Take(Math.Min(7, rxRemaining)));
                    rxRemaining -= 7;
                    if (rxRemaining <= 0)
                    {
                        byte[] request = rxData.ToArray();
                        rxData = null;
                        Answer(Handle(request), answer);
                    }
                    break;
                case 3: // flow control for an answer in several frames
                    // Flow status 1 (wait) leaves txPending in place with no timeout, so the
                    // answer waits for as long as no further flow control comes. An ISO-TP sender
                    // gives up once its N_Bs time passes without flow control.
                    if (txPending == null || (data[0] & 0x0F) == 1)
                        break;
                    if ((data[0] & 0x0F) != 0)
                    {
                        txPending = null;
                        break;
                    }
                    int blockSize = data[1];
                    // The gap between consecutive frames is never below kFrameGapMs. This holds
                    // even when the tester's separation time asks for less. ISO-TP lets STmin 0
                    // mean no gap and F1..F9 mean 100..900 µs, which this stub turns into 1 ms and
                    // then into 10 ms.
                    int gap = Math.Max(kFrameGapMs, data[2] <= 0x7F ? data[2] : 1);
                    for (int n = 0; txPos < txPending.Length && (blockSize == 0 || n < blockSize); n++)
                    {
                        byte[] cf = new byte[8];
                        cf[0] = (byte)(0x20 | txSequence);
                        int count = Math.Min(7, txPending.Length - txPos);
                        Array.Copy(txPending, txPos, cf, 1, count);
                        for (int i = count + 1; i < 8; i++)
                            cf[i] = kPadding;
                        txPos += count;
                        txSequence = (byte)((txSequence + 1) & 0x0F);
                        answer.Add(new EcuFrame { Id = DiagResponseId, Data = cf, GapMs = gap });
                    }
                    if (txPos >= txPending.Length)
                        txPending = null;
                    break;
            }
        }

        private EcuFrame Frame(byte[] bytes, int gap)
        {
            byte[] frame = Enumerable.Repeat(kPadding, 8).ToArray();
            bytes.CopyTo(frame, 0);
            return new EcuFrame { Id = DiagResponseId, Data = frame, GapMs = gap };
        }

        private void Answer(byte[] payload, List<EcuFrame> answer)
        {
            if (payload == null)
                return;
            if (payload.Length <= 7)
            {
                answer.Add(Frame(new[] { (byte)payload.Length }.Concat(payload).ToArray(), kAnswerGapMs));
                return;
            }
            answer.Add(Frame(new[] { (byte)(0x10 | payload.Length >> 8), (byte)payload.Length }.Concat(payload.Take(6)).ToArray(), kAnswerGapMs));
            txPending = payload;
            txPos = 6;
            txSequence = 1;
        }

        //-------------------UDS services------------------------------------------------------------
        private static byte[] Negative(byte sid, byte nrc)
        {
            return new byte[] { 0x7F, sid, nrc };
        }

        private byte[] Handle(byte[] req)
        {
            byte sid = req[0];
            bool suppress = req.Length >= 2 && (req[1] & 0x80) != 0;
            switch (sid)
            {
                case 0x10: // DiagnosticSessionControl
                    if (req.Length != 2) return Negative(sid, 0x13);
                    byte sub = (byte)(req[1] & 0x7F);
                    if (sub < 1 || sub > 3) return Negative(sid, 0x12);
                    session = sub;
                    downloadActive = false;
                    return suppress ? null : new byte[] { 0x50, sub, 0x00, 0x32, 0x01, 0xF4 };
                case 0x11: // ECUReset
                    if (req.Length != 2) return Negative(sid, 0x13);
                    if ((req[1] & 0x7F) != 0x01) return Negative(sid, 0x12);
                    session = 1;
                    downloadActive = false;
                    return suppress ? null : new byte[] { 0x51, 0x01 };
                case 0x3E: // TesterPresent
                    if (req.Length != 2) return Negative(sid, 0x13);
                    if ((req[1] & 0x7F) != 0) return Negative(sid, 0x12);
                    return suppress ? null : new byte[] { 0x7E, 0x00 };
                case 0x19: // ReadDTCInformation 0A: per DTC index, error count (2 bytes) and severity code
                    if (req.Length != 2) return Negative(sid, 0x13);
                    if (req[1] != 0x0A) return Negative(sid, 0x12);
                    // The reply has no DTC status availability mask after 59 0A. Each record is a
                    // 1-byte index, a 2-byte count and a severity byte, not the UDS record of a
                    // 3-byte DTC and a status byte.
                    List<byte> records = new List<byte> { 0x59, 0x0A };
                    foreach (var d in dtcs)
                        records.AddRange(new[] { (byte)d.Key, (byte)(d.Value[0] >> 8), (byte)d.Value[0], (byte)d.Value[1] });
                    return records.ToArray();
                case 0x14: // ClearDiagnosticInformation, group FFFFFF = all
                    if (req.Length != 4) return Negative(sid, 0x13);
                    if (req[1] != 0xFF || req[2] != 0xFF || req[3] != 0xFF) return Negative(sid, 0x31);
                    foreach (var d in dtcs.Values)
                        d[0] = d[1] = 0;
                    Save();
                    return new byte[] { 0x54 };
                case 0x23: // ReadMemoryByAddress
                case 0x3D: // WriteMemoryByAddress
                    return MemoryByAddress(req);
                case 0x34: // RequestDownload
                    return RequestDownload(req);
                case 0x36: // TransferData
                    if (session != 2) return Negative(sid, 0x7F);
                    if (!downloadActive) return Negative(sid, 0x24);
                    if (req.Length < 2) return Negative(sid, 0x13);
                    if (req[1] != nextBlockCounter) return Negative(sid, 0x73);
                    Store(downloadAddress + downloadOffset, req.Skip(2).ToArray());
                    downloadOffset += (uint)(req.Length - 2);
                    nextBlockCounter++;
                    Save();
                    return new byte[] { 0x76, req[1] };
                case 0x37: // RequestTransferExit
                    if (session != 2) return Negative(sid, 0x7F);
                    if (!downloadActive) return Negative(sid, 0x24);
                    downloadActive = false;
                    return new byte[] { 0x77 };
                default:
                    return Negative(sid, 0x11);
            }
        }

        private byte[] StartAddress(byte[] frame)
        {
            if (session != 2) return Negative(0x36, 0x7F);
            if (!downloadActive) return Negative(0x36, 0x24);
            flashStartAddress = ReadNumber(frame, 2, 4);
            Save();
            return new byte[] { 0x76 };
        }

        /// <summary>
        /// 23/3D, address-and-length format (high nibble size bytes, low nibble address bytes),
        /// address, size, and for 3D the data. Only held addresses can be read or written.
        /// </summary>
        private byte[] MemoryByAddress(byte[] req)
        {
            byte sid = req[0];
            if (req.Length < 2) return Negative(sid, 0x13);
            int addressBytes = req[1] & 0x0F, sizeBytes = req[1] >> 4;
            if (addressBytes < 1 || addressBytes > 4 || sizeBytes < 1 || sizeBytes > 4) return Negative(sid, 0x31);
            if (req.Length < 2 + addressBytes + sizeBytes) return Negative(sid, 0x13);
            uint address = ReadNumber(req, 2, addressBytes);
            uint size = ReadNumber(req, 2 + addressBytes, sizeBytes);
            int header = 2 + addressBytes + sizeBytes;
            if (req.Length != header + (sid == 0x3D ? size : 0)) return Negative(sid, 0x13);
            if (sid == 0x3D && session != 3) return Negative(sid, 0x7F);
            if (size == 0 || size > 0xFF0 || !Holds(address, size)) return Negative(sid, 0x31);
            if (sid == 0x23)
                return new[] { (byte)0x63 }.Concat(Enumerable.Range(0, (int)size).Select(i => memory[address + (uint)i])).ToArray();
            Store(address, req.Skip(header).ToArray());
            Save();
            return new[] { (byte)0x7D }.Concat(req.Skip(1).Take(header - 1)).ToArray();
        }

        private byte[] RequestDownload(byte[] req)
        {
            byte sid = req[0];
            if (req.Length < 3) return Negative(sid, 0x13);
            int addressBytes = req[2] & 0x0F, sizeBytes = req[2] >> 4;
            if (addressBytes < 1 || addressBytes > 4 || sizeBytes < 1 || sizeBytes > 4) return Negative(sid, 0x31);
            if (req.Length != 3 + addressBytes + sizeBytes) return Negative(sid, 0x13);
            if (session != 2) return Negative(sid, 0x7F);
            if (downloadActive) return Negative(sid, 0x22);
            downloadAddress = ReadNumber(req, 3, addressBytes);
            downloadOffset = 0;
            nextBlockCounter = 1;
            downloadActive = true;
            // maxNumberOfBlockLength: SID, counter and a 256-byte page
            return new byte[] { 0x74, 0x20, 0x01, 0x02 };
        }

        //-------------------Memory------------------------------------------------------------------
        private bool Holds(uint address, uint size)
        {
            for (uint i = 0; i < size; i++)
                if (!memory.ContainsKey(address + i))
                    return false;
            return true;
        }

        private void Store(uint address, byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                memory[address + (uint)i] = bytes[i];
        }

        private uint ReadBigEndian(uint address, int size)
        {
            uint value = 0;
            for (uint i = 0; i < size; i++)
                value = value << 8 | memory[address + i];
            return value;
        }

        private static byte[] BigEndian(uint value, int size)
        {
            byte[] bytes = new byte[size];
            for (int i = size - 1; i >= 0; i--, value >>= 8)
                bytes[i] = (byte)value;
            return bytes;
        }

        private static uint ReadNumber(byte[] bytes, int start, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++)
                value = value << 8 | bytes[start + i];
            return value;
        }
    }
}
