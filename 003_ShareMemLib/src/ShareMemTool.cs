using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ShareMemLib
{
    /// <summary>
    /// 共享記憶體: one record per machine (MachineInfo[i]) and its last text message (NormalMsg[i]),
    /// i from GetMachineInfoIndex. A named map is seen only inside its own process on Mono, so the
    /// map is backed by a file (under /dev/shm where it exists) that every process maps.
    /// File layout: MaxMachine IP entries of IpSize bytes, then MaxMachine MachineInfo records,
    /// then MaxMachine message blocks of MsgSize bytes (int byte count + UTF-16 text).
    /// The array property MachineInfo and the struct MachineInfo share a name: inside this class
    /// the name means the property in expressions and the struct in typeof / type positions.
    /// </summary>
    public class ShareMemTool
    {
        #region layout
        public const int MaxMachine = 64;
        internal const int IpSize = 64;
        internal const int MsgSize = 8192;
        internal static readonly int MachineSize = Marshal.SizeOf(typeof(MachineInfo));
        internal static readonly long MachineBase = MaxMachine * IpSize;
        internal static readonly long MsgBase = MachineBase + (long)MaxMachine * MachineSize;
        internal static readonly string FilePath = Path.Combine(Directory.Exists("/dev/shm") ? "/dev/shm" : Path.GetTempPath(), "ShareMemLib.dat");
        #endregion

        private static readonly FileStream s_Stream;
        internal static readonly MemoryMappedViewAccessor View;

        static ShareMemTool()
        {
            long nSize = MsgBase + (long)MaxMachine * MsgSize;
            s_Stream = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (s_Stream.Length < nSize)
            {
                s_Stream.SetLength(nSize);
            }
            View = MemoryMappedFile.CreateFromFile(s_Stream, null, nSize, MemoryMappedFileAccess.ReadWrite, null, HandleInheritability.None, true).CreateViewAccessor();
        }

        /// <summary>
        /// Runs pAction with the bytes [nOffset, nOffset + nLength) locked: a monitor against the
        /// other threads of this process, a file range lock (fcntl; the kernel drops it when its
        /// process dies) against other processes. Held only for the copy, never between calls.
        /// </summary>
        internal static void Locked(long nOffset, long nLength, Action pAction)
        {
            lock (s_Stream)
            {
                while (true)
                {
                    try
                    {
                        s_Stream.Lock(nOffset, nLength);
                        break;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(1);
                    }
                }
                try
                {
                    pAction();
                }
                finally
                {
                    s_Stream.Unlock(nOffset, nLength);
                }
            }
        }

        public MachineInfoMem[] MachineInfo { get; }
        public NormalMsgMem[] NormalMsg { get; }

        public ShareMemTool()
        {
            MachineInfo = new MachineInfoMem[MaxMachine];
            NormalMsg = new NormalMsgMem[MaxMachine];
            for (int i = 0; i < MaxMachine; i++)
            {
                MachineInfo[i] = new MachineInfoMem(MachineBase + (long)i * MachineSize);
                NormalMsg[i] = new NormalMsgMem(MsgBase + (long)i * MsgSize);
            }
        }

        /// <summary>
        /// The index of ip in the shared IP table; a new ip takes the first free entry, so every
        /// process gets the same index for the same ip until the file is removed. When all
        /// MaxMachine entries are taken, a new ip shares the last index.
        /// </summary>
        public int GetMachineInfoIndex(string ip)
        {
            int nIndex = MaxMachine - 1;
            byte[] pTable = new byte[MachineBase];
            Locked(0, MachineBase, () =>
            {
                View.ReadArray(0, pTable, 0, pTable.Length);
                for (int i = 0; i < MaxMachine; i++)
                {
                    string sEntry = Encoding.ASCII.GetString(pTable, i * IpSize, IpSize).TrimEnd('\0');
                    if (sEntry.Length == 0)
                    {
                        byte[] pIp = Encoding.ASCII.GetBytes(ip);
                        View.WriteArray(i * IpSize, pIp, 0, Math.Min(pIp.Length, IpSize - 1));
                    }
                    if (sEntry.Length == 0 || sEntry == ip)
                    {
                        nIndex = i;
                        return;
                    }
                }
            });
            return nIndex;
        }
    }
}
