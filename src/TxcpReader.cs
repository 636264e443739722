using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TapasApp
{
    /// <summary>
    /// Reads and writes live signal values over CAN. Signal addresses come from the RTE index,
    /// offset from a start address taken from the map file.
    /// </summary>
    public class TxcpReader
    {
        public static uint kTxIdRequest = 0x2A0;   // Default address of signal value requests
        public static uint kRxIdResponse = 0x1A0;   // Default address of signal value responses
        public static uint kTxIdHeartBeat = 0x2A1;   // Default address of heartbeat requests
        public static uint kRxIdHeartBeat = 0x1A1;   // Default address of heartbeat responses

        public static int kTxcpQueryTaskPeriod = 20; // ms
        public static int kTxcpReadTaskPeriod = 20; // ms
        public static int kHeartBeatPeriod = 100; // ms

        // signal_names : list of signals to read
        private List<string> signal_names_ = new List<string>();
        // address_signal_dict : dictionary to be keeping track of query responses received from CAN bus
        private Dictionary<uint, string> address_signal_dict_ = new Dictionary<uint, string>();

        private RteFileHandler rte_file_handler_ = new RteFileHandler();
        private MapFileHandler map_file_handler_ = new MapFileHandler();
        private LogFileHandler log_file_handler_ = new LogFileHandler();
        private CanSingleton can = CanSingleton.Instance();

        /// <summary>
        /// When a file is missing, a message is shown and initialisation stops before any handler
        /// is set up, so signal lists stay empty.
        /// </summary>
        public void Initialize(string rte_file_path, string map_file_path, string log_file_path)
        {
            // Check if files are okay
            if (!File.Exists(rte_file_path))          { MessageBox.Show("rte file does not exist or corrupted"); return;}
            if (!File.Exists(map_file_path))           {MessageBox.Show("map file does not exist or corrupted"); return;}
            if (!File.Exists(log_file_path))            {MessageBox.Show("log file does not exist or corrupted, this file should be in same directory as map file"); return;}
            rte_file_handler_.Initialize(rte_file_path, ref signal_names_);
            map_file_handler_.Initialize(map_file_path);
            log_file_handler_.Initialize(log_file_path, ref signal_names_);
        }

        /// <summary>
        /// Sends an all-zero 8-byte frame on the heartbeat ID.
        /// </summary>
        public void SendTxcpHearBeat()
        {
            byte[] canframe = new byte[8];
            can.SendFrame(kTxIdHeartBeat, 8, ref canframe);
        }

       public ref List<string> GetSignalNames()
       { return ref signal_names_;} 

        public string GetParentAppOfSignal(string signal)
        {
            return log_file_handler_.GetSignalParentApp(signal);        
        }

        /**
        * @brief Get children apps of a parent app. Children app may contain at least 1 to many signals
        * @param app : Parent app contains signals or children app 
        * @return 
        */
        public List<string> GetChildrenSignalsOfApp(string app)
        {
            return log_file_handler_.GetChildrenSignalsOfApp(app);
        }

        /**
        * @brief Query signal
        * @param s : Signal's name to be queried
        * @return 
        */
        public void QuerySignalValue(string s, bool write_value_flag, double write_value=0)
        {
            // Each signal entry takes 16 bytes, after a 4-byte offset from the RTE start. For
            // example, index 3 gives start + 4 + 48.
            uint signalstart = map_file_handler_.GetRteStartAddress() + 4 + 16 * rte_file_handler_.GetRteSignalValue(s);
            byte[] bytes = BitConverter.GetBytes(signalstart);
            // The reply carries the address big-endian, so the dictionary key is stored
            // byte-swapped to match how responses are decoded.
            Array.Reverse(bytes);
            uint u = BitConverter.ToUInt32(bytes, 0);
            address_signal_dict_[u] = s;


            byte[] addreessArray = BitConverter.GetBytes(signalstart);
            // Rounded to hundredths (1.15 * 100 is 114.99...), and through int, so a negative value
            // goes out as its two's complement: a negative double cast straight to uint gives 0 on Arm.
            byte[] writeArray = BitConverter.GetBytes((int)Math.Round(write_value * 100));
            if (write_value_flag == true) //Write flag to request execution in ECU
                addreessArray[3] = (byte)(addreessArray[3] | 0x80);


            byte[] frame = new byte[]
            {
                addreessArray[0], addreessArray[1] , addreessArray[2] , addreessArray[3],
                writeArray[0], writeArray[1] , writeArray[2] , writeArray[3],
            };

            can.SendFrame(kTxIdRequest, 8, ref frame);
        }

        /// <summary>
        /// Matches responses to addresses until every signal has a value or no frame arrives.
        /// Signals with no reply keep their old values.
        /// </summary>
        public void ReadSignalValuesList(ref List<string> signals, ref float[] signals_values)
        {
            List<uint> signals_addresses_list = new List<uint>();   

            foreach (var s in signals)
            {
                // calculate the signal address
                uint signalstart = map_file_handler_.GetRteStartAddress() + 4 + 16 * rte_file_handler_.GetRteSignalValue(s);
                byte[] bytes = BitConverter.GetBytes(signalstart);
                uint u = BitConverter.ToUInt32(new byte[] { bytes[3], bytes[2], bytes[1], bytes[0] }, 0);
                signals_addresses_list.Add(u);
            }

            byte[] frame = new byte[8];
            while (signals_addresses_list.Count != 0)
            {
                if (!can.ReceiveFrame(kRxIdResponse, ref frame))    break;

                int sign = 1;
                // Bit 31 of the echoed address is a sign flag, not part of the address. It is
                // cleared before the address is matched.
                if ((frame[3] & 0x80) != 0) sign = -1;
                frame[3] = (byte)(frame[3] & 0x7F); // remove the sign bit before doing calculations

                uint u1 = BitConverter.ToUInt32(frame, 0);
                byte[] ab = BitConverter.GetBytes(u1);
                Array.Reverse(ab);
                u1 = BitConverter.ToUInt32(ab, 0);

                int index = signals_addresses_list.IndexOf(u1);
                if(index != -1)
                {
                    // The value is fixed-point with two decimals: 1234 read with the sign set
                    // gives −12.34.
                    float value = (BitConverter.ToUInt32(frame, 4) * sign) / 100.0f;
                    // Lookups need a prior QuerySignalValue for each signal, because
                    // address_signal_dict_ is filled only there.
                    int ind = signals.IndexOf(address_signal_dict_[signals_addresses_list[index]]);
                    signals_values[ind] = value;

                    signals_addresses_list.Remove(u1);
                    continue;
                }   
            }
        }
    };
}
