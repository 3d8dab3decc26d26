using System;
using System.Net;
using System.Net.Sockets;

namespace Milatix.CommandServer
{
    public delegate void CommandReceivedEventHandler(object sender, CommandEventArgs e);
    public delegate void CommandSentEventHandler(object sender, EventArgs e);
    public delegate void CommandSendingFailedEventHandler(object sender, ClientEventArgs e);

    /// <summary>
    /// A command sent to or received from a client: MetaData carries text, IntPtrData points to a
    /// received structure that is valid only while the CommandReceived handlers run.
    /// </summary>
    public class Command
    {
        public CommandType CommandType;
        public IPAddress Target;
        public IPAddress SenderIP;
        public string SenderName;
        public string MetaData;
        public IntPtr IntPtrData;

        public Command(CommandType type, IPAddress targetIP)
        {
            CommandType = type;
            Target = targetIP;
            IntPtrData = IntPtr.Zero;
        }
    }

    public class CommandEventArgs : EventArgs
    {
        public Command Command;

        public CommandEventArgs(Command cmd)
        {
            Command = cmd;
        }
    }

    public class ClientEventArgs : EventArgs
    {
        /// <summary>
        /// Taken when the event is made, because a closed socket no longer knows its remote end.
        /// </summary>
        public IPAddress IP = IPAddress.None;

        public ClientEventArgs(Socket clientSocket)
        {
            try
            {
                IP = ((IPEndPoint)clientSocket.RemoteEndPoint).Address;
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// COM port and log settings handed from the Socket Manager to the main form.
    /// </summary>
    public class ComportSetting
    {
        public bool ClickConnect;
        public bool bUseDate;
        public bool bUseTime;
        public string sPrefix;
        public string sPath;
        public string sPortName;
        public string sBaudRate;
    }
}
