/*
 * Runs a TCP command server: Start binds a listening socket and a BackgroundWorker that accepts
 * connections, wraps each socket in a ClientManager and keeps it in the shared clients list, keyed
 * by remote IP. ClientManager events are routed through private handlers, which update the list
 * and raise this class's public events. The constructor pairs each local IPv4 address with its
 * adapter MAC through WMI. Sequences that look up an index and then change the list run under
 * lock(this), and single list accesses run under lock(clients). Walks that call into clients use a
 * copied array, so no list lock is held while a client acts.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Milatix.CommandServer;
using System.Management;

namespace LanbeTra
{
    public class MyServer
    {
        // =================================================================
        public List<ClientManager> clients = null;
        /// <summary>
        /// Created in Start; its DoWork handler is StartToListen, which owns the blocking Accept
        /// loop.
        /// </summary>
        public BackgroundWorker bwListener = null;

        /// <summary>
        /// Bound in Start and closed in DisconnectServer; closing it is what unblocks the pending
        /// Accept.
        /// </summary>
        public Socket listenerSocket;
        public IPAddress Server_IPAddress;
        public int ServerPort;
        public String ServerHostName;
        public String ServerIP;
        public String ServerMAC;
        /// <summary>
        /// Loop condition for StartToListen; true from construction until Start succeeds, and set
        /// true again by a failed Start or by DisconnectServer.
        /// </summary>
        bool bDisconnectServer = true;
        /// <summary>
        /// Number of filled entries in m_ServerIP and m_ServerMAC; both arrays get 8 slots in the
        /// constructor, and slots at or past this count stay null.
        /// </summary>
        int m_IP4_Count = 0;
        string[] m_ServerIP = null;
        string[] m_ServerMAC = null;

        //------------------------------------------------------------------

        //=================================================================
        public event EventHandler OnCreateClient;
        /// <summary>
        /// Each event is raised by the public method of the same name below; the sender is a
        /// ClientManager for client lifecycle events and a Command for received-data events.
        /// </summary>
        public event EventHandler OnRemoveClient;
        public event EventHandler OnTimeoutClient;
        public event EventHandler OnSendCommandFaild;
        public event EventHandler OnReceivedUnknowClient;
        public event EventHandler OnReceivedMessageClient;
        public event EventHandler OnReceivedIntPtrClient;

        //=================================================================
        public void CreateClient(object sender, EventArgs e)
        {
            // Raises only when a handler is attached; CreateNewClientManager passes the new
            // ClientManager as sender and null args.
            if (OnCreateClient != null)
            {
                OnCreateClient(sender, e);
            }
        }

        public void RemoveClient(object sender, EventArgs e)
        {
            if (OnRemoveClient != null)
            {
                OnRemoveClient(sender, e);
            }
        }

        public void SendCommandFaild(object sender, EventArgs e)
        {
            if (OnSendCommandFaild != null)
            {
                OnSendCommandFaild(sender, e);
            }
        }

        public void TimeoutClient(object sender, EventArgs e)
        {
            if (OnTimeoutClient != null)
            {
                OnTimeoutClient(sender, e);
            }
        }

        public void ReceivedUnknowClient(object sender, EventArgs e)
        {
            if (OnReceivedUnknowClient != null)
            {
                OnReceivedUnknowClient(sender, e);
            }
        }

        public void ReceivedMessageClient(object sender, EventArgs e)
        {
            if (OnReceivedMessageClient != null)
            {
                OnReceivedMessageClient(sender, e);
            }
        }

        public void ReceivedIntPtrClient(object sender, EventArgs e)
        {
            if (OnReceivedIntPtrClient != null)
            {
                OnReceivedIntPtrClient(sender, e);
            }
        }
        //------------------------------------------------------------------
        public IPAddress GetServerIP()
        {
            // Holds the address parsed in Start: null before Start, IPAddress.None after a failed
            // Start.
            return Server_IPAddress;
        }
        //-----------------------------------------
        public int IP4_Count
        {
            get
            {
                return m_IP4_Count;
            }

        }

        //-----------------------------------------
        public string GetServerIP(int nIdx)
        {
            // Accepts indices 0 to 7, the array length, so an index at or above IP4_Count but
            // below 8 also returns null, from an unfilled slot.
            if ((m_ServerIP != null) && (nIdx >= 0) && (nIdx <= m_ServerIP.Length - 1))
            {
                return m_ServerIP[nIdx];
            }
            return null;
        }

        public string GetServerMAC(int nIdx)
        {
            if ((m_ServerMAC != null) && (nIdx >= 0) && (nIdx <= m_ServerMAC.Length - 1))
            {
                return m_ServerMAC[nIdx];
            }
            return null;
        }
        //-----------------------------------------
        public MyServer()
        {
            bDisconnectServer = true;
            ServerIP = "";
            ServerMAC = "";
            m_IP4_Count = 0;
            m_ServerIP = new string[8];
            m_ServerMAC = new string[8];
            // Runs DNS and WMI lookups synchronously, so constructing the server can take
            // noticeable time.
            ServerHostName = Dns.GetHostName();

            IPHostEntry IPEntry = Dns.GetHostEntry(ServerHostName);
            int i, j;
            String strIP = "";
            String strMAC = "";
            for (i = 0; i <= IPEntry.AddressList.Length - 1; i++)
            {
                // Only IPv4 (InterNetwork) entries pass, so the link-local test never rejects
                // anything here.
                if ((IPEntry.AddressList[i].IsIPv6LinkLocal == false) && (IPEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork))
                {
                    strIP = "" + IPEntry.AddressList[i];

                    
                    // WMI is queried once for every IPv4 address; any exception is swallowed, and
                    // that address is then left out of the lists.
                    try
                    {
                        ManagementClass mgmt = new ManagementClass("Win32_NetworkAdapterConfiguration");
                        ManagementObjectCollection objCol = mgmt.GetInstances();
                        foreach (ManagementObject obj in objCol)
                        {
                            // WMI gives IPEnabled as a boolean, so its string form is compared
                            // with "True".
                            if (obj["IPEnabled"].ToString() == "True")
                            {
                                strMAC = obj["MacAddress"].ToString();
                                String[] ipaddresses = (String[])(obj["IPAddress"]);
                                for (j = 0; j < ipaddresses.Length; j++)
                                {
                                    // An exact string match between the DNS address and one of the
                                    // adapter's addresses stores the pair in the next free slot,
                                    // so index n of both arrays describes the same adapter.
                                    if (ipaddresses[j] == strIP)
                                    {
                                        m_ServerIP[m_IP4_Count] = strIP;
                                        m_ServerMAC[m_IP4_Count] = strMAC;
                                        m_IP4_Count++;
                                        // Ends the inner loop after the first match; the loop over
                                        // adapters still goes on.
                                        j = ipaddresses.Length;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
        }

        /// <summary>
        /// Reads the same WMI fields as the constructor but stores none of them; every exception is
        /// swallowed.
        /// </summary>
        public void Test()
        {
            try
            {
                ManagementClass mgmt = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection objCol = mgmt.GetInstances();
                foreach (ManagementObject obj in objCol)
                {
                    if (obj["IPEnabled"].ToString() == "True")
                    {
                        String strMAC = obj["MacAddress"].ToString();
                        String[] ipaddresses = (String[])(obj["IPAddress"]);
                        int nLen = ipaddresses.Length;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //-----------------------------------------
        public bool GetMacAddressByNetworkInformation()
        {
            // Result goes into ServerMAC, which stays empty when no adapter has ServerIP; before
            // Start, ServerIP is empty, so nothing matches.
            ServerMAC = "";

            try
            {
                int j;
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in adapters)
                {
                    // Adapters whose physical address renders as an empty string are skipped.
                    if (!ni.GetPhysicalAddress().ToString().Equals(""))
                    {
                        IPInterfaceProperties ipProps = ni.GetIPProperties();
                        UnicastIPAddressInformationCollection ipAddrInfo = ipProps.UnicastAddresses;
                        foreach (IPAddressInformation addr in ipAddrInfo)
                        {
                            if (addr.Address.ToString().Equals(ServerIP))
                            {
                                ServerMAC = ni.GetPhysicalAddress().ToString();
                                // PhysicalAddress renders 12 hex digits with no separators;
                                // inserting ':' at 2, 5, 8, 11 and 14 turns "001A2B3C4D5E" into
                                // "00:1A:2B:3C:4D:5E", since each insert shifts the later digits
                                // by one.
                                for (j = 1; j < 6; j++)
                                {
                                    ServerMAC = ServerMAC.Insert(3 * j - 1, ":");
                                }
                                break;
                            }
                        }
                    }

                    // Stops scanning adapters at the first match.
                    if (ServerMAC.Length > 0)
                    {
                        break;
                    }
                }
            }
            catch
            {
                // False only on an exception; a scan that finds nothing still returns true with
                // ServerMAC empty.
                return false;
            }
            return true;
        }
        //-----------------------------------------
        public bool Start(String sIP, String sMAC, int nPORT)
        {
            // Rejects null strings and negative ports; a malformed sIP makes IPAddress.Parse throw
            // before the try, so that exception reaches the caller.
            if ((sIP == null) || (sMAC == null) || (nPORT < 0))
            {
                return false;
            }

            ServerIP = sIP;
            ServerMAC = sMAC;
            ServerPort = nPORT;
            Server_IPAddress = IPAddress.Parse(ServerIP);

            try
            {
                // Cleared before the worker starts so the Accept loop's condition holds on its
                // first check.
                bDisconnectServer = false;
                clients = new List<ClientManager>();
                bwListener = new BackgroundWorker();
                bwListener.WorkerSupportsCancellation = true;
                // Handler attached and socket bound and listening before RunWorkerAsync, so the
                // worker's first Accept finds a listening socket.
                bwListener.DoWork += new DoWorkEventHandler(StartToListen);
                listenerSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listenerSocket.Bind(new IPEndPoint(Server_IPAddress, ServerPort));
                // Backlog of 200 pending connections.
                listenerSocket.Listen(200);
                listenerSocket.ReceiveTimeout = int.MaxValue;
                bwListener.RunWorkerAsync();
            }
            catch (Exception)
            {
                // On any failure the address fields and the flag are reset; clients and bwListener
                // keep the objects just created.
                bDisconnectServer = true;
                ServerIP = "";
                ServerMAC = "";
                ServerPort = 0;
                Server_IPAddress = IPAddress.None;
                return false;
            }
            return true;
        }

        private void StartToListen(object sender, DoWorkEventArgs e)
        {
            // Accept blocks the worker thread; the loop ends when Accept throws, as it does once
            // DisconnectServer closes the socket.
            try
            {
                while (!bDisconnectServer) CreateNewClientManager(listenerSocket.Accept()); //block
            }
            catch (Exception ae)
            {
                // Any exception ends the worker; the message is read but not passed on.
                String s = ae.Message; // this will catch statement that "An established connection was aborted by your host computer." 
                int nTemp = s.Length;

            }
        }

        private void CreateNewClientManager(Socket socket)
        {
            // Handlers are attached before the manager is listed, so its events always reach this
            // server.
            ClientManager mngr = new ClientManager(socket);
            mngr.CommandReceived += new CommandReceivedEventHandler(CommandReceived);
            mngr.Disconnected += new DisconnectedEventHandler(ClientDisconnected);
            mngr.CommandFailed += new CommandSendingFailedEventHandler(ClientCommandFailed);
            mngr.Timeouted += new TimeoutedEventHandler(ClientTimeouted);

            CheckForAbnormalDC(mngr); // make sure no re-connect extra connection
            lock (clients) clients.Add(mngr); // boards connect and leave on their own threads

            String sTemp = mngr.IP.ToString();

            sTemp = sTemp.Substring(sTemp.LastIndexOf(".") + 1);
            mngr.IpIndex = Int32.Parse(sTemp);

            // OnCreateClient fires before any command is sent, so handlers see the client before
            // its first traffic.
            CreateClient(mngr, null); // Create ECB
            Command cmd = new Command(CommandType.SmallBinary, mngr.IP);
            cmd.MetaData = "IMCR;YOUR_ID_HERE;YOUR_KEY_HERE;YOUR_TOKEN_HERE";
            cmd.SenderIP = Server_IPAddress;
            cmd.SenderName = "Server";
            // The 500 ms pause runs on the listener thread, so no new connection is accepted until
            // the date-time command has also been sent.
            mngr.SendCommand(cmd); //Send IMCR to ECB
            System.Threading.Thread.Sleep(500);

            Command cmdDateTime = new Command(CommandType.PCSetDateTime, mngr.IP);

            cmdDateTime.MetaData = "";
            cmdDateTime.SenderIP = Server_IPAddress;
            cmdDateTime.SenderName = "Server";

            mngr.SendCommand(cmdDateTime); //Send Date and Time to ECB
        }

        public void DisconnectServer()
        {
            // Nothing to tear down if Start never created the list.
            if (clients == null)
            {
                return;
            }
            // A copy: each disconnect removes its client from the list on the receiver thread.
            foreach (ClientManager mngr in ClientsCopy())
            {
                mngr.Disconnect();
            }
            // CancelAsync only records a request that StartToListen never reads; the loop actually
            // ends when Close(0) below makes the blocked Accept throw.
            bwListener.CancelAsync();
            bwListener.Dispose();
            listenerSocket.Close(0);
            bDisconnectServer = true;
            GC.Collect();
        }
        //-----------------------------------------
        public String GetMacAddress(String clientIp)
        {
            // The same placeholder comes back before Start and when no client has the address.
            if (clients == null)
            {
                return "XX:XX:XX:XX:XX:XX";
            }
            lock (clients)
            foreach (ClientManager mngr in clients)
            {
                // Matches on the address's string form; the first matching client wins.
                if (mngr.IP.ToString().Equals(clientIp))
                {
                    return mngr.MacAddress;
                }
            }
            return "XX:XX:XX:XX:XX:XX";
        }
        //-----------------------------------------
        public bool SetMacAddress(String clientIp, String macAddress)
        {
            bool found = false;
            if (clients == null)
            {
                return false;
            }
            // Stops at the first match; false before Start or when no client has the address.
            lock (clients)
            foreach (ClientManager mngr in clients)
            {
                if (mngr.IP.ToString().Equals(clientIp))
                {
                    mngr.MacAddress = macAddress;
                    found = true;
                    break;
                }
            }
            return found;
        }
        //-----------------------------------------
        public void CheckForAbnormalDC(ClientManager mngr)
        {
            // in some case: un-plugged line, the client will not send DC command
            // to MarkConnection for mac address running on another one
            lock (this)
            {
                // Index lookup, removal and the old manager's Disconnect happen under one
                // lock(this); RemoveClientManager takes the same lock again, which the monitor
                // allows on the same thread, and raises OnRemoveClient for the old manager.
                int index = IndexOfClient(mngr.IP);
                ClientManager old = (index != -1) ? clients[index] : null;
                RemoveClientManager(mngr.IP);
                if (old != null) old.Disconnect(); // closed once it is no longer listed
            }
        }
        //-------------------------------------------------------
        private delegate void CommandReceivedCallback(object sender, CommandEventArgs e);
        //-------------------------------------------------------
        private void ClientDisconnected(object sender, ClientEventArgs e)
        {
            // when client ECB disconnect from Server, RemoveClientManager will be called
            // (not when a new connection from the same address has taken its place)
            lock (this)
            {
                // The sender is compared by reference, so a replaced manager from the same IP does
                // not remove its successor when its own Disconnected event arrives.
                if (Array.IndexOf(ClientsCopy(), sender) != -1) RemoveClientManager(e.IP);
            }
        }

        private void ClientCommandFailed(object sender, ClientEventArgs e)
        {
            lock (this)
            {
                // Index lookup and clients[index] run under one lock(this), so a removal cannot
                // shift the index in between; the failure is reported with the listed manager as
                // sender.
                int index = IndexOfClient(e.IP);
                if (index != -1)
                {
                    SendCommandFaild(clients[index], null);
                }
            }
        }

        private void ClientTimeouted(object sender, ClientEventArgs e)
        {
            // timeout = client ecb had been crash
            // when some client ECB was crash, RemoveClientManagerByTimeout will be called 
            lock (this)
            {
                // Same reference check as ClientDisconnected, but the removal raises
                // OnTimeoutClient instead of OnRemoveClient.
                if (Array.IndexOf(ClientsCopy(), sender) != -1) RemoveClientManagerByTimeout(e.IP);
            }
        }

        private bool RemoveClientManager(IPAddress ip)
        {
            lock (this)
            {
                int index = IndexOfClient(ip);
                if (index != -1)
                {
                    // The event fires before RemoveAt, so handlers still find the client in the
                    // list.
                    RemoveClient(clients[index], null);
                    lock (clients) clients.RemoveAt(index);
                    return true;
                }
                return false;
            }
        }

        private bool RemoveClientManagerByTimeout(IPAddress ip)
        {
            lock (this)
            {
                int index = IndexOfClient(ip);
                if (index != -1)
                {
                    // As in RemoveClientManager, OnTimeoutClient is raised while the manager is
                    // still listed.
                    TimeoutClient(clients[index], null);
                    lock (clients) clients.RemoveAt(index);
                    return true;
                }
                return false;
            }
        }

        // A copy for walks that call into the clients, so the list's lock is not held meanwhile
        private ClientManager[] ClientsCopy()
        {
            // Snapshot under the list lock; later adds or removals do not affect a walk over it.
            lock (clients) return clients.ToArray();
        }

        private int IndexOfClient(IPAddress ip)
        {
            // The counter starts at -1 and is incremented before each comparison, so the first
            // element yields 0; -1 also means the list is null or has no match.
            int count = -1;
            if (clients == null)
            {
                return count;
            }
            lock (clients)
            foreach (ClientManager mngr in clients)
            {
                count++;
                if (mngr.IP.Equals(ip))
                {
                    return count;
                }
            }
            return -1;
        }
        //-------------------------------------------------------
        private void CommandReceived(object sender, CommandEventArgs e)
        {
            // Message commands go to OnReceivedMessageClient, the listed IntPtr types to
            // OnReceivedIntPtrClient, and all others to OnReceivedUnknowClient; the sender passed
            // on is the Command, not the ClientManager.
            if (e.Command.CommandType == CommandType.Message)
            {
                ReceivedMessageClient(e.Command, e);
            }
            else if ( (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_CHANNEL_LED_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_DEVICE_STATUS_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_PROCESS_MODE_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_BOARD_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_DEVICE_CAPACITY_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_APP_PARA_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_UHAAPP_PARA_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_CLIENT_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_PROCESS_INF)
            || (e.Command.CommandType == CommandType.IntPtrTSOCKET_MESSAGE_UHA_SMART_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_APP_PARA_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DC_APP_PARA_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DC_APP_PARA_PART_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_BOARD_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_CLIENT_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DEVICE_CAPACITY_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_PROCESS_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_SUMMARY_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_STATUS_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_ESTIMATED_INF)
            || (e.Command.CommandType == CommandType.IntPtrTECB_COMMAND_SYSTEMTIME)
            )
            {
                ReceivedIntPtrClient(e.Command, e);
            }
            else
            {
                ReceivedUnknowClient(e.Command, e);
            }
        }
        //-----------------------------------------
        public void SendCommandToTarget(Command cmd)
        {
            if (clients == null)
            {
                return;
            }
            // Sends to the first client whose IP equals cmd.Target; with no match, or before
            // Start, nothing is sent and nothing is reported.
            foreach (ClientManager mngr in ClientsCopy())
            {
                if (mngr.IP.Equals(cmd.Target))
                {
                    mngr.SendCommand(cmd);
                    return;
                }
            }
        }

        public bool SendCommandToTargets(Command cmd)
        {
            bool bAtLeastOneOK = false;

            if (clients != null)
            {
                // True whenever at least one client is listed; the outcome of each SendCommand is
                // not checked here.
                foreach (ClientManager mngr in ClientsCopy())
                {
                    mngr.SendCommand(cmd);
                    bAtLeastOneOK = true;
                }
            }

            return bAtLeastOneOK;
        }

        //===========================================================================
    }
}
