/*
 * Accepts one connected device socket, reads its byte stream on a background worker, and sends it
 * framed binary commands. Received bytes are split into frames by a fixed header whose ID,
 * BeginLaunch, Type and Length fields are read through Marshal.PtrToStructure. Each frame is
 * either gathered into text or handed out as a pointer into the pinned receive buffer, through the
 * CommandReceived event. Outgoing commands run on a new BackgroundWorker per call. A one-slot
 * semaphore keeps their writes from interleaving, and CommandSent or CommandFailed reports the
 * result. When the read loop ends, Disconnected or Timeouted is raised as the error code shows,
 * and the socket is then shut down.
 */
using System;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Management;
using System.IO;

namespace Milatix.CommandServer
{
    /// <summary>
    /// This Class manages a Chat Client 
    /// </summary>
    public class ClientManager
    {
        /// <summary>
        /// Set to zero by the constructor. StartReceive keeps its own per-read byte count in
        /// nRecBytes instead.
        /// </summary>
        public int nRecCount = 0;
        #region Class Members
        /// <summary>
        /// Network Stream object to transmit and receive messages
        /// </summary>
        private NetworkStream networkStream;
        /// <summary>
        /// To receive message from client
        /// </summary>
        private BackgroundWorker bwReceiver;
        /// <summary>
        /// Socket for connection
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Unique GUID identifier to Identify each client
        /// </summary>
        private Guid guid;
        /// <summary>
        /// Backing field for IpIndex. Only the constructor and the property setter write it.
        /// </summary>
        private int nIndex = 0;
        #endregion
        #region Properties
        /// <summary>
        /// Read-Only IP address of the client
        /// </summary>
        public IPAddress IP { get { try { if (socket != null) { return ((IPEndPoint)socket.RemoteEndPoint).Address; } else { return IPAddress.None; } } catch (Exception) { return IPAddress.None; } } }
        /// <summary>
        /// Read-Only port of the client
        /// </summary>
        public int Port { get { try { if (socket != null) { return ((IPEndPoint)socket.RemoteEndPoint).Port; } else { return -1; } } catch (Exception) { return -1; }; } }

        /// <summary>
        /// 소켓의 연결 상태를 반환한다.
        /// </summary>
        public bool Connected1
        {
            // Poll with a 1 microsecond wait reports readable when data is waiting or the peer has
            // closed. Readable with Available == 0 means the peer has closed, so this returns
            // false only in that case.
            get
            {
                return !(socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0);
            }
        }

        public bool Connected
        {
            // Reports the socket's last known state. It can stay true after the peer has gone
            // until a read or write fails, which is why StartReceive also treats a zero-byte read
            // as a close.
            get { return socket != null && socket.Connected; }
        }
        /// <summary>
        /// A new Guid is made once in the constructor, so the text stays the same for the life of
        /// this object.
        /// </summary>
        public string GetGuid()
        {
            return guid.ToString();
        }
        private string macAddress;
        /// <summary>
        /// Plain stored value. Nothing in this class fills it, and GetMac does not assign it.
        /// </summary>
        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }
        private string clientName;
        /// <summary>
        /// Copied into SenderName of every Command raised by StartReceive, so set it before the
        /// device sends anything you need to tell apart.
        /// </summary>
        public string ClientName
        {
            get { return clientName; }
            set { clientName = value; }
        }
        public int IpIndex
        {
            // Stored as given. The class itself only resets it to zero in the constructor.
            get { return nIndex; }
            set { nIndex = value; }
        }

        /// <summary>
        /// Runs the Windows nbtstat tool against the client's IP and scrapes the MAC from its text
        /// output. It blocks until the tool exits, and it returns an empty string if the tool
        /// cannot start or the label is not found.
        /// </summary>
        public string GetMac()
        {
            string strMacAddr = "";

            using Process pProcess = new Process();
            pProcess.StartInfo.FileName = "nbtstat";
            // IP falls back to IPAddress.None when the socket is null or its endpoint cannot be
            // read. In that case nbtstat is asked about that address and the method returns an
            // empty string.
            pProcess.StartInfo.Arguments = "-a " + IP.ToString();
            pProcess.StartInfo.UseShellExecute = false;
            pProcess.StartInfo.CreateNoWindow = true;
            // Standard output must be redirected with UseShellExecute false, or StandardOutput
            // below could not be read.
            pProcess.StartInfo.RedirectStandardOutput = true;

            try
            {
                pProcess.Start();
            }
            catch (Exception)
            {
                return "";
            }

            // Reads all output before WaitForExit. Waiting first could stall if the tool fills the
            // pipe buffer.
            string outPut = pProcess.StandardOutput.ReadToEnd();
            pProcess.WaitForExit();

            int index = outPut.IndexOf("MAC Address =");
            if (index > 0)
            {
                // The label "MAC Address =" is 13 characters, so index + 14 skips it and one
                // space. The 17 characters after that hold six two-digit groups and five
                // separators, for example 00-1A-2B-3C-4D-5E.
                strMacAddr = outPut.Substring(index + 14, 17);
                // Turns the dash-separated form into colon-separated form, for example
                // 00:1A:2B:3C:4D:5E.
                strMacAddr = strMacAddr.Replace('-', ':');
            }

            return strMacAddr;
        }

