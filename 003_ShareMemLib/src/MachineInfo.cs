/*
 * Describes one machine's record as it is marshalled into and out of shared memory. The record
 * holds flags, identity strings, board and version data, the current job's progress, function and
 * result, and then 128 per-slot media entries. The layout is Sequential with no Pack value, so the
 * marshaller adds natural alignment padding. That means field order and field types together fix
 * every byte offset. Changing, adding or reordering a field moves everything after it for any code
 * that reads the same block.
 */
using System.Runtime.InteropServices;
using Milatix.CommandServer;

namespace ShareMemLib
{
    /// <summary>
    /// 一台機器在共享記憶體中的紀錄 (ShareMemTool.MachineInfo[i] 讀寫).
    /// A default value has null arrays; records read from shared memory have them all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MachineInfo
    {
        public SignalType signalFlag;
        public UsedType usedFlag;
        public byte sourceId;
        public byte deviceCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] reserve;
        /// <summary>
        /// ByValTStr stores the text inline in SizeConst characters, and the last one is kept for
        /// the terminating null. A clientIP longer than 63 characters is therefore cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string clientIP;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string macAddress;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string aliasName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string modelName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string eventDateTime;
        public ushort boardType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string machineName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string appVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string appVersionBuild;
        /// <summary>
        /// With the default Ansi character set of a Sequential struct, this char is marshalled as
        /// one byte, not two.
        /// </summary>
        public char appVersionAdd;
        public byte boardIndex;
        public ushort maxChannelCount;
        public ushort maxSlaveBoardCount;
        public ushort maxSlaveBoardChannelCount;
        public uint slaveBoardValid;
        public uint masterBoardVersion;
        /// <summary>
        /// SizeConst fixes how many elements the marshaller copies: 4 for reserve, 12 here and 128
        /// for mediaInfo. A record built in code should carry arrays of exactly these lengths.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public uint[] slaveBoardVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string operatorID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string workOrder;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string version;
        public ulong dataCapacity;
        public float progess;
        public RemoteMetaCmd excuteFunction;
        public ResultType result;
        public byte errorCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public MediaInfo[] mediaInfo;
    }
}
