// Stand-in for the PEAK PCAN-Basic driver API (a device's driver), written from what CAN.cs
// calls. It models one CAN channel with the ECU stand-in (stubs/Ecu) on the bus: each written
// frame goes to the ECU at once, and each answer frame arrives on the bus at a later time.
// Read returns the oldest arrived frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Ecu;

namespace Peak.Can.Basic
{
    public enum TPCANStatus : uint
    {
        PCAN_ERROR_OK = 0,
        PCAN_ERROR_QRCVEMPTY = 1,       // Nothing in the receive queue
        PCAN_ERROR_NODEVICE = 2,        // No device (no ECU state file)
        PCAN_ERROR_INITIALIZE = 3,      // Channel already open, or not open
        PCAN_ERROR_ILLPARAM = 4         // Unknown channel
    }

    public enum TPCANType : byte
    {
        PCAN_TYPE_ISA = 0x01
    }

    public struct TPCANTimestamp
    {
        public uint millis;             // Arrival time since the channel was opened
    }

    public static class PCANBasic
    {
        public const byte PCAN_CHANNEL1 = 0x01;     // The one channel; nonzero, as CAN.vdIsEmpty needs

        private class BusFrame
        {
            public double Arrival;
            public TPCANMsg Msg;
        }

        private static readonly object sync = new object();
        private static readonly List<BusFrame> queue = new List<BusFrame>();
        private static Stopwatch clock;
        private static EcuStandIn ecu;
        private static bool baudrateMatches;
        private static double lastArrival;

        private static double Now { get { return clock.Elapsed.TotalMilliseconds; } }

        /// <summary>
        /// Opens the channel. The ECU comes from the state file named by TAPAS_ECU_STATE; without
        /// it there is no device. At another baud rate than the ECU's the ECU hears nothing.
        /// </summary>
        public static TPCANStatus Initialize(ushort channel, TPCANBaudrate btr0btr1, TPCANType hwType, uint ioPort, ushort interrupt)
        {
            lock (sync)
            {
                if (channel != PCAN_CHANNEL1)
                    return TPCANStatus.PCAN_ERROR_ILLPARAM;
                if (ecu != null)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                ecu = EcuStandIn.Load(Environment.GetEnvironmentVariable("TAPAS_ECU_STATE"));
                if (ecu == null)
                    return TPCANStatus.PCAN_ERROR_NODEVICE;
                baudrateMatches = (ecu.BaudrateKbit == 250 && btr0btr1 == TPCANBaudrate.PCAN_BAUD_250K)
                    || (ecu.BaudrateKbit == 500 && btr0btr1 == TPCANBaudrate.PCAN_BAUD_500K);
                queue.Clear();
                clock = Stopwatch.StartNew();
                lastArrival = 0;
                return TPCANStatus.PCAN_ERROR_OK;
            }
        }

        public static TPCANStatus Write(ushort channel, ref TPCANMsg msg)
        {
            lock (sync)
            {
                if (ecu == null || channel != PCAN_CHANNEL1)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                if (!baudrateMatches)
                    return TPCANStatus.PCAN_ERROR_OK;
                byte[] data = new byte[8];
                Array.Copy(msg.DATA, data, Math.Min(msg.LEN, msg.DATA.Length));
                double now = Now;
                foreach (EcuFrame answer in ecu.Receive(msg.ID, data))
                {
                    lastArrival = Math.Max(lastArrival, now) + answer.GapMs;
                    TPCANMsg frame = new TPCANMsg { ID = answer.Id, LEN = 8, DATA = answer.Data, MSGTYPE = TPCANMessageType.PCAN_MESSAGE_STANDARD };
                    queue.Add(new BusFrame { Arrival = lastArrival, Msg = frame });
                }
                return TPCANStatus.PCAN_ERROR_OK;
            }
        }

        public static TPCANStatus Read(ushort channel, out TPCANMsg msg, out TPCANTimestamp timestamp)
        {
            lock (sync)
            {
                msg = new TPCANMsg();
                timestamp = new TPCANTimestamp();
                if (ecu == null || channel != PCAN_CHANNEL1)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                if (queue.Count == 0 || queue[0].Arrival > Now)
                    return TPCANStatus.PCAN_ERROR_QRCVEMPTY;
                msg = queue[0].Msg;
                timestamp.millis = (uint)queue[0].Arrival;
                queue.RemoveAt(0);
                return TPCANStatus.PCAN_ERROR_OK;
            }
        }

        public static TPCANStatus Uninitialize(ushort channel)
        {
            lock (sync)
            {
                if (ecu == null || channel != PCAN_CHANNEL1)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                ecu = null;
                queue.Clear();
                return TPCANStatus.PCAN_ERROR_OK;
            }
        }
    }
}
