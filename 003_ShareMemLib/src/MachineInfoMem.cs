using System;
using System.Runtime.InteropServices;

namespace ShareMemLib
{
    /// <summary>
    /// 一台機器的 MachineInfo 紀錄 (ShareMemTool.MachineInfo[i]). All methods return 0.
    /// </summary>
    public class MachineInfoMem
    {
        private static readonly int s_UsedFlagOffset = (int)Marshal.OffsetOf(typeof(MachineInfo), "usedFlag");
        private readonly long m_Offset;
        private readonly byte[] m_Bytes = new byte[ShareMemTool.MachineSize];
        /// <summary>
        /// The one buffer ReadMachine hands out, reused by every read of this record and freed
        /// with this object. No lock is held between ReadMachine and WriteMachine, so a caller
        /// that returns in between leaks nothing and blocks nobody.
        /// </summary>
        private IntPtr m_Buffer = Marshal.AllocHGlobal(ShareMemTool.MachineSize);

        internal MachineInfoMem(long nOffset)
        {
            m_Offset = nOffset;
        }

        ~MachineInfoMem()
        {
            Marshal.FreeHGlobal(m_Buffer);
        }

        // 清空紀錄 (全部為 0)
        public int ClearMachine(ShareMemType type)
        {
            ShareMemTool.Locked(m_Offset, m_Bytes.Length, () =>
            {
                Array.Clear(m_Bytes, 0, m_Bytes.Length);
                ShareMemTool.View.WriteArray(m_Offset, m_Bytes, 0, m_Bytes.Length);
            });
            return 0;
        }

        // 讀出紀錄: pMachineInfo = 一份 MachineInfo 的複本, 改完以 WriteMachine 寫回
        public int ReadMachine(ShareMemType type, ref IntPtr pMachineInfo, ref UsedType pUsedType)
        {
            ShareMemTool.Locked(m_Offset, m_Bytes.Length, () =>
            {
                ShareMemTool.View.ReadArray(m_Offset, m_Bytes, 0, m_Bytes.Length);
                Marshal.Copy(m_Bytes, 0, m_Buffer, m_Bytes.Length);
            });
            pMachineInfo = m_Buffer;
            pUsedType = (UsedType)Marshal.ReadByte(m_Buffer, s_UsedFlagOffset);
            return 0;
        }

        // 寫回紀錄
        public int WriteMachine(ShareMemType type, IntPtr pMachineInfo)
        {
            ShareMemTool.Locked(m_Offset, m_Bytes.Length, () =>
            {
                Marshal.Copy(pMachineInfo, m_Bytes, 0, m_Bytes.Length);
                ShareMemTool.View.WriteArray(m_Offset, m_Bytes, 0, m_Bytes.Length);
            });
            return 0;
        }
    }
}