        /// <summary>
        /// These sizes are the unmanaged byte sizes of the wire structs. StartReceive and the
        /// senders use them as header lengths and offsets, so a change to any struct layout moves
        /// every frame boundary built from it.
        /// </summary>
        public int Len_TSOCKET_COMMAND_HEARD_INF = Marshal.SizeOf(typeof(TSOCKET_COMMAND_HEARD_INF));
        public int Len_TSOCKET_MESSAGE_HEARD_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_HEARD_INF));
        public int Len_TSOCKET_MESSAGE_STRING_HEARD_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_STRING_HEARD_INF));
        public int Len_TSOCKET_COMMAND_SYSTEMTIME = Marshal.SizeOf(typeof(TSOCKET_COMMAND_SYSTEMTIME));
        public int Len_TSOCKET_COMMAND_REMOTECTRL_INF = Marshal.SizeOf(typeof(TSOCKET_COMMAND_REMOTECTRL_INF));
        public int Len_TSOCKET_MESSAGE_CHANNEL_LED_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_CHANNEL_LED_INF));
        public int Len_TREMOTE_CONTROL_METACMD = Marshal.SizeOf(typeof(REMOTE_CONTROL_METACMD));
        public int Len_TSOCKET_MESSAGE_DEVICE_STATUS_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_DEVICE_STATUS_INF));
        public int Len_TSOCKET_MESSAGE_PROCESS_MODE_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_PROCESS_MODE_INF));
        public int Len_TSOCKET_MESSAGE_BOARD_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_BOARD_INF));
        public int Len_TSOCKET_MESSAGE_DEVICE_CAPACITY_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_DEVICE_CAPACITY_INF));
        public int Len_TSOCKET_MESSAGE_APP_PARA_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_APP_PARA_INF));
        public int Len_TSOCKET_MESSAGE_CLIENT_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_CLIENT_INF));
        public int Len_TSOCKET_MESSAGE_PROCESS_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_PROCESS_INF));
        public int Len_TSOCKET_MESSAGE_UHAAPP_PARA_INF = Marshal.SizeOf(typeof(TSOCKET_MESSAGE_UHAAPP_PARA_INF));

        /// <summary>
        /// Sizes for the ECB frame family, the frames whose ID is 0xFEFAFEFD in the parser and in
        /// the time and meta-command senders.
        /// </summary>
        public int Len_TECB_MESSAGE_HEARD_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_HEARD_INF));
        public int Len_TECB_MESSAGE_APP_PARA_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_APP_PARA_INF));
        public int Len_TECB_MESSAGE_DC_APP_PARA_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DC_APP_PARA_INF));
        public int Len_TECB_MESSAGE_DC_APP_PARA_PART_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DC_APP_PARA_PART_INF));
        public int Len_TECB_MESSAGE_BOARD_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_BOARD_INF));
        public int Len_TECB_MESSAGE_CLIENT_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_CLIENT_INF));
        public int Len_TECB_MESSAGE_DEVICE_CAPACITY_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DEVICE_CAPACITY_INF));
        public int Len_TECB_MESSAGE_PROCESS_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_PROCESS_INF));
        public int Len_TECB_COMMAND_REMOTECTRL_INF = Marshal.SizeOf(typeof(TECB_COMMAND_REMOTECTRL_INF));
        public int Len_TECB_MESSAGE_DC_DEVICE_SUMMARY_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DC_DEVICE_SUMMARY_INF));
        public int Len_TECB_MESSAGE_DC_DEVICE_STATUS_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DC_DEVICE_STATUS_INF));
        public int Len_TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF = Marshal.SizeOf(typeof(TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF));
        public int Len_TECB_COMMAND_SYSTEMTIME = Marshal.SizeOf(typeof(TECB_COMMAND_SYSTEMTIME));

        /// <summary>
        /// One slot, so only one SendCommandToClient at a time writes to networkStream. This keeps
        /// the frames of commands sent at the same time from interleaving on the stream.
        /// </summary>
        private Semaphore semaphor = new Semaphore(1, 1);
        #endregion

        /// <summary>
        /// The Constructor of this class
        /// </summary>
        /// <param name="clientSocket">Socket of the client connection</param>
        public ClientManager(Socket clientSocket)
        {
            // The constructor starts the receive loop at once, so events can fire before the
            // caller has attached handlers. Any frames that arrive that early are raised with no
            // subscriber.
            nIndex = 0;
            nRecCount = 0;
            socket = clientSocket;
            // 1048576 bytes, which is 1 MiB. StartReceive reads this property for every buffer it
            // allocates, so the value must be set before the worker starts.
            socket.ReceiveBufferSize = 1048576;
            // A NetworkStream made this way does not own the socket. Disconnect closes the socket
            // itself.
            networkStream = new NetworkStream(socket);
            bwReceiver = new BackgroundWorker();
            bwReceiver.DoWork += new DoWorkEventHandler(StartReceive);
            // StartReceive runs on a thread-pool thread from here on. Every CommandReceived,
            // Disconnected and Timeouted event is raised on that thread.
            bwReceiver.RunWorkerAsync();
            guid = Guid.NewGuid();
        }

        #region Receiver Job
        /// <summary>
        /// To Receive text from client
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">DoWorkEventArgs</param>
        private void StartReceive(object sender, DoWorkEventArgs e)
        {
            //makes it only valid for IMCR client
            TSOCKET_COMMAND_HEARD_INF cmdHead;
            // Runs until the socket drops or a read fails. Each pass reads into a fresh 1 MiB
            // buffer, walks the frames in it, and raises CommandReceived per frame. Bytes of a
            // frame cut off at the end of a read are carried to the front of the next buffer. Err
            // is 1 for a close or I/O error and 2 for a timeout, and it picks the event raised
            // after the loop.
            TSOCKET_COMMAND_HEARD_INF cmdHead1;
            bool bFind = false;
            string sCheckText;
            string sRecText = "IMCR;CLIENT_ID_PLACEHOLDER;CLIENT_KEY_PLACEHOLDER;CLIENT_TOKEN_PLACEHOLDER"; ;
            byte[] bytes = null;
            byte[] bytesData = new Byte[socket.ReceiveBufferSize];
            Command oReceivedFromClient;
            int nCommandType = 0;
            int nOffset = 0;
            int nRecBytes = 0;
            string strMessage = "";
            IntPtr pWork = IntPtr.Zero;
            CommandType nsCmdType = CommandType.NoUsed;
            string sMessage;
            int Err = 0;
            bool bTruncated = false;
            int nKeep = 0; // bytes of a frame whose end has not arrived yet, from nOffset

            // bytesData is only zeroed here. The loop reads into bytes, not bytesData.
            for (int i = 0; i < socket.ReceiveBufferSize; i++)
            {
                bytesData[i] = 0;
            }
            while (socket.Connected == true)
            {
                // Keeps the previous buffer so its unfinished tail can be copied out. On the first
                // pass bytes is null, but nKeep is 0 so nothing is copied.
                byte[] bytesKept = bytes;
                bytes = new byte[socket.ReceiveBufferSize];
                // Example: if 10 bytes of an unfinished frame began at nOffset 90, they go to
                // indexes 0 to 9 here, and the next Read starts filling at index 10.
                if (nKeep > 0) Array.Copy(bytesKept, nOffset, bytes, 0, nKeep);
                try
                {
                    // Reads at most the room left after the carried bytes, so carried plus new
                    // bytes never go past the buffer length.
                    nRecBytes = networkStream.Read(bytes, nKeep, socket.ReceiveBufferSize - nKeep);
                }
                catch (IOException ex)
                {
                    SocketException socketException = ex.InnerException as SocketException;
                    // Error code 10060 from the inner SocketException is treated as a timeout (Err
                    // = 2). Any other I/O failure counts as a disconnect (Err = 1).
                    if (null != socketException && socketException.ErrorCode == 10060)
                    {
                        Err = 2;
                        break;
                    }
                    else
                    {
                        Err = 1;
                        break;
                    }
                }
                // Err is set from a zero-byte read.
                if (nRecBytes == 0) Err = 1; // the board closed the connection
                if (Err != 0) break;
                // nRecBytes now counts the carried bytes plus the new bytes, all starting at index
                // 0. Example: 10 carried plus 90 read gives 100.
                nRecBytes += nKeep;

                // Per-read state is reset. strMessage collects text only from frames in this read,
                // and what is left of it is raised after the frame loop.
                nOffset = 0;
                nKeep = 0;
                strMessage = "";
                bTruncated = false;
                // Pinning keeps the array from moving while PtrToStructure reads from it and while
                // pointers into it are passed to handlers. The handle is freed in the finally
                // block after every frame of this read has been raised.
                GCHandle hBytes = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                try
                {
                while (nOffset < nRecBytes)
                {
                    // 0xffff is the marker for no recognised payload. If no case changes it, the
                    // frame is reported as a hex dump after the switch.
                    nCommandType = 0xffff;
                    // Stops when too few bytes remain in the buffer to hold a command header.
                    if (!WithinBuffer(bytes, nOffset, Len_TSOCKET_COMMAND_HEARD_INF)) break;
                    // The frame header is read at the current offset. Every branch below decides
                    // from its ID, BeginLaunch, Type and Length.
                    cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset), typeof(TSOCKET_COMMAND_HEARD_INF));
                    // The frame is kept for the next read when the bytes left are fewer than a
                    // header, or when a known-ID frame with BeginLaunch 0 reaches past nRecBytes
                    // but would fit in one buffer. Example: at nOffset 90 of 100 bytes, a declared
                    // Length of 40 needs 90 + header + 40 bytes, so nKeep becomes 10. A frame
                    // larger than the whole buffer is never kept.
                    if (nRecBytes - nOffset < Len_TSOCKET_COMMAND_HEARD_INF || ((cmdHead.ID == 0xFEFAFEFA || cmdHead.ID == 0xFEFAFEFD) && cmdHead.BeginLaunch == 0
                        && nOffset + Len_TSOCKET_COMMAND_HEARD_INF + cmdHead.Length > nRecBytes && Len_TSOCKET_COMMAND_HEARD_INF + cmdHead.Length <= bytes.Length))
                    {
                        nKeep = nRecBytes - nOffset; // the rest of this frame comes with the next read
                        break;
                    }

                    // Frames with ID 0xFEFAFEFA and BeginLaunch 0 use the TSOCKET family and are
                    // dispatched on cmdHead.Type.
                    if (cmdHead.ID == 0xFEFAFEFA && cmdHead.BeginLaunch == 0)
                    {
                        // A declared Length larger than the whole buffer ends parsing of this
                        // read.
                        if (cmdHead.Length > bytes.Length) break;
                        switch (cmdHead.Type) /* See TSoket_Command_Type */
                        {
                            // Text frame. A TSOCKET_MESSAGE_STRING_HEARD_INF sits after the
                            // command header, and cmdMessage.Length bytes of text follow it.
                            case 0x0020: /* cctSOCKET_MESSAGE_2020 -> TPC_SEND_Message */
                                {
                                    nOffset += Len_TSOCKET_COMMAND_HEARD_INF;
                                    // If the string header or its text would run past the buffer,
                                    // bTruncated stops the frame loop after this switch.
                                    if (!WithinBuffer(bytes, nOffset, Len_TSOCKET_MESSAGE_STRING_HEARD_INF)) { bTruncated = true; break; }
                                    TSOCKET_MESSAGE_STRING_HEARD_INF cmdMessage = (TSOCKET_MESSAGE_STRING_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset), typeof(TSOCKET_MESSAGE_STRING_HEARD_INF));
                                    if (!WithinBuffer(bytes, nOffset + Len_TSOCKET_MESSAGE_STRING_HEARD_INF, cmdMessage.Length)) { bTruncated = true; break; }
                                    nOffset = nOffset + Len_TSOCKET_MESSAGE_STRING_HEARD_INF;
                                    // Only string Type 0 is gathered as text. Other types are
                                    // skipped over by their Length without being raised.
                                    if (cmdMessage.Type == 0)
                                    {
                                        if (cmdMessage.Length > 0)
                                        {
                                            sMessage = Encoding.Default.GetString(bytes, nOffset, (int)cmdMessage.Length);
                                            // Text whose first decoded character is NUL is dropped
                                            // rather than appended.
                                            if(sMessage[0] != '\0') strMessage += sMessage;
                                        }
                                        // 0 marks the frame as handled text, so neither the
                                        // pointer dispatch nor the hex dump below fires for it.
                                        nCommandType = 0;
                                    }
                                    nOffset = nOffset + cmdMessage.Length;

                                    // Gathered text longer than 1024 characters is raised at once
                                    // as a Message command and the buffer is cleared. What is left
                                    // under that size is raised after the frame loop ends.
                                    if (strMessage.Length > 1024)
                                    {
                                        // The fixed address given to the Command constructor is
                                        // the same for every received command. SenderIP carries
                                        // the real client address.
                                        oReceivedFromClient = new Command(CommandType.Message, IPAddress.Parse("192.168.100.001"));
                                        oReceivedFromClient.SenderIP = this.IP;
                                        oReceivedFromClient.SenderName = this.ClientName;
                                        oReceivedFromClient.MetaData = strMessage;
                                        oReceivedFromClient.IntPtrData = IntPtr.Zero;
                                        OnCommandReceived(new CommandEventArgs(oReceivedFromClient));
                                        strMessage = "";
                                    }
                                }
                                break;
                            // From here on, each struct case makes pWork point at the payload
                            // inside the pinned buffer and moves nOffset past the header and the
                            // declared Length. It sets nCommandType 1 with the matching
                            // CommandType, and the shared block after the switch raises the event.
                            case 0x0071: /*  -> TPC_CHANNEL_LED_INF */
                                {
                                    nOffset += Len_TSOCKET_COMMAND_HEARD_INF;
                                    // The pointer refers to the pinned receive buffer, not a copy.
                                    // A handler must read the struct before it returns, because
                                    // the buffer is unpinned and replaced after this read.
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_CHANNEL_LED_INF;
                                }
                                break;
                            case 0x0072: /*  -> TPC_SLAVE_DEVICE_VIEW */
                                {
                                    // This case and the ones after it step over a
                                    // TSOCKET_MESSAGE_HEARD_INF, not a TSOCKET_COMMAND_HEARD_INF
                                    // like 0x0071 above, to reach the payload.
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_DEVICE_STATUS_INF;
                                }
                                break;
                            case 0x0073: /*  -> TPC_SLAVE_DEVICE_VIEW */
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_PROCESS_MODE_INF;
                                }
                                break;
                            case 0x0030: // get the information of the master.
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_BOARD_INF;
                                }
                                break;
                            case 0x0075: // get the capacity of the device and return this information to master for saving
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_DEVICE_CAPACITY_INF;
                                }
                                break;
                            case 0x0001: /*  -> TPC_SET_APPLICATION Instance Count */
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_APP_PARA_INF;
                                }
                                break;
                            case 0x0003:
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_UHAAPP_PARA_INF;
                                }
                                break;
                            case 0x0077: //for uha smart
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_UHA_SMART_INF;
                                }
                                break;
                            case 0x0002:
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_CLIENT_INF;
                                }
                                break;
                            case 0x0076: // for get device status in the smartbed with process
                                {
                                    nOffset += Len_TSOCKET_MESSAGE_HEARD_INF;
                                    pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                    nOffset += (int)cmdHead.Length;
                                    nCommandType = 1;
                                    nsCmdType = CommandType.IntPtrTSOCKET_MESSAGE_PROCESS_INF;
                                }
                                break;
                            // A frame with an unlisted type is skipped whole, by its header and
                            // declared Length. nCommandType stays 0xffff, so its next bytes are
                            // still hex-dumped below.
                            default:
                                nOffset = nOffset + Len_TSOCKET_COMMAND_HEARD_INF + (int)cmdHead.Length;
                                break;
                        }
                    }
                    else if (cmdHead.ID == 0xFEFAFEFD && cmdHead.BeginLaunch == 0)
                    {
                        // Frames with ID 0xFEFAFEFD and BeginLaunch 0 use the ECB family. They get
                        // the same check against a Length larger than the buffer.
                        if (cmdHead.Length > bytes.Length) break;
                        TECB_MESSAGE_HEARD_INF ecbHead;
                        switch (cmdHead.Type)
                        {
                            // ECB text frame. The frame header at nOffset is read again as a
                            // TECB_MESSAGE_HEARD_INF, and its own Length gives the text size.
                            case 0x1020:
                                if (!WithinBuffer(bytes, nOffset, Len_TECB_MESSAGE_HEARD_INF)) { bTruncated = true; break; }
                                ecbHead = (TECB_MESSAGE_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset), typeof(TECB_MESSAGE_HEARD_INF));
                                // Like the TSOCKET text case, text that would pass the buffer end
                                // sets bTruncated and stops the frame loop.
                                if (!WithinBuffer(bytes, nOffset + Len_TECB_MESSAGE_HEARD_INF, ecbHead.Length)) { bTruncated = true; break; }
                                // Text is gathered only when the ECB header's own Type is also
                                // 0x1020. If not, nOffset moves by ecbHead.Length alone, without
                                // the header size.
                                if (ecbHead.Type == 0x1020)
                                {
                                    nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                    if (ecbHead.Length > 0)
                                    {
                                        sMessage = Encoding.Default.GetString(bytes, nOffset, (int)ecbHead.Length);
                                        if (sMessage[0] != '\0') strMessage += sMessage;
                                    }
                                    nCommandType = 0;
                                }

                                nOffset += (int)ecbHead.Length;
                                // Uses the same over-1024-character flush as the TSOCKET text
                                // case.
                                if (strMessage.Length > 1024)
                                {
                                    oReceivedFromClient = new Command(CommandType.Message, IPAddress.Parse("192.168.100.001"));
                                    oReceivedFromClient.SenderIP = this.IP;
                                    oReceivedFromClient.SenderName = this.ClientName;
                                    oReceivedFromClient.MetaData = strMessage;
                                    oReceivedFromClient.IntPtrData = IntPtr.Zero;
                                    OnCommandReceived(new CommandEventArgs(oReceivedFromClient));
                                    strMessage = "";
                                }
                                break;
                            // As in the TSOCKET family, each ECB struct case points pWork past a
                            // TECB_MESSAGE_HEARD_INF, steps over the payload by cmdHead.Length,
                            // and leaves the raise to the shared nCommandType 1 block.
                            case 0x1001:// TPC_SET_APPLICATION Instance Count 
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_APP_PARA_INF;
                                break;
                            case 0x1007: // for application channel software sound control
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_DC_APP_PARA_PART_INF;
                                break;
                            case 0x1031: // for initialize mastertool.
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_BOARD_INF;
                                break;
                            case 0x1003: // get client name.
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_CLIENT_INF;
                                break;
                            case 0x1077: // get the capacity of the device and return this information to master for saving
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_DEVICE_CAPACITY_INF;
                                break;
                            case 0x1081: // get the memory information of the device.
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_PROCESS_INF;
                                break;
                            case 0x1091: /*  -> TPC_SLAVE_DEVICE_SUMMARY */
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_SUMMARY_INF;
                                break;
                            case 0x1093: /*  -> TPC_SLAVE_DEVICE_STATUS */
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_STATUS_INF;
                                break;
                            case 0x1095: /*  -> TPC_SLAVE_DEVICE_ESTIMATED */
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_ESTIMATED_INF;
                                break;
                            case 0x1050:
                                nOffset += Len_TECB_MESSAGE_HEARD_INF;
                                pWork = Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset);
                                nOffset += (int)cmdHead.Length;
                                nCommandType = 1;
                                nsCmdType = CommandType.IntPtrTECB_COMMAND_SYSTEMTIME;
                                break;
                            default:
                                // An unknown ECB type is skipped by the TSOCKET command header
                                // size plus the declared Length.
                                nOffset = nOffset + Len_TSOCKET_COMMAND_HEARD_INF + (int)cmdHead.Length;
                                break;
                        }
                    }
                    else
                    {
                        // Bytes that do not start with a known frame header are checked against
                        // the fixed handshake text sRecText. If the whole read is exactly that
                        // text, it is answered with the message "Server Checked" and the offset
                        // jumps to the end.
                        if (nRecBytes == sRecText.Length)
                        {
                            bFind = false;
                            sCheckText = System.Text.Encoding.ASCII.GetString(bytes, 0, sRecText.Length);
                            if (string.Compare(sCheckText, sRecText) == 0)
                            {
                                nCommandType = 0;
                                strMessage = "Server Checked";
                                bFind = true;
                                nOffset += sRecText.Length;
                            }
                        }
                        // bFind is cleared so the scan below starts fresh. After an exact match
                        // nOffset already equals nRecBytes, so the scan does not run.
                        bFind = false;
                        // Scans forward one byte at a time. It looks for the handshake text at
                        // each position, and after each step for a header with a known ID and
                        // BeginLaunch 0 to pick up from.
                        while (nOffset < nRecBytes)
                        {
                            if (bFind == false)
                            {
                                // The text is only compared when enough bytes remain to hold all
                                // of it.
                                if (nRecBytes - nOffset >= sRecText.Length)
                                {
                                    sCheckText = System.Text.Encoding.ASCII.GetString(bytes, nOffset, sRecText.Length);
                                    if (string.Compare(sCheckText, sRecText) == 0)
                                    {
                                        nCommandType = 0;
                                        strMessage = "Server Checked";
                                        bFind = true;
                                        nOffset += sRecText.Length;
                                    }
                                }
                            }
                            // After a match the scan stops. nOffset is already past the text, and
                            // "Server Checked" is raised after the frame loop.
                            if (bFind == true) break;

                            nOffset++;
                            // Stops scanning when too few bytes remain in the buffer for a header
                            // at the new offset.
                            if (!WithinBuffer(bytes, nOffset, Len_TSOCKET_COMMAND_HEARD_INF)) break;
                            cmdHead1 = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, nOffset), typeof(TSOCKET_COMMAND_HEARD_INF));
                            if (cmdHead1.ID == 0xFEFAFEFA)
                            {
                                if (cmdHead1.BeginLaunch == 0)
                                {
                                    // 0xFF0000 skips both dispatch branches below. The outer loop
                                    // then parses the header found at this nOffset as a normal
                                    // frame.
                                    nCommandType = 0xFF0000;
                                    Console.WriteLine("Unknow Data Length = {0},Get SOCKET_MESSAGE_HEARD_ID (offset = {1}) ", nRecBytes, nOffset);
                                    break;
                                }
                            }
                            if (cmdHead1.ID == 0xFEFAFEFD)
                            {
                                if (cmdHead1.BeginLaunch == 0)
                                {
                                    nCommandType = 0xFF0000;
                                    Console.WriteLine("Unknow Data Length = {0},Get ECB_MESSAGE_HEARD_ID (offset = {1}) ", nRecBytes, nOffset);
                                    break;
                                }
                            }

                        }
                    }

                    // A truncated payload, or an offset pushed past the buffer by a declared
                    // Length, ends this read's frame loop. Any remaining bytes are dropped, not
                    // carried over.
                    if (bTruncated || nOffset > bytes.Length) break;

                    // Struct frames are raised here with IntPtrData set to pWork and MetaData
                    // null. Handlers tell them apart by the CommandType given to the Command
                    // constructor.
                    if (nCommandType == 1)
                    {
                        oReceivedFromClient = new Command(nsCmdType, IPAddress.Parse("192.168.100.001"));
                        oReceivedFromClient.SenderIP = this.IP;
                        oReceivedFromClient.SenderName = this.ClientName;
                        oReceivedFromClient.MetaData = null;
                        oReceivedFromClient.IntPtrData = pWork;
                        OnCommandReceived(new CommandEventArgs(oReceivedFromClient));
                    }
                    else if (nCommandType == 0xffff)
                    {
                        // Up to 20 bytes from the current offset are dumped for a frame whose
                        // payload was not recognised.
                        int datasize = 20;
                        // When fewer than 20 bytes remain, the dump is cut short. Example: nOffset
                        // 95 with nRecBytes 100 gives 95 + 19 >= 100, so datasize is 5.
                        if (nOffset + datasize - 1 >= nRecBytes)
                        {
                            datasize = nRecBytes - nOffset;
                        }
                        else
                        {
                            datasize = 20;
                        }
                        if (datasize > 0)
                        {
                            oReceivedFromClient = new Command(CommandType.NoUsed, IPAddress.Parse("192.168.100.001"));
                            oReceivedFromClient.SenderIP = this.IP;
                            oReceivedFromClient.SenderName = this.ClientName;
                            // MetaData becomes the header type as four uppercase hex digits, a
                            // colon, then the bytes. Example: type 0x0042 followed by bytes 0A FF
                            // gives "0042:0a ff ".
                            oReceivedFromClient.MetaData = string.Format("{0:X04}", cmdHead.Type) + ":" + ByteArrayToString(bytes, nOffset, datasize);
                            oReceivedFromClient.IntPtrData = IntPtr.Zero;
                            OnCommandReceived(new CommandEventArgs(oReceivedFromClient));
                        }
                    }
                }
                }
                finally
                {
                    // The pin is released even if a handler throws. Any pWork given out in this
                    // read points into an array that can now move.
                    hBytes.Free();
                }

                // Text gathered from this read, including "Server Checked", is raised once here. A
                // text frame split across two reads therefore reaches handlers as two messages.
                if (strMessage.Length > 0)
                {
                    oReceivedFromClient = new Command(CommandType.Message, IPAddress.Parse("192.168.100.001"));
                    oReceivedFromClient.SenderIP = this.IP;
                    oReceivedFromClient.SenderName = this.ClientName;
                    oReceivedFromClient.MetaData = strMessage;
                    oReceivedFromClient.IntPtrData = IntPtr.Zero;
                    OnCommandReceived(new CommandEventArgs(oReceivedFromClient));
                }
            }//while (socket.Connected == true) 

            // The event is chosen only by Err. If the loop ended because socket.Connected turned
            // false, neither event fires and the socket is just shut down.
            if (Err == 1)
            {
                OnDisconnected(new ClientEventArgs(socket));
            }
            else if (Err == 2) //Time Out
            {
                OnTimeouted(new ClientEventArgs(socket));
            }
            // The socket is always shut down when the receive loop ends, after the disconnect or
            // timeout event has been raised.
            Disconnect();
        }

        /// <summary>
        /// Time setting for MRI
        /// </summary>
        /// 
        [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        static extern void Win32GetSystemTime(ref TSOCKET_COMMAND_SYSTEMTIME lpSystemTime);
        /// <summary>
        /// Each Win32 time entry point is declared twice, once for each of the two
        /// SYSTEMTIME-shaped wire structs, so either can be passed by ref.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        static extern bool Win32SetSystemTime(ref TSOCKET_COMMAND_SYSTEMTIME lpSystemTime);
        [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        static extern void Win32GetSystemTime(ref TECB_COMMAND_SYSTEMTIME lpSystemTime);
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        static extern bool Win32SetSystemTime(ref TECB_COMMAND_SYSTEMTIME lpSystemTime);

        /// <summary>
        /// GetLocalTime fills the ECB time struct that SendPCDateTime and the PCSetDateTime case
        /// send.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetLocalTime", SetLastError = true)]
        static extern void Win32GetLocalTime(ref TECB_COMMAND_SYSTEMTIME lpSystemTime);
        [DllImport("kernel32.dll", EntryPoint = "SetLocalTime", SetLastError = true)]
        static extern bool Win32SetLocalTime(ref TECB_COMMAND_SYSTEMTIME lpSystemTime);

        /// <summary>
        /// Sends the PC's local time as one ECB frame of type 0x1050 with BeginLaunch 1. The frame
        /// is the header followed by the time struct. It writes straight to the socket on the
        /// caller's thread, without semaphor or a BackgroundWorker.
        /// </summary>
        public void SendPCDateTime()
        {
            // The frame size is the header plus the time struct. The header's Length field covers
            // only the struct.
            int nDatasize = Len_TECB_MESSAGE_HEARD_INF + Len_TECB_COMMAND_SYSTEMTIME;
            Byte[] bytes = new Byte[nDatasize];
            TECB_COMMAND_SYSTEMTIME datetime = new TECB_COMMAND_SYSTEMTIME();
            Win32GetLocalTime(ref datetime);

            TECB_MESSAGE_HEARD_INF msg_header = new TECB_MESSAGE_HEARD_INF();
            msg_header.BeginLaunch = 1;//BEGIN_LAUNCH;
            msg_header.ID = 0xFEFAFEFD;
            msg_header.Length = (uint)Len_TECB_COMMAND_SYSTEMTIME;
            msg_header.Type = 0x1050;

            // Each struct is marshalled into unmanaged memory and then copied into its place in
            // the byte array. The header goes at offset 0.
            IntPtr dataPtr = Marshal.AllocHGlobal(Len_TECB_MESSAGE_HEARD_INF);
            Marshal.StructureToPtr(msg_header, dataPtr, true);
            Marshal.Copy(dataPtr, bytes, 0, Len_TECB_MESSAGE_HEARD_INF);
            Marshal.FreeHGlobal(dataPtr);

            // The time struct goes right after the header, at offset Len_TECB_MESSAGE_HEARD_INF.
            dataPtr = Marshal.AllocHGlobal(Len_TECB_COMMAND_SYSTEMTIME);
            Marshal.StructureToPtr(datetime, dataPtr, true);
            Marshal.Copy(dataPtr, bytes, Len_TECB_MESSAGE_HEARD_INF, Len_TECB_COMMAND_SYSTEMTIME);
            Marshal.FreeHGlobal(dataPtr);

            socket.Send(bytes, nDatasize, System.Net.Sockets.SocketFlags.None);
        }
        #endregion
        #region Sender Job
        /// <summary>
        /// To Send command to client
        /// </summary>
        /// <param name="cmd">Command</param>
        private bool SendCommandToClient(Command cmd)
        {
            // Builds one frame for cmd.CommandType and writes it in one Write and Flush while
            // holding semaphor. It returns true only if a frame was built and written. A type with
            // no case leaves bytes null and returns false. Any exception releases the semaphore
            // and returns false.
            try
            {
                semaphor.WaitOne();
                IntPtr dataPtr;
                bool result = false;
                int nDatasize = 0;
                byte[] bytes = null;
                switch (cmd.CommandType)
                {
                    // Sends the encoded MetaData as raw bytes, with no frame header.
                    case CommandType.SmallBinary:
                        {
                            nDatasize = cmd.MetaData.Length;
                            bytes = new Byte[nDatasize];
                            Array.Copy(Encoding.Default.GetBytes(cmd.MetaData), 0, bytes, 0, cmd.MetaData.Length);
                        }
                        break;
                    case CommandType.PCRemoteContorlMetaData:
                        {
                            // Frame layout is a command header (ID 0xFEFCFEFC, Type 0x90), a
                            // TSOCKET_COMMAND_REMOTECTRL_INF, then the encoded text. The header's
                            // Length covers the remote-control struct plus the text.
                            byte[] text = Encoding.Default.GetBytes(cmd.MetaData);
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + Len_TSOCKET_COMMAND_REMOTECTRL_INF + text.Length;
                            bytes = new Byte[nDatasize];
                            // The header is read from the new zeroed array, so every field not set
                            // below goes out as zero.
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFCFEFC;
                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x90;
                            cmdHead.Length = (uint)(Len_TSOCKET_COMMAND_REMOTECTRL_INF + text.Length);
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            TSOCKET_COMMAND_REMOTECTRL_INF remote_control = (TSOCKET_COMMAND_REMOTECTRL_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, Len_TSOCKET_COMMAND_HEARD_INF), typeof(TSOCKET_COMMAND_REMOTECTRL_INF));
                            remote_control.DataType = 0;
                            remote_control.Verify1 = 0x11223344;
                            remote_control.Verify2 = 0xFFEEDDCC;
                            // The inner Length is the encoded text byte count, cast to ushort.
                            remote_control.Length = (ushort)text.Length;
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_REMOTECTRL_INF);
                            Marshal.StructureToPtr(remote_control, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, Len_TSOCKET_COMMAND_HEARD_INF, Len_TSOCKET_COMMAND_REMOTECTRL_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            Array.Copy(text, 0, bytes, Len_TSOCKET_COMMAND_HEARD_INF + Len_TSOCKET_COMMAND_REMOTECTRL_INF, text.Length);
                        }
                        break;
                    case CommandType.PCSetDateTime:
                        {
                            // The size is then replaced by the ECB time frame size. The frame sent
                            // is the same one SendPCDateTime builds, with the PC's local time.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + Len_TECB_COMMAND_REMOTECTRL_INF + Len_TREMOTE_CONTROL_METACMD;
                            bytes = new Byte[nDatasize];
                            nDatasize = Len_TECB_MESSAGE_HEARD_INF + Len_TECB_COMMAND_SYSTEMTIME;
                            bytes = new Byte[nDatasize];
                            TECB_COMMAND_SYSTEMTIME datetime = new TECB_COMMAND_SYSTEMTIME();
                            Win32GetLocalTime(ref datetime);

                            TECB_MESSAGE_HEARD_INF msg_header = new TECB_MESSAGE_HEARD_INF();
                            msg_header.BeginLaunch = 1;//BEGIN_LAUNCH;
                            msg_header.ID = 0xFEFAFEFD;
                            msg_header.Length = (uint)Len_TECB_COMMAND_SYSTEMTIME;
                            msg_header.Type = 0x1050;

                            dataPtr = Marshal.AllocHGlobal(Len_TECB_MESSAGE_HEARD_INF);
                            Marshal.StructureToPtr(msg_header, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TECB_MESSAGE_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);

                            dataPtr = Marshal.AllocHGlobal(Len_TECB_COMMAND_SYSTEMTIME);
                            Marshal.StructureToPtr(datetime, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, Len_TECB_MESSAGE_HEARD_INF, Len_TECB_COMMAND_SYSTEMTIME);
                            Marshal.FreeHGlobal(dataPtr);
                        }
                        break;
                    case CommandType.PCRemoteContorlMetaCmd:
                        {
                            // Frame layout is a header (ID 0xFEFAFEFD, Type 0x1195), a
                            // TECB_COMMAND_REMOTECTRL_INF with DataType 1, then a
                            // REMOTE_CONTROL_METACMD copied from cmd.IntPtrData.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + Len_TECB_COMMAND_REMOTECTRL_INF + Len_TREMOTE_CONTROL_METACMD;
                            bytes = new Byte[nDatasize];
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFAFEFD;

                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x1195;
                            cmdHead.Length = (uint)(Len_TECB_COMMAND_REMOTECTRL_INF + Len_TREMOTE_CONTROL_METACMD);
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);

                            TECB_COMMAND_REMOTECTRL_INF remote_control = (TECB_COMMAND_REMOTECTRL_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, Len_TSOCKET_COMMAND_HEARD_INF), typeof(TECB_COMMAND_REMOTECTRL_INF));
                            remote_control.DataType = 1;
                            remote_control.Verify1 = 0x11223344;
                            remote_control.Verify2 = 0xFFEEDDCC;
                            remote_control.Length = (ushort)Len_TREMOTE_CONTROL_METACMD;

                            dataPtr = Marshal.AllocHGlobal(Len_TECB_COMMAND_REMOTECTRL_INF);
                            Marshal.StructureToPtr(remote_control, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, Len_TSOCKET_COMMAND_HEARD_INF, Len_TECB_COMMAND_REMOTECTRL_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            //array에 structure memory 할당.
                            Marshal.Copy(cmd.IntPtrData, bytes, Len_TSOCKET_COMMAND_HEARD_INF + Len_TECB_COMMAND_REMOTECTRL_INF, Len_TREMOTE_CONTROL_METACMD);
                            // This method frees cmd.IntPtrData. The caller must allocate it with
                            // AllocHGlobal, must not free it itself, and must not reuse it after
                            // sending.
                            Marshal.FreeHGlobal(cmd.IntPtrData);
                        }
                        break;
                    case CommandType.PCRequestResponse:
                        {
                            // Header-only request (ID 0xFEFCFEFC, Type 0x91) with a Length of 16,
                            // followed by 16 zero bytes.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + 16;
                            bytes = new Byte[nDatasize];
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFCFEFC;
                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x91;
                            cmdHead.Length = 16;
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                        }
                        break;
                    case CommandType.PCRequestBootStartInfo:
                        {
                            // Same shape as PCRequestResponse but with Type 0x92: a header plus 16
                            // zero bytes.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + 16;
                            bytes = new Byte[nDatasize];
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFCFEFC;
                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x92;
                            cmdHead.Length = 16;
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                        }
                        break;

                    case CommandType.PCRestoreParameter:
                        {
                            // Frame layout is a header (ID 0xFEFAFEFA, Type 0x3) followed by a
                            // TSOCKET_MESSAGE_UHAAPP_PARA_INF copied from cmd.IntPtrData. The
                            // receive side handles this Type as
                            // IntPtrTSOCKET_MESSAGE_UHAAPP_PARA_INF.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + Len_TSOCKET_MESSAGE_UHAAPP_PARA_INF;
                            bytes = new Byte[nDatasize];
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFAFEFA;
                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x3;
                            cmdHead.Length = (uint)(Len_TSOCKET_MESSAGE_UHAAPP_PARA_INF);
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            //array에 structure memory 할당.
                            Marshal.Copy(cmd.IntPtrData, bytes, Len_TSOCKET_COMMAND_HEARD_INF, Len_TSOCKET_MESSAGE_UHAAPP_PARA_INF);
                            // As with the meta-command case, this takes ownership of
                            // cmd.IntPtrData and frees it.
                            Marshal.FreeHGlobal(cmd.IntPtrData);
                        }
                        break;

                    case CommandType.PCRequestDeviceStatus:
                        {
                            // Requests device status with Type 0x0072, the same Type the receive
                            // loop dispatches as IntPtrTSOCKET_MESSAGE_DEVICE_STATUS_INF. The body
                            // is all zeros.
                            nDatasize = Len_TSOCKET_COMMAND_HEARD_INF + Len_TSOCKET_MESSAGE_DEVICE_STATUS_INF;
                            bytes = Enumerable.Repeat((byte)0, nDatasize).ToArray();
                            TSOCKET_COMMAND_HEARD_INF cmdHead = (TSOCKET_COMMAND_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_COMMAND_HEARD_INF));
                            cmdHead.ID = 0xFEFAFEFA;
                            cmdHead.BeginLaunch = 1;
                            cmdHead.Type = 0x0072;
                            cmdHead.Length = (uint)Len_TSOCKET_MESSAGE_DEVICE_STATUS_INF;
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.StructureToPtr(cmdHead, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_COMMAND_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            //array에 structure memory 할당.
                            TSOCKET_MESSAGE_DEVICE_STATUS_INF msg = (TSOCKET_MESSAGE_DEVICE_STATUS_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, Len_TSOCKET_COMMAND_HEARD_INF), typeof(TSOCKET_MESSAGE_DEVICE_STATUS_INF));
                            // The body struct is read from the zeroed array and written back, so
                            // the request body stays all zero.
                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_MESSAGE_DEVICE_STATUS_INF);
                            Marshal.StructureToPtr(msg, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, Len_TSOCKET_COMMAND_HEARD_INF, Len_TSOCKET_MESSAGE_DEVICE_STATUS_INF);
                            Marshal.FreeHGlobal(dataPtr);
                        }
                        break;
                    case CommandType.Message:
                        {
                            // Frame layout is a TSOCKET_MESSAGE_HEARD_INF (ID 0xFEFAFEFA, Type
                            // 0x0020), a string header, then the encoded text. Example: a 2-byte
                            // text makes Length equal to the string header size plus 2.
                            byte[] text = Encoding.Default.GetBytes(cmd.MetaData);
                            nDatasize = Len_TSOCKET_MESSAGE_HEARD_INF + Len_TSOCKET_MESSAGE_STRING_HEARD_INF + text.Length;

                            bytes = new Byte[nDatasize];
                            TSOCKET_MESSAGE_HEARD_INF msg_header = (TSOCKET_MESSAGE_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, 0), typeof(TSOCKET_MESSAGE_HEARD_INF));
                            msg_header.ID = 0xFEFAFEFA;
                            msg_header.BeginLaunch = 1;//BEGIN_LAUNCH;
                            msg_header.Type = 0x0020;
                            msg_header.Length = (uint)(Len_TSOCKET_MESSAGE_STRING_HEARD_INF + text.Length);

                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_MESSAGE_HEARD_INF);
                            Marshal.StructureToPtr(msg_header, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, 0, Len_TSOCKET_MESSAGE_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);


                            TSOCKET_MESSAGE_STRING_HEARD_INF msg = (TSOCKET_MESSAGE_STRING_HEARD_INF)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(bytes, Len_TSOCKET_MESSAGE_HEARD_INF), typeof(TSOCKET_MESSAGE_STRING_HEARD_INF));
                            // String Type 1 is sent here. The receive side only gathers string
                            // Type 0 as text.
                            msg.Type = 0x01;
                            msg.Icon = 0;
                            msg.Length = (ushort)text.Length;
                            msg.TextLcdCmd = 1;

                            dataPtr = Marshal.AllocHGlobal(Len_TSOCKET_MESSAGE_STRING_HEARD_INF);
                            Marshal.StructureToPtr(msg, dataPtr, true);
                            Marshal.Copy(dataPtr, bytes, Len_TSOCKET_MESSAGE_HEARD_INF, Len_TSOCKET_MESSAGE_STRING_HEARD_INF);
                            Marshal.FreeHGlobal(dataPtr);
                            Array.Copy(text, 0, bytes, Len_TSOCKET_MESSAGE_HEARD_INF + Len_TSOCKET_MESSAGE_STRING_HEARD_INF, text.Length);
                        }//case CommandType.Message:
                        break;
                }//switch (cmd.CommandType)

                // Only types that built a frame are written. Write then Flush push the whole frame
                // while the semaphore is still held.
                if (bytes != null)
                {
                    networkStream.Write(bytes, 0, nDatasize);
                    networkStream.Flush();
                    result = true;
                }
                // The semaphore is released on both the normal path and the exception path, so a
                // failed send does not block later sends.
                semaphor.Release();
                return result;
            }
            catch (Exception)
            {
                semaphor.Release();
                return false;
            }
        }
        /// <summary>
        /// To Send command to client
        /// </summary>
        /// <param name="cmd">Command</param>
        public void SendCommand(Command cmd)
        {
            // Each call gets its own BackgroundWorker. semaphor keeps frames whole, but commands
            // sent close together can go out in a different order than they were sent.
            if (socket != null && socket.Connected == true)
            {
                BackgroundWorker bwSender = new BackgroundWorker();
                bwSender.DoWork += new DoWorkEventHandler(bwSender_DoWork);
                bwSender.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwSender_RunWorkerCompleted);
                bwSender.RunWorkerAsync(cmd);
            }
            else
            {
                // With no connected socket, failure is reported at once on the caller's thread,
                // without any attempt to send.
                OnCommandFailed(new ClientEventArgs(socket));
            }
        }
        #endregion
        #region Misc
        /// <summary>
        /// To disconnect from server
        /// </summary>
        public bool Disconnect()
        {
            // Shuts down both directions and closes the socket. It returns false only if Shutdown
            // or Close throws, and true when there is no socket.
            bool retValue;
            if (socket != null && socket.Connected == true)
            {
                try
                {
                    // Shutdown before Close lets pending data flush. It also makes the blocked
                    // Read in StartReceive fail, which ends that loop.
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                    retValue = true;
                }
                catch
                {
                    retValue = false;
                }
            }
            else if (socket != null)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                    retValue = true;
                }
                catch
                {
                    retValue = false;
                }
            }
            else
            {
                return true;
            }
            return retValue;
        }
        #endregion
        #region Worker Complete Jobs and event raisers
        /// <summary>
        /// RunWorkerComplete of Sender -- Raises CommandSent Or CommandFailed Event
        /// </summary>
        /// <param name="sender">object Sender</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void bwSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is tested before e.Result on purpose, because reading Result after the
            // DoWork handler threw would throw itself. A false result, an error or a cancel all
            // raise CommandFailed.
            if (e.Cancelled == false && e.Error == null && (bool)e.Result == true)
            {
                OnCommandSent(new EventArgs());
            }
            else
            {
                OnCommandFailed(new ClientEventArgs(socket));
            }
            ((BackgroundWorker)sender).Dispose();
            // A full garbage collection is forced after every send completes, on the thread that
            // raises the completion event.
            GC.Collect();
        }
        /// <summary>
        /// DoWork of Sender -- Sends Command to corrosponding client.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DoWorkEventArgs with Command Object</param>
        private void bwSender_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. The bool from SendCommandToClient becomes e.Result for
            // the completion handler.
            Command cmd = (Command)e.Argument;
            e.Result = SendCommandToClient(cmd);
        }
        /// <summary>
        /// CommandReceived Event
        /// </summary>
        public event CommandReceivedEventHandler CommandReceived;
        /// <summary>
        /// Raise CommandReceived
        /// </summary>
        /// <param name="e">CommandEventArgs</param>
        protected virtual void OnCommandReceived(CommandEventArgs e) { if (CommandReceived != null) { CommandReceived(this, e); } }
        /// <summary>
        /// CommandSent Event
        /// </summary>
        public event CommandSentEventHandler CommandSent;
        /// <summary>
        /// Raise CommandSent
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected virtual void OnCommandSent(EventArgs e) { if (CommandSent != null) { CommandSent(this, e); } }
        /// <summary>
        /// CommandFailed Event
        /// </summary>
        public event CommandSendingFailedEventHandler CommandFailed;
        /// <summary>
        /// Raise CommandFailed
        /// </summary>
        /// <param name="e">ClientEventArgs</param>
        protected virtual void OnCommandFailed(ClientEventArgs e) { if (CommandFailed != null) { CommandFailed(this, e); } }
        /// <summary>
        /// Disconnect Event
        /// </summary>
        public event DisconnectedEventHandler Disconnected;
        /// <summary>
        /// Raise Disconnect 
        /// </summary>
        /// <param name="e">ClientEventArgs</param>
        protected virtual void OnDisconnected(ClientEventArgs e) { if (Disconnected != null) { Disconnected(this, e); } }
        /// <summary>
        /// Time Outed Event
        /// </summary>
        public event TimeoutedEventHandler Timeouted;
        /// <summary>
        /// Raise Time Outed 
        /// </summary>
        /// <param name="e">ClientEventArgs</param>
        protected virtual void OnTimeouted(ClientEventArgs e) { if (Timeouted != null) { Timeouted(this, e); } }
        #endregion
        #region Unicode
        /// <summary>
        /// Endian Converter
        /// </summary>
        /// <param name="x">Endian Value</param>
        /// <returns>Converted Endian Value</returns>
        public uint swapEndianness(uint x)
        {
            // Reverses the byte order of a 32-bit value. Example: 0x11223344 becomes 0x44332211.
            return (
            ((x & 0x000000ff) << 24) +
            ((x & 0x0000ff00) << 8) +
            ((x & 0x00ff0000) >> 8) +
            ((x & 0xff000000) >> 24)
            );
        }

        /// <summary>
        /// True when nLength bytes from nStart lie inside buffer. The sum is computed as long, so a
        /// large Length read from a header cannot wrap. Example: length 100, start 90, length 16
        /// gives 106 &gt; 100, so false.
        /// </summary>
        private static bool WithinBuffer(byte[] buffer, int nStart, long nLength)
        {
            return nStart >= 0 && nLength >= 0 && nStart + nLength <= buffer.Length;
        }

        /// <summary>
        /// Convert A Byte array to string
        /// </summary>
        /// <param name="ba">Byte Array</param>
        /// <returns>String Value of the array</returns>
        public static string ByteArrayToString(byte[] ba, int nStart, int nLength)
        {
            // Copies the range out first. A range past the end of ba throws
            // IndexOutOfRangeException.
            byte[] ba1 = new byte[nLength];
            int i;

            for (i = 0; i < nLength; i++)
                ba1[i] = ba[nStart + i];
            StringBuilder hex = new StringBuilder(ba1.Length * 2);
            // Each byte becomes two lowercase hex digits and a space. Example: 0x0A, 0xFF gives
            // "0a ff ", with a trailing space.
            foreach (byte b in ba1)
                hex.AppendFormat("{0:x2} ", b);

            return (hex.ToString());
        }


        #endregion

    }
}
