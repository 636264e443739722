// Compile skeleton; replaced by the flash job.
namespace TapasApp
{
    public class PageDataElement
    {
        public PageDataElement() { }
        public PageDataElement(uint pageSize, uint blockSize, uint startAddress, Arraydataelement[] blocks) { }
        public uint GetPageStartingAddress() { return 0; }
        public byte[] GetBytesInPage(ref int size) { return new byte[0]; }
        public uint GetPageLength() { return 0; }
        public Arraydataelement GetBlockFromPage(uint n) { return null; }
    }
}
