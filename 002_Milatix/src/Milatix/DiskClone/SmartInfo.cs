/*
 * Declares fixed 512-byte layouts for marshalling SMART sectors. Each layout has a two-byte
 * revision followed by 30 entries, and the entry types come from Milatix.CommandServer.
 */
using System.Runtime.InteropServices;
using Milatix.CommandServer;

namespace Milatix.DiskClone
{
    /// <summary>
    /// One 512-byte SMART data sector: revision, then 30 attributes of 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 512)]
    public struct ATA_SMART_VALUES
    {
        public ushort revnumber;
        /// <summary>
        /// The entries are stored inline after the revision, so with Pack = 1 the first entry
        /// starts at byte 2.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public ata_smart_attribute[] vendor_attributes;
    }

    /// <summary>
    /// Size = 512 pads the marshalled struct out to a full sector after its entries, whatever those
    /// entries add up to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 512)]
    public struct ATA_SMART_THRESHOLDS
    {
        public ushort revnumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public ata_smart_threshold_entry[] thres_entries;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 512)]
    public struct ATA_SMART_HEALTH
    {
        public ushort revnumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public ata_smart_health_entry[] health_entries;
    }
}
