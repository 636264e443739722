/*
 * Wraps one SerialPort for UART use. A constructor opens the port with the given settings and
 * reports success through its ref flag. Frames of exactly eight bytes are then written, or read
 * one byte at a time. The setters change that same port object, and ClosePort ends it.
 */
using System;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Windows.Forms;


namespace TapasApp
{
    class Serial
    {
        SerialPort UARTport = new SerialPort();
        public Serial()
        {
        }
        public Serial(string name,int baudrate,int parity,int databits,int stopbits,ref bool flag)
        {
            // The int parity and stopbits values are cast straight to the Parity and StopBits
            // enums.
            UARTport = new SerialPort(name, baudrate, (Parity)parity, databits, (StopBits)stopbits);

            try
            {
                UARTport.Open();
                flag = true;
            }
            catch
            {
                UARTport.Close();
                MessageBox.Show("Can not open chosen port");
                flag = false;
            }
        }

        public void SetPortName(string name)
        {
            UARTport.PortName = name;
        }

        public void SetBaudRate(uint u32BaudRate)
        {
            UARTport.BaudRate = (int)u32BaudRate;
        }

        public void SendMessage(string message)
        {
            UARTport.WriteLine(message);
        }

        public void SetParityBits(uint u32Parity)
        {
            UARTport.Parity = (Parity)u32Parity;
        }

        public void SendUART_Frame(Byte[] data)
        {
            // Sends only the first eight bytes, so data needs at least eight elements.
            UARTport.Write(data, 0, 8);
        }

        public bool ReceiveUART_Frame(ref Byte[] data) // Collecting data from Port as long as there is
        {
            UInt32 u32_i = 0;
            UInt32 u8Bytes = 8;
            bool flag = true;
            // Each Read waits for one byte until eight have arrived; data must hold at least eight
            // elements.
            while (u32_i < u8Bytes)
            {
                Byte[] str = new byte[1];

                UARTport.Read(str, 0, 1);
  
                // Only a zero first byte is treated as an error; zeros after it are stored like
                // any other byte.
                if (str[0] == 0x00)
                {
                    if (flag == true)
                    {
                        MessageBox.Show("Error in receiving data");
                        return false;
                    }
                }
                data[u32_i] = str[0];
                u32_i++;
                flag = false;
            }
            return true;
        }

        public void ClosePort()
        {
            UARTport.Close();
        }

        public bool IsOpen()
        {
            return UARTport.IsOpen;
        }

        public string[] GetAllPortsNames()
        {
            return SerialPort.GetPortNames();
        }
    }
}
