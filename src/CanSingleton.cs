using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Peak.Can.Basic;

namespace TapasApp
{
    /// <summary>
    /// The program's one link to the ECU: UDS services over ISO-TP on the diagnostic ids, sent
    /// through the CAN connection or, while UART is set, through the serial line.
    /// </summary>
    class CanSingleton
    {
        public static uint u32TransmitID_DIAG_APP = 0x7E0;   // Requests to the ECU, set by the CAN sheet import
        public static uint u32ReceiveID_DIAG_APP = 0x7E8;    // Answers of the ECU, set by the CAN sheet import
        public enum SessionStatusEnum { NormalSession, ProgrammingSession, ExtendedSession }

        private static readonly CanSingleton instance = new CanSingleton();
        private static readonly string[] SeverityNames = { "NoError", "Warning", "FaultLevel1", "FaultLevel2" };
        private const byte u8Padding = 0x55;
        private const byte u8SeparationTimeMs = 20;   // Asked of the ECU between its consecutive frames

        // Held from a request's first frame to its answer, so that the tester present and other
        // threads' frames never come in between.
        private readonly object requestLock = new object();

        public UserForms.ConnectionStatusControl connectionStatusControl;
        public MainForm mainForm;
        public TPCANBaudrate m_Baudrate;
        public CAN CAN_Connection = new CAN();
        public bool UART;
        public Serial UART_Connection;
        public SessionStatusEnum sessionStatus;
        public int background;
        public bool bDeactivateTesterPresent = true;
        public bool nrcShowError;

        private CanSingleton()
        {
        }

        public static CanSingleton Instance()
        {
            return instance;
        }

        #region Sessions
        public void EcuReset()
        {
            ChangeSession("ECU reset", 0x11, 0x01, SessionStatusEnum.NormalSession);
        }

        public void ProgrammingSession()
        {
            ChangeSession("Programming session", 0x10, 0x02, SessionStatusEnum.ProgrammingSession);
        }

        public void ExtendedSession()
        {
            ChangeSession("Extended session", 0x10, 0x03, SessionStatusEnum.ExtendedSession);
        }

        public void NormalSession()
        {
            ChangeSession("Normal session", 0x10, 0x01, SessionStatusEnum.NormalSession);
        }

        private void ChangeSession(string what, byte sid, byte subFunction, SessionStatusEnum status)
        {
            if (Service(what, sid, subFunction) != null)
            {
                sessionStatus = status;
            }
        }

