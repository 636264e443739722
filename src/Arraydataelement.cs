using System;
using System.Windows.Forms;
//-------------------HEX namespace-------------------------

namespace TapasApp
{
    //-------------------Array element class-------------------------
    public class Arraydataelement
    {
        //Public variables declaration
        public uint address;
        /// <summary>
        /// Fixed at 16 bytes; databytescount says how many of them hold data.
        /// </summary>
        public byte[] abyte = new byte[16];
        public byte checksum;
        public uint databytescount;
        public uint linenumber;

        //Initial constructor initializer
        public Arraydataelement()
        {
            address = 0;
            for (int i = 0; i < abyte.Length; i++)
            {
                abyte[i] = 0;
            }
            checksum = 0;
            databytescount = 0;
            linenumber = 0;
        }

        //Constructor instance with parameters
        public Arraydataelement(uint address_in, byte[] bytes_in, byte checksum_in, uint databytescount_in, uint linenumber_in)
        {
            address = address_in;
            for (int i = 0; i < abyte.Length; i++)
            {
                // bytes_in must have at least 16 elements, or this throws
                // IndexOutOfRangeException.
                abyte[i] = bytes_in[i];
            }
            checksum = checksum_in;
            databytescount = databytescount_in;
            linenumber = linenumber_in;
        }

        //-------------------Get address function-------------------------
        public uint GetAddress()
        {
            return address;
        }

        //-----------------Get the number of data bytes--------------------
        public uint GetDataBytesCount()
        {
            return databytescount;
        }

        //--------fill the data bytes of the hex array element in a given array--------
        public void FillDataBytesInGivenArray(byte[] DataByte)
        {
            // Copies only the first databytescount bytes; a count above 16 or a shorter target
            // array throws.
            Array.Copy(abyte, DataByte, databytescount);
        }

        //------------- Calculate the check sum byte of data bytes and address---------------
        public byte GetCheckSumOfBlock()
        {
            uint p;
            byte CalcChSum_U8_LOC = 0;

            //------------- Calculate the check sum byte---------------
            for (p = 0; p < abyte.Length; p++)
            { CalcChSum_U8_LOC = (byte)(abyte[p] + CalcChSum_U8_LOC); } // SUM block
            // All 16 bytes are summed even when databytescount is smaller, and only the low byte
            // of the address is added, wrapping modulo 256. Example: data bytes summing to 0x1F0
            // give 0xF0; with address 0x1234 the sum is 0xF0 + 0x34 = 0x124, which wraps to 0x24.
            CalcChSum_U8_LOC = (byte)(CalcChSum_U8_LOC + address);/*SUM address*/

            return CalcChSum_U8_LOC;
        }
    }


}
