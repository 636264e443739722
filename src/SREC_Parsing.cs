/*
 * Parses the text lines of an S-record file into 16-byte blocks and 256-byte pages, then turns
 * them into CAN frame byte arrays for flashing. A parse method must run first: it splits each data
 * record into blocks in BlocksArray, pads short blocks with 0xFF, groups each run of 16
 * consecutive blocks into a page in PagesArray, and records the start, end and termination
 * addresses. The getters and frame builders then read these shared collections by block or page
 * index. Two frame layouts are built: an ISO-TP style segmented message per page, carrying 0x36
 * and a block counter, and a per-block set of 8-byte frames that each open with 0x01 0x36 and
 * carry 6 data bytes. Parse_EEPROM_SREC reads the same lines on its own into 16-byte arrays.
 */
using System.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TapasApp
{
    class SREC_Parsing
    {
        #region variables
        /// <summary>
        /// Raw record lines, one S-record per element. Both block parsers and Parse_EEPROM_SREC
        /// read from here, and each line must end with its two checksum characters.
        /// </summary>
        public string[] sreclines;

        /// <summary>
        /// Most recent block built by AddRecordBlocks. After parsing it holds the last block of the
        /// last data record.
        /// </summary>
        public Arraydataelement SREC_Lines;
        /// <summary>
        /// Set twice during a parse. ParseStarting_SREC first stores the termination record's
        /// address here, then the end of each block parser overwrites it with the first block's
        /// address in file order, or 0 when there are no blocks.
        /// </summary>
        public uint u32StartAddress;
        /// <summary>
        /// Largest start address of any data record seen, not the address of its last byte: a
        /// 32-byte record at 0x2000 leaves 0x2000 here.
        /// </summary>
        public uint u32EndAddress;
        /// <summary>
        /// Sum of data bytes over all data records, with address and checksum bytes left out.
        /// </summary>
        public uint u32TotalBytesCount;
        /// <summary>
        /// Arraydataelement blocks of at most 16 data bytes, in file order. A block's position here
        /// is the index used by the Get_SREC_* methods.
        /// </summary>
        public ArrayList BlocksArray = new ArrayList();
        /// <summary>
        /// Pages of up to 16 consecutive blocks each. The page numbers passed to the page methods
        /// index this list.
        /// </summary>
        public List<PageDataElement> PagesArray = new List<PageDataElement>();
        /// <summary>
        /// Header data from the S0 record. When there are several S0 lines, only the last one is
        /// kept.
        /// </summary>
        public Arraydataelement Block_S0 = new Arraydataelement();
        /// <summary>
        /// Termination record (type 7, 8 or 9). Its address is what ISO_SREC_StartingAddress
        /// returns and what SREC_StartAddressConstructCANFrame sends.
        /// </summary>
        public Arraydataelement Block_Starting_Address = new Arraydataelement();

        /// <summary>
        /// 256 bytes per page divided by 16 bytes per block gives the 16 block slots per page used
        /// by the paging loops.
        /// </summary>
        private uint u32PageSize = 256;
        private uint u32BlockSize = 16;

        /// <summary>
        /// Set by the block parsers to the number of blocks created, which bounds the paging loop.
        /// </summary>
        private uint u32BlocksNumber;
        private uint u32PagesNumber;
        private uint u32CANFramesPerBlock;
        private uint u32BlockArrayDataSize;
        private uint u32CANFramesPerPage;
        /// <summary>
        /// Length of the array last built by ISO_Page_ConstructCANFrame.
        /// </summary>
        int iBytesPerPage;

        /// <summary>
        /// Sixteen 0xFF bytes once the lines constructor has run; these become the data of
        /// EmptyBlock.
        /// </summary>
        private byte[] EmptyArray = new byte[16] ;
        private bool bFileSelected;
        /// <summary>
        /// A zero-address block of 0xFF bytes that fills the page slots past the last real block.
        /// It exists only after the lines constructor, so the parse methods need that constructor.
        /// </summary>
        private Arraydataelement EmptyBlock;
        #endregion

        #region SREC_Parsing_Constructor
        /// <summary>
        /// Leaves the parser without lines, EmptyBlock or frame sizes; only FileIsSelected is
        /// meaningful, and it returns false.
        /// </summary>
        public SREC_Parsing()
        {
            bFileSelected = false;
        }

        /// <summary>
        /// Stores the lines and precomputes frame sizes. No parsing happens until a parse method is
        /// called.
        /// </summary>
        public SREC_Parsing(string[] lines)
        {
            bFileSelected = true;
            for (ushort u16count = 0; u16count < EmptyArray.Length; u16count++)
            {
                EmptyArray[u16count] = 0xFF;
            }
            // Has block index 0 and count 0, with all bytes 0xFF, so padding slots in a page read
            // as 0xFF.
            EmptyBlock = new Arraydataelement(0, EmptyArray, 0x00, 0, 0);

            sreclines = lines;
            
            // Each per-block frame carries 6 data bytes after its two header bytes. So 16 bytes
            // need ceil(16 / 6.0) = 3 frames, which gives 24 bytes per block array and 3 * (256 /
            // 16) = 48 frames per page.
            u32CANFramesPerBlock = (uint)Math.Ceiling(u32BlockSize/6.0);
            u32BlockArrayDataSize = u32CANFramesPerBlock * 8;
            u32CANFramesPerPage = u32CANFramesPerBlock*(u32PageSize/u32BlockSize);
            
            u32TotalBytesCount = 0;
            u32StartAddress = 0;
            u32EndAddress = 0;

        }
        #endregion

        #region SREC_Parsing_Functions
        //*******************************************SREC_Parsing_Functions**********

        public bool FileIsSelected() {return bFileSelected;}

        /// <summary>
        /// The argument is a block index into BlocksArray, not a file line: a 40-byte record
        /// becomes three entries. Out-of-range indices throw from ArrayList.
        /// </summary>
        public UInt32 Get_SREC_LineAddress(uint u32LineNumber)
        {
            return ((Arraydataelement)BlocksArray[(int)(u32LineNumber)]).address;

        }
        public UInt32 Get_SREC_DataBytesCount(uint u32LineNumber)
        {
            return ((Arraydataelement)BlocksArray[(int)(u32LineNumber)]).databytescount;
        }
        /// <summary>
        /// Copies the first DataBytesCount bytes of the block's data into the caller's array, which
        /// must be at least that long.
        /// </summary>
        public void Get_SREC_DataBytes(uint u32LineNumber, byte[] DataBytes, uint DataBytesCount)
        {
            Array.Copy(((Arraydataelement)BlocksArray[(int)(u32LineNumber)]).abyte, DataBytes, DataBytesCount);
        }

        /// <summary>
        /// Needs a prior parse. The value comes from the page, which was built with its first
        /// block's address.
        /// </summary>
        public uint GetStartingAddress(uint u32PageNumber) { return PagesArray[(int)(u32PageNumber)].GetPageStartingAddress(); }
        public uint GetEndAddress() { return u32EndAddress; }
        public uint GetNumberOfPages() { return u32PagesNumber; }
        public uint GetPageSize() { return u32PageSize; }
        public uint GetBlockSize() { return u32BlockSize; }
        public uint GetBlockArrayDataSize() { return u32BlockArrayDataSize; }
        #endregion

        #region SREC_Construct_CAN_Frame_For_Catel
        //*******************************************SREC_Construct_CAN_Frame_For_Catel********************* 
    
        public uint ISO_SREC_StartingAddress()
        {
            // Address from the last S7, S8 or S9 record parsed. By contrast, u32StartAddress ends
            // a parse holding the first block's address.
            return Block_Starting_Address.address;
        }
        public byte[] SREC_StartAddressConstructCANFrame()
        {
            byte[] TxCANFrames = new byte[8];

            // BitConverter gives the bytes in machine order, which is little-endian on the usual
            // platforms. Reading index 3 down to 0 places the address most significant byte first,
            // so 0x08001000 becomes 08 00 10 00 in bytes 2 to 5. Bytes 6 and 7 stay 0.
            byte[] StartAddrArray = BitConverter.GetBytes(Block_Starting_Address.address);

            TxCANFrames[0] = 0x01;
            TxCANFrames[1] = 0x36;
            TxCANFrames[2] = StartAddrArray[3];
            TxCANFrames[3] = StartAddrArray[2];
            TxCANFrames[4] = StartAddrArray[1];
            TxCANFrames[5] = StartAddrArray[0];
           
            return TxCANFrames;
        }
        //*******************************************SREC_Construct_CAN_Frame_For_Catel*********
        public byte[] ISO_Page_ConstructCANFrame(uint u32PageNumber, ref int TotalNumberOfFrames, int BlockSequenceCounter, ref int CurrentPageSizeInBytes)
        {
            // Builds one page as a single ISO-TP style segmented message: a first frame with a
            // 12-bit length, 0x36, the block counter and the first 4 page bytes. Consecutive
            // frames follow, each with one counter byte and 7 data bytes, and the last frame is
            // padded with 0x55. The result is one flat array of 8 bytes per frame.
            int byteCount = 0; 
            int iCurrPageSize = 0; 
            int i2Bsc = 0x21;
            uint u32Address;

            byte[] PageBytes = PagesArray[(int)u32PageNumber].GetBytesInPage(ref iCurrPageSize);
            CurrentPageSizeInBytes = iCurrPageSize;
            // Up to 4 page bytes fit in the first frame, so the array is just the 4 header bytes
            // plus the data, shorter than 8 bytes. In this branch TotalNumberOfFrames keeps the
            // caller's value.
            if (iCurrPageSize < 5)
            {
                iBytesPerPage = iCurrPageSize + 4;
            }
            else
            {
                // A full 256-byte page leaves 252 bytes after the first frame: ceil(252 / 7) = 36
                // consecutive frames, 37 frames in all and 36 * 8 + 8 = 296 bytes. A 100-byte page
                // gives 14 consecutive frames and 120 bytes, with 2 padding bytes.
                TotalNumberOfFrames = (int)Math.Ceiling((iCurrPageSize - 4) / 7.0) + 1;
                iBytesPerPage = ((int)Math.Ceiling((iCurrPageSize - 4) / 7.0) * 8) + 8;
            };
            // The length field counts the payload: 0x36, the block counter and the page bytes (258
            // for a full page), and the mask keeps it within the 12 bits the first frame allows.
            byte[] PCILenghtBytes = BitConverter.GetBytes(((uint)iCurrPageSize + 2) & 0xFFF); 
            byte[] ConsecutiveFrameCANArray = new byte[iBytesPerPage];
            // For a full page the length 258 is 0x102, so the array opens with 0x11 0x02.
            ConsecutiveFrameCANArray[0] = (byte)(PCILenghtBytes[1] | 0x10);                   //Page PCI code that states the starting of the page(first 4 bits) and the lenght of the page
            ConsecutiveFrameCANArray[1] = PCILenghtBytes[0];                                   //the rest of the page lenghth
            ConsecutiveFrameCANArray[2] = 0x36;
            // The counter goes out as BlockSequenceCounter + 1 cut to a byte, so 255 is sent as
            // 0x00.
            ConsecutiveFrameCANArray[3] = (byte)(BlockSequenceCounter+1);
            
            for (u32Address = 0x04; u32Address < ConsecutiveFrameCANArray.Length; u32Address++)
            {
                // Every 8th byte opens a continuation frame. Its counter runs 0x21 to 0x2F and
                // then wraps to 0x20.
                if ((u32Address % 8) == 0)                            //Setting all the Block PCI bytes
                {
                    ConsecutiveFrameCANArray[u32Address] = (byte)(i2Bsc);
                    i2Bsc++;
                    if (i2Bsc == 0x30) i2Bsc = 0x20;
                }
                else
                {
                    ConsecutiveFrameCANArray[u32Address] = 0x00;
                }
            }

            // Counter bytes are 0x20 to 0x2F and never zero, so a zero byte marks a data slot.
            // Page bytes are laid into those slots in order until they run out, and every byte
            // after that becomes 0x55. The frame count leaves no counter byte after the data ends.
            for (u32Address = 0x04; u32Address < iBytesPerPage; u32Address++)
            {
                if (byteCount == iCurrPageSize)                       //Fill rest of Page Canframe with padding bytes aka 0x55
                {
                    ConsecutiveFrameCANArray[u32Address] = 0x55;
                }
                else if (ConsecutiveFrameCANArray[u32Address] == 0)   //Filling the rest of the Consecutive frames with data bytes
                {
                    ConsecutiveFrameCANArray[u32Address] = PageBytes[byteCount];
                    byteCount++;
                }
                
            }
            return ConsecutiveFrameCANArray;
        }

        /// <summary>
        /// Returns the 8 bytes starting at EightByteArrayIndex * 8, so index 2 gives bytes 16 to
        /// 23. PageBytes must hold at least index * 8 + 8 bytes or the copy throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte[] ISO_Block_ConstructCANFrame(ref byte[] PageBytes, int EightByteArrayIndex)
        {
            byte[] EightBytes = new byte[8];
            int byteCounter = 0;
            for(int i = EightByteArrayIndex*8; i < ((EightByteArrayIndex*8)+8); i++)
            {
                EightBytes[byteCounter] = PageBytes[i];
                byteCounter++;
            }
            return EightBytes;
        }

        //*******************************************SREC_Construct_CAN_Frame_For_Bootloader*********
        public List<byte[]> Page_ConstructCANFrame(uint u32PageNumber)
        {
            // Each entry is one block's three frames from Block_ConstructCANFrame, in block order.
            // The page's GetPageLength decides how many entries there are.
            List<byte[]> CanFramelist = new List<byte[]>((Int32)u32CANFramesPerPage);
            uint u32Count;
            PageDataElement Page = PagesArray[(int)(u32PageNumber)];
            for (u32Count = 0; u32Count < Page.GetPageLength(); u32Count++)
            {
                CanFramelist.Add(Block_ConstructCANFrame(Page.GetBlockFromPage(u32Count)));
            }
            return CanFramelist;
        }

        /// <summary>
        /// Lays a 16-byte block into three 8-byte frames, each opening with 0x01 0x36 followed by 6
        /// data bytes. Block bytes 0-5, 6-11 and 12-15 go to positions 2-7, 10-15 and 18-21, and
        /// positions 22 and 23 stay 0x00. All 16 bytes of abyte are copied whatever the block's
        /// count, which is why short blocks are padded with 0xFF during parsing.
        /// </summary>
        public byte[] Block_ConstructCANFrame(Arraydataelement Block)
        {
            byte[] TxCANFrames = new byte[u32BlockArrayDataSize];

            uint u32Address;
            uint u32Count = 0;
            for (u32Address = 0; u32Address < u32BlockArrayDataSize; u32Address++)
            {
                if ((u32Address % 8) == 0)
                {
                    TxCANFrames[u32Address] = 0x01;
                }
                else if ((u32Address % 8) == 1)
                {
                    TxCANFrames[u32Address] = 0x36;
                }
                else TxCANFrames[u32Address] = 0x00;
            }

            for (u32Address = 0; u32Address < u32BlockArrayDataSize; u32Address++)
            {
                // Stops once all 16 data bytes are placed.
                if (u32Count >= u32BlockSize)
                    break;

                // Positions 0, 8 and 16 (with 1, 9 and 17 below) are the frame headers of the
                // 24-byte array that a 16-byte block gives.
                if (u32Address == 0 || u32Address == 8 || u32Address == 16)
                {
                    TxCANFrames[u32Address] = 0x01;
                    continue;
                }
                if (u32Address == 1 || u32Address == 9 || u32Address == 17)
                {
                    TxCANFrames[u32Address] = 0x36;
                    continue;
                }

                TxCANFrames[u32Address] = Block.abyte[u32Count];
                u32Count++;
            }

            return TxCANFrames;
        }
        #endregion

        #region SREC_ParseSREC_Functions
        //*******************************************SREC_ParseSREC_Functions*********

        public Arraydataelement ParseS0_SREC(string line, uint u32addresscount)
        {
            // Reads an S0 header: the count from characters 2-3, a 16-bit address from 4-7, the
            // checksum from the last two, and the data from the characters in between. A
            // 30-character line has 30 - 6 - 4 = 20 data characters, so 10 bytes.
            Arraydataelement RetArray = new Arraydataelement();
            string dataBytesCount = line.Substring(2, 2);
            string checksum = line.Substring(line.Length - 2, 2);

            RetArray.databytescount = UInt32.Parse(dataBytesCount, System.Globalization.NumberStyles.HexNumber);
            RetArray.address = UInt32.Parse(line.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
            RetArray.checksum = byte.Parse(checksum, System.Globalization.NumberStyles.HexNumber);

            int counter = 0;

            int datasize = (int)(line.Length - 6 - u32addresscount);
            string data = line.Substring((int)u32addresscount + 4, datasize);
            int datacount = datasize / 2;
            // Keeps at most as many bytes as RetArray.abyte holds, dropping the rest of a longer
            // header.
            if (datacount > RetArray.abyte.Length) datacount = RetArray.abyte.Length;
            for (int i = 0; i < datacount; i++)
            {
                RetArray.abyte[i] = byte.Parse(data.Substring(counter, 2), System.Globalization.NumberStyles.HexNumber);
                counter += 2;
            }

            return RetArray;
        }
        /// <summary>
        /// Reads a termination record and stores its address as the program start address.
        /// </summary>
        public Arraydataelement ParseStarting_SREC(string line, uint u32AddressCount)
        {
            // Only the address, count and checksum are read. The caller supplies the address width
            // in characters: 8 for S7, 6 for S8 and 4 for S9.
            Arraydataelement RetArray = new Arraydataelement();

            string dataBytesCount = line.Substring(2, 2);
            string checksum = line.Substring(line.Length - 2, 2);
            string temp = line.Substring(4, (int)u32AddressCount);

            // As a side effect this sets u32StartAddress, which the block parsers later overwrite
            // with the first block's address.
            u32StartAddress = UInt32.Parse(temp, System.Globalization.NumberStyles.HexNumber);
            RetArray.checksum = byte.Parse(checksum, System.Globalization.NumberStyles.HexNumber);
            RetArray.address = u32StartAddress;
            RetArray.databytescount = UInt32.Parse(dataBytesCount, System.Globalization.NumberStyles.HexNumber);

            return RetArray;
        }

        /// <summary>
        /// Reads every line, whatever its type, as an S3 record with a 32-bit address. The first 12
        /// characters (type, count and 8 address characters) are skipped and the next 32 characters
        /// become 16 bytes. Each line must therefore have at least 44 characters, and any data past
        /// 16 bytes is ignored.
        /// </summary>
        public List<byte[]> Parse_EEPROM_SREC()
        {
            List<byte[]> temp = new List<byte[]>();
            foreach(var line in sreclines)
            {
                byte[] tempbytes = new byte[16];
                string templine = line.Substring(12);
                templine = templine.Remove(32);
                for (var i = 0; i < 32; i+=2){
                    tempbytes[i / 2] = byte.Parse(templine.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                }
                temp.Add(tempbytes);    
            }
            return temp;
        }
        #endregion

        #region methods
        
        // A record of more than 16 data bytes gives a block for each 16 of them, at the address of
        // the block's first byte; Count numbers the blocks.
        private void AddRecordBlocks(uint addressu32, byte[] abyte, byte abytechecksum, uint u32DataBytesCount, ref uint Count)
        {
            // A 40-byte record at 0x1000 gives blocks at 0x1000 (16 bytes), 0x1010 (16) and 0x1020
            // (8). The do-while still adds one block with count 0 for a record without data bytes.
            uint u32Offset = 0;
            do
            {
                // Skip(...).ToArray() gives each block its own copy of the remaining bytes. This
                // matters because the caller clears and reuses abyte for the next record. The copy
                // is 256 - offset long, so it always has room for 16 bytes.
                SREC_Lines = new Arraydataelement(addressu32 + u32Offset, abyte.Skip((int)u32Offset).ToArray(), abytechecksum, Math.Min(u32BlockSize, u32DataBytesCount - u32Offset), Count);
                BlocksArray.Add(SREC_Lines);
                u32Offset += u32BlockSize;
                Count++;
            } while (u32Offset < u32DataBytesCount);
        }

        //*******************************************values sent to catel flash method*********************
        public void ISO_ParseSREC_AddToArrayList_FillZeroDataBytes(ref int TotalDataBytesCounter)
        {
            string[] lines = sreclines;

            int i = 0;
            uint Count = 0;
            string datacount;
            string temp;
            string address;
            string data;
            string checksumtemp;
            uint addressu32;
            uint u32AddressCount;
            bool S0SREC = false;
            uint databytescountu32;
            byte[] abyte = new byte[256];   // a record's data bytes (at most 252)
            byte abytechecksum;

            foreach (var line in lines)
            {
                
                int counter = 0;
                S0SREC = false;
                datacount = line.Substring(2, 2);
                checksumtemp = line.Substring(line.Length - 2, 2);
                databytescountu32 = UInt32.Parse(datacount, System.Globalization.NumberStyles.HexNumber);
                // Compares text, not position: the first line, and any later line identical to it,
                // adds nothing to i. Every other line, termination records included, adds its raw
                // count field (address, data and checksum bytes).
                if (lines.ElementAt(0) != line)
                {
                    i = i + (int)databytescountu32;
                }

                // The record type is the digit after 'S'. Types 0, 7, 8 and 9 are stored and skip
                // the data path with continue. Types 1, 2, 3, 5, 6 and any other type go on as
                // data, with an address of 4, 6 or 8 characters.
                switch (Int16.Parse(line.Substring(1, 1), System.Globalization.NumberStyles.HexNumber))
                {
                    case 0:
                        u32AddressCount = 4;
                        S0SREC = true;
                        Block_S0 = ParseS0_SREC(line, u32AddressCount);
                        continue; //structure s0 SREC[i] (s0)
                    case 1:
                        u32AddressCount = 4;
                        S0SREC = false;  //structure s1 SREC[i] (s1)  
                        break;
                    case 2:
                        u32AddressCount = 6;
                        S0SREC = false;//structure s1 SREC[i] (s2)      
                        break;
                    case 3:
                        u32AddressCount = 8;
                        S0SREC = false;  //structure s1 SREC[i] (s3)  
                        break;
                    case 5:
                        u32AddressCount = 4;
                        S0SREC = false; //structure s1 SREC[i] (s5)      
                        break;
                    case 6:
                        u32AddressCount = 6;
                        S0SREC = false;  //structure s1 SREC[i] (s6)  
                        break;
                    case 7:
                        u32AddressCount = 8;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true;  //structure s1 SREC[i] (s7)   
                        continue;
                    case 8:
                        u32AddressCount = 6;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true; //structure s1 SREC[i] (s8)    
                        continue;
                    case 9:
                        u32AddressCount = 4;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true; //structure s1 SREC[i] (s9)    
                        continue;
                    default:
                        u32AddressCount = 4;
                        S0SREC = false;
                        break;
                }


                if (S0SREC == false)
                {

                    address = line.Substring(4, (int)u32AddressCount);
                    // The length removes the address bytes and the checksum from the count, so
                    // temp holds only the data chars of S1, S2 and S3 lines alike.
                    temp = line.Substring((int)u32AddressCount + 4, (int)((databytescountu32 - u32AddressCount / 2 - 1) * 2));//- address size and checksum

                    // Cleared for each record so that bytes past this record's data are 0 before
                    // the blocks copy them.
                    for (int j = 0; j < abyte.Length; j++)
                    {
                        abyte[j] = 0;
                    }

                    // Data bytes are the count minus the address bytes and the checksum: an S1
                    // line with count 0x13 has 19 - 2 - 1 = 16, and an S3 line with count 0x15 has
                    // 21 - 4 - 1 = 16.
                    for (int j = 0; j < (databytescountu32 - u32AddressCount / 2 - 1); j++)
                    {
                        data = temp.Substring(counter, 2);
                        abyte[j] = byte.Parse(data, System.Globalization.NumberStyles.HexNumber);
                        counter += 2;
                    }

                    addressu32 = UInt32.Parse(address, System.Globalization.NumberStyles.HexNumber);
                    abytechecksum = byte.Parse(checksumtemp, System.Globalization.NumberStyles.HexNumber);
                    u32TotalBytesCount += databytescountu32 - u32AddressCount / 2 - 1;
                    AddRecordBlocks(addressu32, abyte, abytechecksum, databytescountu32 - u32AddressCount / 2 - 1, ref Count);

                    if (addressu32 >= u32EndAddress)
                    {
                        u32EndAddress = addressu32; // Detect & save the EndAddress for the program
                    }

                }

            }

            // Bytes past a short block's count become 0xFF, so every block carries 16 bytes: an
            // 8-byte block gets 0xFF in positions 8 to 15.
            foreach (Arraydataelement a in BlocksArray)
            {
                if (a.databytescount != u32BlockSize)
                {
                    for (uint u32Count = a.databytescount; u32Count < u32BlockSize; u32Count++)
                    {
                        a.abyte[u32Count] = 0xFF;
                    }
                }
            }

            u32BlocksNumber = Count;
            uint StartingAddresspage = 0;
            uint numberofpagecount = 0;
            PageDataElement SinglePage;
            uint TotalBlocksInPage;
            uint position = 0;
            Arraydataelement[] blocksInPage = new Arraydataelement[u32PageSize / u32BlockSize];
            uint BlockCounter;

            // Groups blocks 16 at a time in file order, whatever their addresses, so a page's
            // blocks need not be contiguous in memory. Each page takes its first block's address.
            while (position < u32BlocksNumber)         
            {
                // Resetting every slot to EmptyBlock keeps blocks from the previous page out of a
                // shorter last page.
                for (BlockCounter = 0; BlockCounter < (u32PageSize / u32BlockSize); BlockCounter++)
                {
                    blocksInPage[BlockCounter] = EmptyBlock;
                }

                Arraydataelement block = (Arraydataelement)BlocksArray[(int)position];
                if (position == 0) StartingAddresspage = block.address;

                // With 40 blocks, pages start at positions 0, 16 and 32. At 32, 32 + 16 >= 40
                // gives 8 real blocks and 8 EmptyBlock slots.
                if ((position + (u32PageSize / u32BlockSize)) >= u32BlocksNumber)
                {
                    TotalBlocksInPage = u32BlocksNumber - position;
                }
                else
                {
                    TotalBlocksInPage = u32PageSize / u32BlockSize;
                }

                for (BlockCounter = position; BlockCounter < position + TotalBlocksInPage; BlockCounter++)
                {
                    blocksInPage[BlockCounter - position] = (Arraydataelement)BlocksArray[(int)BlockCounter];
                }

                //Page addresses might not be an exact multiple of u32PageSize, so the block address is taken
                SinglePage = new PageDataElement(u32PageSize, u32BlockSize, block.address, blocksInPage);

                PagesArray.Add(SinglePage);
                numberofpagecount++;
                position += (u32PageSize / u32BlockSize);
            }

            u32PagesNumber = numberofpagecount;
            // Overwrites the termination address stored by ParseStarting_SREC with the first
            // block's address; with no data records it becomes 0.
            u32StartAddress = StartingAddresspage;
            // This is the raw count total from the loop above, not u32TotalBytesCount.
            TotalDataBytesCounter = i;

        }


        /// <summary>
        /// Parses the lines into BlocksArray and PagesArray as
        /// ISO_ParseSREC_AddToArrayList_FillZeroDataBytes does, but without the running count
        /// total. Results are appended to the collections, which start empty with each instance.
        /// </summary>
        public void ParseSREC_AddToArrayList_FillZeroDataBytes()
        {
            string[] lines = sreclines;

            uint Count = 0;
            string datacount;
            string temp;
            string address;
            string data;
            string checksumtemp;
            uint addressu32;
            uint u32AddressCount;
            bool S0SREC = false;
            uint databytescountu32;
            byte[] abyte = new byte[256];   // a record's data bytes (at most 252)
            byte abytechecksum;

            foreach (var line in lines)
            {
                int counter = 0;
                S0SREC = false;
                datacount = line.Substring(2, 2);
                checksumtemp = line.Substring(line.Length - 2, 2);
                databytescountu32 = UInt32.Parse(datacount, System.Globalization.NumberStyles.HexNumber);

                switch (Int16.Parse(line.Substring(1, 1), System.Globalization.NumberStyles.HexNumber))
                {
                    case 0:
                        u32AddressCount = 4;
                        S0SREC = true;
                        Block_S0 = ParseS0_SREC(line, u32AddressCount);
                        continue; //structure s0 SREC[i] (s0)
                    case 1:
                        u32AddressCount = 4;
                        S0SREC = false;  //structure s1 SREC[i] (s1)  
                        break;
                    case 2:
                        u32AddressCount = 6;
                        S0SREC = false;//structure s1 SREC[i] (s2)      
                        break;
                    case 3:
                        u32AddressCount = 8;
                        S0SREC = false;  //structure s1 SREC[i] (s3)  
                        break;
                    case 5:
                        u32AddressCount = 4;
                        S0SREC = false; //structure s1 SREC[i] (s5)      
                        break;
                    case 6:
                        u32AddressCount = 6;
                        S0SREC = false;  //structure s1 SREC[i] (s6)  
                        break;
                    case 7:
                        u32AddressCount = 8;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true;  //structure s1 SREC[i] (s7)   
                        continue;
                    case 8:
                        u32AddressCount = 6;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true; //structure s1 SREC[i] (s8)    
                        continue;
                    case 9:
                        u32AddressCount = 4;
                        Block_Starting_Address = ParseStarting_SREC(line, u32AddressCount);
                        S0SREC = true; //structure s1 SREC[i] (s9)    
                        continue;
                    default:
                        u32AddressCount = 4;
                        S0SREC = false;
                        break;
                }


                if (S0SREC == false)
                {

                    address = line.Substring(4, (int)u32AddressCount);
                    // Uses the same data-length rule as the ISO parse: count minus address bytes
                    // and checksum, doubled for hex characters.
                    temp = line.Substring((int)u32AddressCount + 4, (int)((databytescountu32 - u32AddressCount / 2 - 1) * 2));//- address size and checksum

                    for (int i = 0; i < abyte.Length; i++)
                    {
                        abyte[i] = 0;
                    }

                    for (int i = 0; i < (databytescountu32 - u32AddressCount / 2 - 1); i++)
                    {
                        data = temp.Substring(counter, 2);
                        abyte[i] = byte.Parse(data, System.Globalization.NumberStyles.HexNumber);
                        counter += 2;
                    }

                    addressu32 = UInt32.Parse(address, System.Globalization.NumberStyles.HexNumber);
                    abytechecksum = byte.Parse(checksumtemp, System.Globalization.NumberStyles.HexNumber);

                    u32TotalBytesCount += databytescountu32 - u32AddressCount / 2 - 1;

                    AddRecordBlocks(addressu32, abyte, abytechecksum, databytescountu32 - u32AddressCount / 2 - 1, ref Count);

                    if (addressu32 >= u32EndAddress)
                    {
                        u32EndAddress = addressu32; // Detect & save the EndAddress for the program
                    }

                }


            }

            // Pads short blocks with 0xFF up to 16 bytes, as in the ISO parse.
            foreach (Arraydataelement a in BlocksArray)
            {
                if (a.databytescount != u32BlockSize)
                {
                    for (uint i = a.databytescount; i < u32BlockSize; i++)
                    {
                        a.abyte[i] = 0xFF;
                    }
                }
            }

            u32BlocksNumber = Count;
            uint StartingAddresspage = 0;
            uint numberofpagecount = 0;
            PageDataElement SinglePage;
            uint TotalBlocksInPage;
            uint position = 0;
            Arraydataelement[] blocksInPage = new Arraydataelement[u32PageSize / u32BlockSize];
            uint BlockCounter;


            // Builds pages of 16 blocks in file order, each taking its first block's address.
            while (position < u32BlocksNumber)         
            {
                //Fill blocksInPage array with EmptyBlocks before assigning: fixes page addresses if they are not multiples of page size.
                for (BlockCounter = 0; BlockCounter < (u32PageSize / u32BlockSize); BlockCounter++)
                {
                    blocksInPage[BlockCounter] = EmptyBlock;
                }

                Arraydataelement block = (Arraydataelement)BlocksArray[(int)position];
                if (position == 0) StartingAddresspage = block.address;

                if ((position + (u32PageSize / u32BlockSize)) >= u32BlocksNumber)
                {
                    TotalBlocksInPage = u32BlocksNumber - position;
                }
                else
                {
                    TotalBlocksInPage = u32PageSize / u32BlockSize;
                }

                for (BlockCounter = position; BlockCounter < position + TotalBlocksInPage; BlockCounter++)
                {
                    blocksInPage[BlockCounter - position] = (Arraydataelement)BlocksArray[(int)BlockCounter];
                }

                //Page addresses might not be an exact multiple of u32PageSize, so the block address is taken
                SinglePage = new PageDataElement(u32PageSize, u32BlockSize, block.address, blocksInPage);

                PagesArray.Add(SinglePage);
                numberofpagecount++;
                position += (u32PageSize / u32BlockSize);
            }

            u32PagesNumber = numberofpagecount;
            // Replaces any termination address with the first block's address.
            u32StartAddress = StartingAddresspage;

        }

        #endregion
    }
}