        /// <summary>
        /// One tester present, sent with vdSendFrameMutex and skipped while a request is running.
        /// Its answer is not waited for: the next request skips it. With "Suppress Feedback" the
        /// ECU sends none.
        /// </summary>
        public void TesterPresent()
        {
            if (!IsConnected() || !Monitor.TryEnter(requestLock))
            {
                return;
            }
            try
            {
                bool suppress = connectionStatusControl != null && connectionStatusControl._chkSuppress.Checked;
                byte[] frame = SingleFrame(new byte[] { 0x3E, (byte)(suppress ? 0x80 : 0x00) });
                if (UART)
                {
                    UART_Connection.SendUART_Frame(frame);
                }
                else
                {
                    CAN_Connection.vdSendFrameMutex(u32TransmitID_DIAG_APP, 8, frame);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
            {
                // The line went away; the next request reports it.
            }
            finally
            {
                Monitor.Exit(requestLock);
            }
        }
        #endregion

        #region Main window hooks
        public void SetStatusText(string text)
        {
            if (mainForm != null)
            {
                mainForm.StatusText = text;
            }
        }

        public void SetPeriodicTesterCheckbox(bool on)
        {
            if (connectionStatusControl != null)
            {
                connectionStatusControl._chkPeriodicTester.Checked = on;
            }
        }
        #endregion

        #region Diagnostic services
        /// <summary>
        /// ReadDTCInformation 19 0A: per DTC one record of index, error count (2 bytes) and
        /// severity code. Null, after a message, when the ECU does not give them.
        /// </summary>
        public DataTable ReadDiagnosticsInformation()
        {
            byte[] answer = Service("Reading the DTCs", 0x19, 0x0A);
            if (answer == null)
            {
                return null;
            }
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("ErrorCount", typeof(int));
            table.Columns.Add("Severity", typeof(string));
            for (int i = 2; i + 3 < answer.Length; i += 4)
            {
                int severity = answer[i + 3];
                table.Rows.Add(answer[i], answer[i + 1] << 8 | answer[i + 2],
                    severity < SeverityNames.Length ? SeverityNames[severity] : severity.ToString());
            }
            return table;
        }

        public void ClearDiagnosticsInformation()
        {
            Service("Clearing the DTCs", 0x14, 0xFF, 0xFF, 0xFF);
        }

        /// <summary>
        /// ReadMemoryByAddress 23 14: four bytes at a 4-byte address, big-endian. A negative or
        /// missing answer gives null and sets nrcShowError; the error goes to the status text,
        /// and into a message box too when bShowMessage is set.
        /// </summary>
        public uint? ReadMemmoryByAddress(string hexAddress, bool bShowMessage)
        {
            string what = "Reading " + hexAddress;
            uint address;
            string error = "not a hexadecimal address";
            byte[] answer = null;
            if (TryParseAddress(hexAddress, out address))
            {
                answer = Request(new byte[] { 0x23, 0x14 }.Concat(BigEndian(address)).Concat(new byte[] { 0x04 }).ToArray(), out error);
                if (answer != null && answer.Length != 5)
                {
                    answer = null;
                    error = "wrong answer length";
                }
                nrcShowError |= answer == null;
            }
            if (answer == null)
            {
                SetStatusText(what + ": " + error);
                if (bShowMessage)
                {
                    MessageBox.Show("Error: " + what + ": " + error);
                }
                return null;
            }
            return (uint)(answer[1] << 24 | answer[2] << 16 | answer[3] << 8 | answer[4]);
        }

        /// <summary>
        /// WriteMemoryByAddress 3D 14: a 4-byte address and a big-endian value of four bytes.
        /// </summary>
        public void WriteMemmoryByAddress(string hexAddress, uint value)
        {
            uint address;
            if (!TryParseAddress(hexAddress, out address))
            {
                ShowError("Writing " + hexAddress + ": not a hexadecimal address");
                return;
            }
            Service("Writing " + value + " to " + hexAddress,
                new byte[] { 0x3D, 0x14 }.Concat(BigEndian(address)).Concat(new byte[] { 0x04 }).Concat(BigEndian(value)).ToArray());
        }

        private static bool TryParseAddress(string text, out uint address)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(2);
            }
            return uint.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address);
        }

