// Stand-in for the ECU on a serial (UART) line: serves the ECU stand-in (stubs/Ecu) over a
// serial device, for example one end of a pseudo-terminal pair. Frames are 8 bytes without ids;
// every frame is a diagnostic request.
// Usage: mono EcuSerial.exe <device> <baud rate> [state file]   (default: $TAPAS_ECU_STATE);
// on a pseudo-terminal with LD_PRELOAD=libptymodem.so (built beside it, see ptymodem.c).
using System;
using System.IO.Ports;
using System.Threading;
using Ecu;

namespace EcuSerial
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: EcuSerial <device> <baud rate> [state file]");
                return 2;
            }
            string statePath = args.Length > 2 ? args[2] : Environment.GetEnvironmentVariable("TAPAS_ECU_STATE");
            EcuStandIn ecu = EcuStandIn.Load(statePath);
            if (ecu == null)
            {
                Console.Error.WriteLine("no ECU state file: " + statePath);
                return 1;
            }
            using (SerialPort port = new SerialPort(args[0], int.Parse(args[1]), Parity.None, 8, StopBits.One))
            {
                try
                {
                    port.Open();
                }
                catch (System.IO.IOException ex)
                {
                    Console.Error.WriteLine("cannot open " + args[0] + ": " + ex.Message
                        + " (a pseudo-terminal needs LD_PRELOAD=<this folder>/libptymodem.so)");
                    return 1;
                }
                Console.WriteLine("ECU on " + args[0]);
                byte[] frame = new byte[8];
                while (true)
                {
                    for (int n = 0; n < 8; )
                        n += port.Read(frame, n, 8 - n);
                    foreach (EcuFrame answer in ecu.Receive(ecu.DiagRequestId, frame))
                    {
                        Thread.Sleep(answer.GapMs);
                        port.Write(answer.Data, 0, 8);
                    }
                }
            }
        }
    }
}
