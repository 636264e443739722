// Compile skeleton of the PEAK PCAN-Basic driver stand-in; replaced by the CAN layer.
namespace Peak.Can.Basic
{
    public enum TPCANStatus : uint { PCAN_ERROR_OK = 0, PCAN_ERROR_QRCVEMPTY = 0x20 }
    public enum TPCANType : byte { PCAN_TYPE_ISA = 0x01 }
    public struct TPCANTimestamp { public uint millis; }
    public static class PCANBasic
    {
        public static TPCANStatus Initialize(ushort channel, TPCANBaudrate btr0btr1, TPCANType hwType, uint ioPort, ushort interrupt) { return TPCANStatus.PCAN_ERROR_OK; }
        public static TPCANStatus Write(ushort channel, ref TPCANMsg msg) { return TPCANStatus.PCAN_ERROR_OK; }
        public static TPCANStatus Read(ushort channel, out TPCANMsg msg, out TPCANTimestamp timestamp) { msg = new TPCANMsg(); timestamp = new TPCANTimestamp(); return TPCANStatus.PCAN_ERROR_QRCVEMPTY; }
        public static TPCANStatus Reset(ushort channel) { return TPCANStatus.PCAN_ERROR_OK; }
        public static TPCANStatus Uninitialize(ushort channel) { return TPCANStatus.PCAN_ERROR_OK; }
    }
}
