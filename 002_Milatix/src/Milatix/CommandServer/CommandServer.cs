/*
 * Message structures for a socket protocol, each starting with a 16-byte Descriptor, a Response
 * byte and a 32-bit length field. Pack = 1 keeps fields unpadded, and an explicit Size pins the
 * byte count. The payload after this 24-byte prefix is embedded in place: either one
 * TPARA_UHA_INFO, or SMART values, thresholds and health data for one device.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Management;
using Milatix.DiskClone;

namespace Milatix.CommandServer
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1120)]
    public struct TSOCKET_MESSAGE_UHAAPP_PARA_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Descriptor;
        public byte Response;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserve1;
        public uint ParaDataLength;  //参数数据长度
        /// <summary>
        /// A one-element ByValArray embeds a single TPARA_UHA_INFO directly after ParaDataLength,
        /// at offset 24.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public TPARA_UHA_INFO[] ParaUhaInfo;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1560)]
    public struct TSOCKET_MESSAGE_UHA_SMART_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Descriptor;

        public byte Response;
        public byte DeviceId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserve1;

        public uint DataLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.LPStruct)]
        public ATA_SMART_VALUES[] smart_values;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.LPStruct)]
        public ATA_SMART_THRESHOLDS[] thresholds_pvt;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.LPStruct)]
        public ATA_SMART_HEALTH[] smart_healths;
    };
}
