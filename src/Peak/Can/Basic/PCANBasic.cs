using System;
using System.Runtime.InteropServices;

namespace Peak.Can.Basic
{
    #region Enumerations

    /// <summary>
    /// These flags may be combined, for example EXTENDED | FD gives 0x06. STANDARD is 0, so it can
    /// only be tested as the absence of EXTENDED.
    /// </summary>
    [Flags]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    public enum TPCANMessageType : byte
    {
        /// <summary>
        /// The PCAN message is a CAN Standard Frame (11-bit identifier)
        /// </summary>
        PCAN_MESSAGE_STANDARD = 0x00,
        /// <summary>
        /// The PCAN message is a CAN Remote-Transfer-Request Frame
        /// </summary>
        PCAN_MESSAGE_RTR = 0x01,
        /// <summary>
        /// The PCAN message is a CAN Extended Frame (29-bit identifier)
        /// </summary>
        PCAN_MESSAGE_EXTENDED = 0x02,
        /// <summary>
        /// The PCAN message represents a FD frame in terms of CiA Specs
        /// </summary>
        PCAN_MESSAGE_FD = 0x04,
        /// <summary>
        /// The PCAN message represents a FD bit rate switch (CAN data at a higher bit rate)
        /// </summary>
        PCAN_MESSAGE_BRS = 0x08,
        /// <summary>
        /// The PCAN message represents a FD error state indicator(CAN FD transmitter was error active)
        /// </summary>
        PCAN_MESSAGE_ESI = 0x10,
        /// <summary>
        /// The PCAN message represents a PCAN status message
        /// </summary>
        PCAN_MESSAGE_STATUS = 0x80
    }

    /// <summary>
    /// The values are register settings handed to the driver, not bit rates, so they cannot be
    /// computed from kBit/s. The 16-bit storage matches the native parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
    public enum TPCANBaudrate : ushort
    {
        /// <summary>
        /// 1 MBit/sec
        /// </summary>
        PCAN_BAUD_1M = 0x0014,
        /// <summary>
        /// 800 kBit/sec
        /// </summary>
        PCAN_BAUD_800K = 0x0016,
        /// <summary>
        /// 500 kBit/sec
        /// </summary>
        PCAN_BAUD_500K = 0x001C,
        /// <summary>
        /// 250 kBit/sec
        /// </summary>
        PCAN_BAUD_250K = 0x011C,
        /// <summary>
        /// 125 kBit/sec
        /// </summary>
        PCAN_BAUD_125K = 0x031C,
        /// <summary>
        /// 100 kBit/sec
        /// </summary>
        PCAN_BAUD_100K = 0x432F,
        /// <summary>
        /// 95,238 kBit/sec
        /// </summary>
        PCAN_BAUD_95K = 0xC34E,
        /// <summary>
        /// 83,333 kBit/sec
        /// </summary>
        PCAN_BAUD_83K = 0x852B,
        /// <summary>
        /// 50 kBit/sec
        /// </summary>
        PCAN_BAUD_50K = 0x472F,
        /// <summary>
        /// 47,619 kBit/sec
        /// </summary>
        PCAN_BAUD_47K = 0x1414,
        /// <summary>
        /// 33,333 kBit/sec
        /// </summary>
        PCAN_BAUD_33K = 0x8B2F,
        /// <summary>
        /// 20 kBit/sec
        /// </summary>
        PCAN_BAUD_20K = 0x532F,
        /// <summary>
        /// 10 kBit/sec
        /// </summary>
        PCAN_BAUD_10K = 0x672F,
        /// <summary>
        /// 5 kBit/sec
        /// </summary>
        PCAN_BAUD_5K = 0x7F7F
    }

    /// <summary>
    /// Byte-sized so the value matches the native parameter. The EXTENDED value equals the EXTENDED
    /// message flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
    public enum TPCANMode : byte
    {
        /// <summary>
        /// Mode is Standard(11-bit identifier)
        /// </summary>
        PCAN_MODE_STANDARD = 0x00,
        /// <summary>
        /// Mode is Extended(29-bit identifier)
        /// </summary>
        PCAN_MODE_EXTENDED = 0x02
    }

    /// <summary>
    /// Byte-sized device type that identifies the kind of interface a channel uses.
    /// </summary>
    public enum TPCANDevice : byte
    {
        /// <summary>
        /// Undefined, unknown or not selected PCAN device value
        /// </summary>
        PCAN_NONE = 0x00,
        /// <summary>
        /// The value 0x01 is a device type with no description here.
        /// </summary>
        PCAN_PEAKCAN = 0x01,
        /// <summary>
        /// PCAN-ISA interface, channel 1
        /// </summary>
        PCAN_ISA = 0x02,
        /// <summary>
        /// PCAN-Dongle/LPT interface, channel 1
        /// </summary>
        PCAN_DNG = 0x03,
        /// <summary>
        /// PCAN-PCI interface, channel 1
        /// </summary>
        PCAN_PCI = 0x04,
        /// <summary>
        /// PCAN-USB interface, channel 1
        /// </summary>
        PCAN_USB = 0x05,
        /// <summary>
        /// PCAN-PC Card interface, channel 1
        /// </summary>
        PCAN_PCC = 0x06,
        /// <summary>
        /// PCAN Virtual hardware interface
        /// </summary>
        PCAN_VIRTUAL = 0x07,
        /// <summary>
        /// PCAN-LAN interface, channel 1
        /// </summary>
        PCAN_LAN = 0x08
    }

    #endregion

    #region Structures

    /// <summary>
    /// Pack = 1 and the field order must match the native message struct byte for byte, or
    /// marshalled messages would be corrupted.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct TPCANMsg
    {
        /// <summary>
        /// 11/29-bit message identifier
        /// </summary>
        public UInt32 ID;
        /// <summary>
        /// Type of the message
        /// </summary>
        [MarshalAs(UnmanagedType.U1, SizeConst = 1, ArraySubType = UnmanagedType.U1)]
        public TPCANMessageType MSGTYPE;
        /// <summary>
        /// Data Length Code of the message (0..8)
        /// </summary>
        public byte LEN;
        /// <summary>
        /// Data of the message (DATA[0]..DATA[7])
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U1)]
        public byte[] DATA;
    };
    #endregion
}
