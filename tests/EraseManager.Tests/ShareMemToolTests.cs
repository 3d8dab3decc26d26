/*
 * Checks ShareMemTool's per-machine records. An address maps to an index into MachineInfo.
 * ReadMachine hands back a pointer that the test marshals into a MachineInfo structure.
 * WriteMachine stores the structure written back to that pointer, and ClearMachine resets the
 * record. A second ShareMemTool returns the same index for the same address.
 */
using System;
using System.Runtime.InteropServices;
using ShareMemLib;
using Xunit;

namespace EraseManager.Tests
{
    public class ShareMemToolTests
    {
        ShareMemTool tool = new ShareMemTool();

        MachineInfo Read(int index)
        {
            IntPtr ptr = IntPtr.Zero;
            UsedType used = UsedType.Null;
            // 0 means success; the pointer is only filled once the call returns.
            Assert.Equal(0, tool.MachineInfo[index].ReadMachine(ShareMemType.dbNull_2, ref ptr, ref used));
            return (MachineInfo)Marshal.PtrToStructure(ptr, typeof(MachineInfo));
        }

        [Fact]
        public void RecordReadsBackAndClears()
        {
            int index = tool.GetMachineInfoIndex("127.0.0.251");
            IntPtr ptr = IntPtr.Zero;
            UsedType used = UsedType.Null;
            Assert.Equal(0, tool.MachineInfo[index].ReadMachine(ShareMemType.dbNull_2, ref ptr, ref used));
            MachineInfo info = (MachineInfo)Marshal.PtrToStructure(ptr, typeof(MachineInfo));
            info.modelName = "UHA15";
            info.usedFlag = UsedType.Testing;
            info.mediaInfo[5].state = StateType.Completed;
            info.mediaInfo[5].Serial = "WD-WCAYU1234567";
            // The changes stay in the managed copy until StructureToPtr writes them to the buffer
            // at ptr; true frees the old contents first.
            Marshal.StructureToPtr(info, ptr, true);
            Assert.Equal(0, tool.MachineInfo[index].WriteMachine(ShareMemType.dbNull_2, ptr));

            MachineInfo back = Read(index);
            Assert.Equal("UHA15", back.modelName);
            Assert.Equal(UsedType.Testing, back.usedFlag);
            Assert.Equal(StateType.Completed, back.mediaInfo[5].state);
            Assert.Equal("WD-WCAYU1234567", back.mediaInfo[5].Serial);

            // After clearing, the strings read back empty and the used flag is Null again.
            Assert.Equal(0, tool.MachineInfo[index].ClearMachine(ShareMemType.dbNull_2));
            back = Read(index);
            Assert.Equal("", back.modelName);
            Assert.Equal(UsedType.Null, back.usedFlag);
            Assert.Equal("", back.mediaInfo[5].Serial);
        }

        [Fact]
        public void TwoIpsGetTwoStableIndexes()
        {
            int a = tool.GetMachineInfoIndex("127.0.0.252");
            int b = tool.GetMachineInfoIndex("127.0.0.253");
            Assert.NotEqual(a, b);
            // A new tool instance gives the same index for the same address.
            Assert.Equal(a, new ShareMemTool().GetMachineInfoIndex("127.0.0.252"));
            Assert.Equal(b, tool.GetMachineInfoIndex("127.0.0.253"));
            Assert.InRange(a, 0, tool.MachineInfo.Length - 1);
        }
    }
}
