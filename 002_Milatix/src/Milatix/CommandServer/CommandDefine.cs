/*
 * Fixed-layout message structures for a socket protocol and for ATA SMART tables, meant to be
 * marshaled to and from raw bytes. Each struct uses sequential layout with Pack = 1, so fields sit
 * back to back with no padding, and an explicit Size pins the total byte length. Two header
 * structs of 24 and 12 bytes sit beside payload structs for process progress and device status.
 * Three 12-byte SMART entry structs follow, along with a timeout delegate that carries
 * ClientEventArgs.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System;
using System.Management;

namespace Milatix.CommandServer
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 24)]
    internal struct TSOCKET_MESSAGE_HEARD_INF
    {
        internal uint ID;
        internal byte BeginLaunch;
        /// <summary>
        /// ByValArray inlines exactly three bytes after BeginLaunch, so with ID at 0 and
        /// BeginLaunch at 4, SerialIndex lands at offset 8.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] SenseCode;
        internal uint SerialIndex;
        internal uint Length;
        internal uint Type;
        internal uint CRC32;
    }

    /// <summary>
    /// Fields add up to 2 + 1 + 1 + 2 + 2 + 2 + 2 = 12 bytes, matching Size, so Length sits at
    /// offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    internal struct TSOCKET_MESSAGE_STRING_HEARD_INF
    {
        internal ushort Channel;
        internal byte Type;
        internal byte Icon;
        internal ushort Length;
        internal ushort TextLcdCmd;
        internal ushort TextLcdPos;
        internal ushort Reserve1;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 8)]
    public struct TSOCKET_MESSAGE_PROCESS_INF
    {
        public RemoteMetaCmd ProcessMode;
        public byte ProcessType;
        public byte Reserved1;
        /// <summary>
        /// The two inline ushorts take four of the eight bytes that Size reserves.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public ushort[] Reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 48)]
    public struct TSOCKET_MESSAGE_PROCESS_MODE_INF
    {
        public RemoteMetaCmd ProcessMode; // 跟随命令
        public ushort Reserved;
        /// <summary>
        /// This is the only 32-bit field; the five position and capacity counters after it are
        /// 64-bit.
        /// </summary>
        public uint nTarSectorSizeBytes;
        public ulong nTotalCapacity;
        public ulong nCapacityOffset;
        public ulong nCurLbaPos;
        public ulong nCurLba;
        public ulong nCurTotalRead;
    }

    /// <summary>
    /// After the mode and type fields come eight state ulongs, four reserved, eight process
    /// counters and four more reserved, filling 200 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 200)]
    public struct TSOCKET_MESSAGE_DEVICE_STATUS_INF
    {
        public RemoteMetaCmd ProcessMode; // 跟随命令
        public ushort ExtMode;
        public byte MasterType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved1;
        /// <summary>
        /// Each state or count is split across a Hi and a Lo ulong, so every pair spans 128 bits.
        /// </summary>
        public ulong PhyOffHi; // 物理盘状态
        public ulong PhyOffLo;
        public ulong PhyOnHi;
        public ulong PhyOnLo;
        public ulong ReadyCmdHi; //所有处理就绪
        public ulong ReadyCmdLo;
        public ulong ReadyUsbHi;
        public ulong ReadyUsbLo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ulong[] Reserved2;
        public ulong ProcessStartHi; // 处理计数
        public ulong ProcessStartLo;
        public ulong ProcessRetryHi;
        public ulong ProcessRetryLo;
        public ulong ProcessSuccessHi;
        public ulong ProcessSuccessLo;
        public ulong ProcessFailedHi;
        public ulong ProcessFailedLo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ulong[] Reserved3;
    }

    public delegate void TimeoutedEventHandler(object sender, ClientEventArgs e); 	//timeout delegate



    /// <summary>
    /// This matches the 12-byte ATA SMART attribute entry: 1 + 2 + 1 + 1 + 6 + 1 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct ata_smart_attribute
    {
        public byte id;
        public UInt16 flags;
        public byte current;
        public byte worst;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] raw;
        public byte reserv;
    }

    /// <summary>
    /// Health and threshold entries share one shape: an id, a one-byte value and ten reserved
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct ata_smart_health_entry
    {
        public byte id;
        public byte health;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct ata_smart_threshold_entry
    {
        public byte id;
        public byte threshold;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] reserved;
    }
}
