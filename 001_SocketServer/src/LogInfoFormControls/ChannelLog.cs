using System;
using System.Collections.Generic;

namespace LogInfoFormControls
{
    /// <summary>
    /// 單一Channel的Log: the lines of one machine channel's task, written to PathFileName by
    /// LogInfoForm at ENDTASK.
    /// </summary>
    public class ChannelLog
    {
        public int Machine;
        public int Channel;
        public String PathName = "";
        public String FileName = "";
        public List<String> LogList = new List<String>();

        public ChannelLog(int nMachine, int nChannel)
        {
            Machine = nMachine;
            Channel = nChannel;
        }

        public String PathFileName
        {
            get { return PathName + "\\" + FileName; }
        }

        public void AddLog(String sText)
        {
            LogList.Add(sText);
        }

        public void Clear()
        {
            LogList.Clear();
        }
    }
}
