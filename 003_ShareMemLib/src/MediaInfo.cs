using System.Runtime.InteropServices;

namespace ShareMemLib
{
    /// <summary>
    /// 一個 slot (磁碟) 的狀態, MachineInfo.mediaInfo 的元素.
    /// The string sizes hold the longest identity texts of the board reports (with the end zero).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MediaInfo
    {
        public byte slotID;
        public StateType state;
        public ResultType result;
        public byte errorCode;
        public float realSpeed;
        public float averageSpeed;
        public float process;
        public long startTime;
        public long stopTime;
        public ulong capacity;
        public ulong copyedSector;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Vender;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string Model;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        public string Serial;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string Firmware;
    }
}
