using System;

namespace TapasApp
{
    //-------------------Page element class-------------------------
    /// <summary>
    /// One flash page: the blocks (S-record lines of 16 bytes) that SREC_Parsing groups under the
    /// address of the page's first block.
    /// </summary>
    public class PageDataElement
    {
        private uint u32BlockSize;
        private uint u32StartAddress;
        private Arraydataelement[] Blocks;

        /// <summary>
        /// The array is copied, because the parser fills the same array for every page. The page
        /// size is the blocks' count times the block size.
        /// </summary>
        public PageDataElement(uint pageSize, uint blockSize, uint startAddress, Arraydataelement[] blocks)
        {
            u32BlockSize = blockSize;
            u32StartAddress = startAddress;
            Blocks = (Arraydataelement[])blocks.Clone();
        }

        //-------------------Get page starting address-------------------------
        public uint GetPageStartingAddress()
        {
            return u32StartAddress;
        }

        //-------------------All bytes of every block, in order; size = byte count-------------------------
        public byte[] GetBytesInPage(ref int size)
        {
            byte[] PageBytes = new byte[Blocks.Length * u32BlockSize];
            for (int i = 0; i < Blocks.Length; i++)
            {
                Array.Copy(Blocks[i].abyte, 0, PageBytes, i * u32BlockSize, u32BlockSize);
            }
            size = PageBytes.Length;
            return PageBytes;
        }

        //-------------------Number of blocks in the page-------------------------
        public uint GetPageLength()
        {
            return (uint)Blocks.Length;
        }

        public Arraydataelement GetBlockFromPage(uint n)
        {
            return Blocks[n];
        }
    }
}