        private static byte[] BigEndian(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
        #endregion

        #region Flash
        /// <summary>
        /// Flashes an S-record file: programming session, RequestDownload, each page as
        /// SREC_Parsing frames it (TransferData), the start address frame, RequestTransferExit
        /// and an ECU reset. Stops with a message at the first negative or missing answer.
        /// </summary>
        public bool FlashSrec(string path)
        {
            SREC_Generated_File_Name srecName = new SREC_Generated_File_Name(Path.GetFileName(path));
            string name = srecName.get_SREC_Generated_File_Name();
            string[] lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            if (!IsSrecord(lines))
            {
                ShowError(name + " is not an S-record file");
                return false;
            }
            if (!IsConnected())
            {
                ShowError("Connection is not established");
                return false;
            }

            SREC_Parsing srec = new SREC_Parsing(lines);
            int total = 0;
            try
            {
                srec.ISO_ParseSREC_AddToArrayList_FillZeroDataBytes(ref total);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException || ex is ArgumentException)
            {
                ShowError(name + " could not be read");
                return false;
            }

            string error = null;
            string step = "Programming session";
            bool ok = Request(new byte[] { 0x10, 0x02 }, out error) != null;
            if (ok)
            {
                sessionStatus = SessionStatusEnum.ProgrammingSession;
                step = "Request download";
                ok = Request(new byte[] { 0x34, 0x00, 0x44 }.Concat(BigEndian(srec.u32StartAddress)).Concat(BigEndian((uint)total)).ToArray(), out error) != null;
            }
            for (uint page = 0; ok && page < srec.GetNumberOfPages(); page++)
            {
                step = "Page " + (page + 1) + " of " + srec.GetNumberOfPages();
                SetStatusText("Flashing " + name + ": " + step);
                int frames = 0, size = 0;
                byte[] pageBytes = srec.ISO_Page_ConstructCANFrame(page, ref frames, (int)page, ref size);
                byte[] answer = Exchange(0x36, () => SendPage(srec, pageBytes, frames), out error);
                ok = answer != null;
                if (ok && (answer.Length != 2 || answer[1] != (byte)(page + 1)))
                {
                    ok = false;
                    error = "the answer names another block";
                }
            }
            if (ok)
            {
                step = "Start address";
                byte[] frame = srec.SREC_StartAddressConstructCANFrame();
                ok = Exchange(0x36, () => SendRaw(frame) ? null : "the frame could not be sent", out error) != null;
            }
            if (ok)
            {
                step = "Request transfer exit";
                ok = Request(new byte[] { 0x37 }, out error) != null;
            }
            if (ok)
            {
                step = "ECU reset";
                ok = Request(new byte[] { 0x11, 0x01 }, out error) != null;
            }
            if (!ok)
            {
                ShowError("Flashing " + name + " stopped at " + step + ": " + error);
                return false;
            }
            sessionStatus = SessionStatusEnum.NormalSession;
            SetStatusText("Flashed " + name);
            return true;
        }

        /// <summary>
        /// Every line an S-record (type, count, address, data, checksum, all in hex, count and
        /// checksum matching), and at least one S1, S2 or S3 data record.
        /// </summary>
        private static bool IsSrecord(string[] lines)
        {
            foreach (string line in lines)
            {
                if (!Regex.IsMatch(line, "^S[0-9]([0-9A-Fa-f]{2}){3,}$"))
                {
                    return false;
                }
                byte[] bytes = Enumerable.Range(0, line.Length / 2 - 1)
                    .Select(i => byte.Parse(line.Substring(2 + 2 * i, 2), NumberStyles.HexNumber)).ToArray();
                if (bytes[0] != bytes.Length - 1 || (bytes.Sum(b => (int)b) & 0xFF) != 0xFF)
                {
                    return false;
                }
            }
            return lines.Any(l => l[1] >= '1' && l[1] <= '3');
        }

        /// <summary>
        /// A page's frames as SREC_Parsing builds them: its first frame, then the consecutive
        /// frames after the ECU's flow control.
        /// </summary>
        private string SendPage(SREC_Parsing srec, byte[] pageBytes, int frames)
        {
            return SendFrames(0x36, Enumerable.Range(0, frames).Select(k => srec.ISO_Block_ConstructCANFrame(ref pageBytes, k)).ToList());
        }
        #endregion

        #region Frames for TXCP
        public bool SendFrame(uint id, byte dlc, ref byte[] data)
        {
            if (!IsConnected())
            {
                return false;
            }
            lock (requestLock)
            {
                try
                {
                    if (UART)
                    {
                        UART_Connection.SendUART_Frame(data);
                        return true;
                    }
                    return CAN_Connection.vdSendFrame(id, dlc, data);
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
                {
                    return false;
                }
                finally
                {
                    CAN_Connection.Mutex = false;
                }
            }
        }

        public bool ReceiveFrame(uint id, ref byte[] data)
        {
            if (!IsConnected())
            {
                return false;
            }
            lock (requestLock)
            {
                try
                {
                    return ReceiveRaw(id, data);
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is TimeoutException)
                {
                    return false;
                }
                finally
                {
                    CAN_Connection.Mutex = false;
                }
            }
        }
        #endregion

        #region ISO-TP
        private bool IsConnected()
        {
            return UART ? UART_Connection != null : !CAN_Connection.vdIsEmpty();
        }

        private void ShowError(string text)
        {
            SetStatusText(text);
            MessageBox.Show("Error: " + text);
        }

        /// <summary>
        /// A service whose failure is shown in a message; its success goes to the status text.
        /// </summary>
        private byte[] Service(string what, params byte[] request)
        {
            string error;
            byte[] answer = Request(request, out error);
            if (answer == null)
            {
                ShowError(what + ": " + error);
                return null;
            }
            SetStatusText(what + ": done");
            return answer;
        }

        private byte[] Request(byte[] request, out string error)
        {
            return Exchange(request[0], () => SendMessage(request), out error);
        }

        /// <summary>
        /// Puts a request on the line (send returns an error text or null) and waits for the
        /// positive answer to sid. Null with the error text on a negative or missing answer.
        /// </summary>
        private byte[] Exchange(byte sid, Func<string> send, out string error)
        {
            error = null;
            if (!IsConnected())
            {
                error = "Connection is not established";
                return null;
            }
            lock (requestLock)
            {
                try
                {
                    error = send();
                    return error == null ? ReceiveAnswer(sid, out error) : null;
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is TimeoutException)
                {
                    error = ex.Message;
                    return null;
                }
                finally
                {
                    CAN_Connection.Mutex = false;
                }
            }
        }

        private bool SendRaw(byte[] frame)
        {
            if (UART)
            {
                UART_Connection.SendUART_Frame(frame);
                return true;
            }
            return CAN_Connection.vdSendFrame(u32TransmitID_DIAG_APP, 8, frame);
        }

        private bool ReceiveRaw(uint id, byte[] frame)
        {
            if (UART)
            {
                return UART_Connection.ReceiveUART_Frame(ref frame);
            }
            return CAN_Connection.vdReceiveFrame(id, ref frame);
        }

        private static byte[] SingleFrame(byte[] payload)
        {
            byte[] frame = Enumerable.Repeat(u8Padding, 8).ToArray();
            frame[0] = (byte)payload.Length;
            payload.CopyTo(frame, 1);
            return frame;
        }

        private static void SeparationTime(byte stMin, int framesSent)
        {
            // 0..127 ms; the codes for fractions of a millisecond wait one
            if (framesSent > 0 && stMin > 0)
            {
                Thread.Sleep(stMin <= 0x7F ? stMin : 1);
            }
        }

        /// <summary>
        /// A single frame, or a first frame and, after each flow control, consecutive frames.
        /// </summary>
        private string SendMessage(byte[] message)
        {
            if (message.Length <= 7)
            {
                return SendRaw(SingleFrame(message)) ? null : "the frame could not be sent";
            }
            List<byte[]> frames = new List<byte[]>();
            byte[] frame = new byte[8];
            frame[0] = (byte)(0x10 | message.Length >> 8);
            frame[1] = (byte)message.Length;
            Array.Copy(message, 0, frame, 2, 6);
            frames.Add(frame);
            byte sequence = 1;
            for (int pos = 6; pos < message.Length; pos += 7)
            {
                frame = Enumerable.Repeat(u8Padding, 8).ToArray();
                frame[0] = (byte)(0x20 | sequence);
                Array.Copy(message, pos, frame, 1, Math.Min(7, message.Length - pos));
                sequence = (byte)((sequence + 1) & 0x0F);
                frames.Add(frame);
            }
            return SendFrames(message[0], frames);
        }

        /// <summary>
        /// The first frame, then the consecutive frames in blocks as each flow control allows,
        /// at its separation time. An error text, or null when all are sent.
        /// </summary>
        private string SendFrames(byte sid, List<byte[]> frames)
        {
            if (!SendRaw(frames[0]))
            {
                return "the frame could not be sent";
            }
            int k = 1;
            while (k < frames.Count)
            {
                string error;
                byte[] flowControl = WaitFlowControl(sid, out error);
                if (flowControl == null)
                {
                    return error;
                }
                for (int n = 0; k < frames.Count && (flowControl[1] == 0 || n < flowControl[1]); n++, k++)
                {
                    SeparationTime(flowControl[2], n);
                    if (!SendRaw(frames[k]))
                    {
                        return "the frame could not be sent";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Waits for a flow control "continue"; "wait" waits on, overflow or a negative answer
        /// to sid ends the request, other frames are skipped.
        /// </summary>
        private byte[] WaitFlowControl(byte sid, out string error)
        {
            byte[] frame = new byte[8];
            while (ReceiveRaw(u32ReceiveID_DIAG_APP, frame))
            {
                if (frame[0] == 0x30)
                {
                    error = null;
                    return frame;
                }
                if (frame[0] == 0x32)
                {
                    error = "the ECU cannot take a request this long";
                    return null;
                }
                if (frame[0] == 0x03 && frame[1] == 0x7F && frame[2] == sid && frame[3] != 0x78)
                {
                    error = "negative answer " + NrcText(frame[3]);
                    return null;
                }
            }
            error = "no flow control from the ECU";
            return null;
        }

        /// <summary>
        /// Reads frames until the positive answer to sid (single frame, or first frame, flow
        /// control and consecutive frames) or its negative answer; answers to other requests
        /// (e.g. a late tester present) and "response pending" are skipped.
        /// </summary>
        private byte[] ReceiveAnswer(byte sid, out string error)
        {
            byte[] frame = new byte[8];
            while (true)
            {
                if (!ReceiveRaw(u32ReceiveID_DIAG_APP, frame))
                {
                    error = "no answer from the ECU";
                    return null;
                }
                byte[] payload;
                if (frame[0] >= 0x01 && frame[0] <= 0x07)
                {
                    payload = frame.Skip(1).Take(frame[0]).ToArray();
                }
                else if (frame[0] >> 4 == 1 && (frame[2] == sid + 0x40 || frame[2] == 0x7F))
                {
                    payload = ReceiveConsecutiveFrames(frame, out error);
                    if (payload == null)
                    {
                        return null;
                    }
                }
                else
                {
                    continue;
                }
                if (payload[0] == sid + 0x40)
                {
                    error = null;
                    return payload;
                }
                if (payload[0] == 0x7F && payload.Length >= 3 && payload[1] == sid && payload[2] != 0x78)
                {
                    error = "negative answer " + NrcText(payload[2]);
                    return null;
                }
            }
        }

        private byte[] ReceiveConsecutiveFrames(byte[] firstFrame, out string error)
        {
            int length = (firstFrame[0] & 0x0F) << 8 | firstFrame[1];
            List<byte> payload = firstFrame.Skip(2).Take(Math.Min(6, length)).ToList();
            byte[] flowControl = Enumerable.Repeat(u8Padding, 8).ToArray();
            flowControl[0] = 0x30;
            flowControl[1] = 0x00;
            flowControl[2] = u8SeparationTimeMs;
            if (!SendRaw(flowControl))
            {
                error = "the flow control could not be sent";
                return null;
            }
            byte[] frame = new byte[8];
            byte sequence = 1;
            while (payload.Count < length)
            {
                if (!ReceiveRaw(u32ReceiveID_DIAG_APP, frame))
                {
                    error = "the answer stopped after " + payload.Count + " of " + length + " bytes";
                    return null;
                }
                if (frame[0] >> 4 != 2)
                {
                    continue;
                }
                if ((frame[0] & 0x0F) != sequence)
                {
                    error = "a frame of the answer was lost";
                    return null;
                }
                sequence = (byte)((sequence + 1) & 0x0F);
                payload.AddRange(frame.Skip(1).Take(Math.Min(7, length - payload.Count)));
            }
            error = null;
            return payload.ToArray();
        }

        private static string NrcText(byte nrc)
        {
            string name;
            switch (nrc)
            {
                case 0x11: name = "serviceNotSupported"; break;
                case 0x12: name = "subFunctionNotSupported"; break;
                case 0x13: name = "incorrectMessageLengthOrInvalidFormat"; break;
                case 0x22: name = "conditionsNotCorrect"; break;
                case 0x24: name = "requestSequenceError"; break;
                case 0x31: name = "requestOutOfRange"; break;
                case 0x73: name = "wrongBlockSequenceCounter"; break;
                case 0x7F: name = "serviceNotSupportedInActiveSession"; break;
                default: name = "NRC"; break;
            }
            return string.Format("{0} (0x{1:X2})", name, nrc);
        }
        #endregion
    }
}
