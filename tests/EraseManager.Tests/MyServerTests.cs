/*
 * Tests MyServer, the TCP command server that boards connect to, from the board's end of a
 * loopback socket opened with BoardFrames. Each test gets a fresh server on a free port with one
 * board already connected. The constructor feeds every server event into one BlockingCollection,
 * so Next returns decoded results in arrival order. Read and ReadTimeFrame consume what the server
 * sends to the board. The tests cover the greeting and time frame sent on connect, and the parsing
 * of binary and text frames, including frames packed together or split across reads. They also
 * cover outgoing command encoding and upkeep of the client list.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using LanbeTra;
using Milatix.CommandServer;
using Xunit;

namespace EraseManager.Tests
{
    public class MyServerTests : IDisposable
    {
        MyServer server = new MyServer();
        /// <summary>
        /// The port is free when the test is built. StartFailsWhenThePortIsTaken reuses it to hit
        /// an occupied port.
        /// </summary>
        int port = BoardFrames.FreePort();
        TcpClient board;
        /// <summary>
        /// Event handlers run on the server's threads; the blocking queue hands their results to
        /// the test thread.
        /// </summary>
        BlockingCollection<object> received = new BlockingCollection<object>();
        ManualResetEventSlim created = new ManualResetEventSlim();

        public MyServerTests()
        {
            server.OnCreateClient += (s, e) => created.Set();
            server.OnReceivedMessageClient += (s, e) => received.Add(((Command)s).MetaData);
            server.OnReceivedIntPtrClient += (s, e) => received.Add(Decode((Command)s));
            server.OnReceivedUnknowClient += (s, e) => received.Add(((Command)s).MetaData);
            Assert.True(server.Start("127.0.0.1", "", port));
            // The server starts before the board connects, so OnCreateClient fires for this
            // connection.
            board = BoardFrames.Connect(port);
        }

        public void Dispose()
        {
            server.DisconnectServer();
            board.Close();
        }

        // The pointer is valid only inside the handler, so the structure is read there.
        static object Decode(Command cmd)
        {
            // Each pointer-carrying command type maps to its own structure. Any other type comes
            // back as its CommandType value.
            switch (cmd.CommandType)
            {
                case CommandType.IntPtrTECB_MESSAGE_CLIENT_INF:
                    return Marshal.PtrToStructure(cmd.IntPtrData, typeof(TECB_MESSAGE_CLIENT_INF));
                case CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_SUMMARY_INF:
                    return Marshal.PtrToStructure(cmd.IntPtrData, typeof(TECB_MESSAGE_DC_DEVICE_SUMMARY_INF));
                case CommandType.IntPtrTECB_MESSAGE_DC_DEVICE_STATUS_INF:
                    return Marshal.PtrToStructure(cmd.IntPtrData, typeof(TECB_MESSAGE_DC_DEVICE_STATUS_INF));
                case CommandType.IntPtrTECB_COMMAND_SYSTEMTIME:
                    return Marshal.ReadInt16(cmd.IntPtrData);   // the year
            }
            return cmd.CommandType;
        }

        object Next()
        {
            object o;
            // Waits up to five seconds for the next event; a timeout fails with this message
            // instead of hanging.
            Assert.True(received.TryTake(out o, 5000), "nothing received");
            return o;
        }

        byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            // A read blocked longer than five seconds throws, which fails the test.
            board.ReceiveTimeout = 5000;
            int n = 0;
            while (n < count) n += board.GetStream().Read(buffer, n, count - n);
            return buffer;
        }

        /// <summary>Skips the handshake text; returns the date/time frame after its ID.</summary>
        byte[] ReadTimeFrame()
        {
            byte[] magic = BitConverter.GetBytes(0xFEFAFEFDu);
            // Matches one byte at a time and restarts from zero on a mismatch. None of the ID's
            // bytes is ASCII, so the text bytes never begin a false partial match.
            for (int matched = 0; matched < 4; )
            {
                matched = Read(1)[0] == magic[matched] ? matched + 1 : 0;   // the text before it is ASCII
            }
            // The 36 bytes after the ID hold the Type at offset 12 and the SYSTEMTIME fields from
            // offset 20.
            return Read(36);
        }

        [Fact]
        public void BoardConnectsAndGetsTheHandshakeText()
        {
            Assert.True(created.Wait(5000));
            // Only the first five bytes are checked; the rest of the text is left unread.
            Assert.StartsWith("IMCR;", Encoding.ASCII.GetString(Read(5)));
        }

        [Fact]
        public void BoardGetsThePcLocalTimeAfterTheHandshake()
        {
            byte[] frame = ReadTimeFrame();
            Assert.Equal(0x1050u, BitConverter.ToUInt32(frame, 12));   // Type
            // SYSTEMTIME: year, month, day of week, day, hour, minute, second, ms
            Func<int, int> w = i => BitConverter.ToUInt16(frame, 20 + 2 * i);
            DateTime sent = new DateTime(w(0), w(1), w(3), w(4), w(5), w(6), w(7));
            // Allows up to five seconds between the server stamping the frame and this check, and
            // one second the other way.
            Assert.InRange((DateTime.Now - sent).TotalSeconds, -1, 5);
        }

        [Fact]
        public void BoardFramesRaiseCommandsWithDecodedValues()
        {
            NetworkStream s = board.GetStream();
            s.Write(BoardFrames.ClientInfo("ECB-07"), 0, 24 + 72);
            var client = (TECB_MESSAGE_CLIENT_INF)Next();
            Assert.Equal("ECB-07", Encoding.ASCII.GetString(client.Descriptor).TrimEnd('\0'));
            Assert.Equal(0x55, client.MacAddress[5]);

            byte[] summary = BoardFrames.Summary(3, "ST3500412AS", "5VM1ABCD", "CC38", 976773168);
            byte[] status = BoardFrames.Status(3, 2, 1, 976773168, 1000);
            byte[] both = new byte[summary.Length + status.Length];
            summary.CopyTo(both, 0);
            status.CopyTo(both, summary.Length);
            s.Write(both, 0, both.Length);   // two frames in one read are both parsed
            // Next returns events in order, so the summary must come before the status.
            var device = (TECB_MESSAGE_DC_DEVICE_SUMMARY_INF)Next();
            Assert.Equal(3, device.DcDeviceID);
            Assert.Equal("ST3500412AS", Encoding.ASCII.GetString(device.ModelName).TrimEnd('\0'));
            Assert.Equal(976773168UL, device.PhyCapacity);
            var state = (TECB_MESSAGE_DC_DEVICE_STATUS_INF)Next();
            Assert.Equal(2, state.StatusType);
            Assert.Equal(1000UL, state.TotalXferLba);

            byte[] text = BoardFrames.Text("AM(0)(5)STARTTASK\r\n");
            s.Write(text, 0, text.Length);
            // Text frames arrive through OnReceivedMessageClient as the string, with its line
            // ending kept.
            Assert.Equal("AM(0)(5)STARTTASK\r\n", Next());
        }

        [Fact]
        public void UnknownFrameTypeIsSkippedWhole()
        {
            byte[] unknown = BoardFrames.Frame(0x1234, new byte[] { 0xAB, 0xCD });
            byte[] text = BoardFrames.Text("AS(0)(1)\r\n");
            byte[] both = new byte[unknown.Length + text.Length];
            unknown.CopyTo(both, 0);
            text.CopyTo(both, unknown.Length);
            board.GetStream().Write(both, 0, both.Length);
            object o = Next();
            // The server may report the unknown frame as a string starting with its type in hex.
            // The test accepts that one extra event but does not require it.
            if (o is string && ((string)o).StartsWith("1234:"))
            {
                o = Next();   // reported as unknown together with the bytes after it
            }
            // Either way the text frame after it must come through intact, which shows the unknown
            // frame was skipped by its length.
            Assert.Equal("AS(0)(1)\r\n", o);
        }

        [Fact]
        public void FrameSplitAcrossTwoReadsIsParsedWhole()
        {
            byte[] status = BoardFrames.Status(3, 2, 1, 976773168, 1000);
            // NoDelay turns off Nagle batching, so the first 30 bytes go out in a segment of their
            // own.
            board.NoDelay = true;
            board.GetStream().Write(status, 0, status.Length);
            Next();   // the server is reading
            board.GetStream().Write(status, 0, 30);
            Thread.Sleep(300);   // the server reads the first part alone
            board.GetStream().Write(status, 30, status.Length - 30);
            // The 30-byte head and the rest are joined back into one status frame.
            Assert.Equal(1000UL, ((TECB_MESSAGE_DC_DEVICE_STATUS_INF)Next()).TotalXferLba);
        }

        [Fact]
        public void TimeFrameIsReadFromItsDataAndTheFrameAfterItToo()
        {
            byte[] time = BoardFrames.Frame(0x1050, new byte[] { 0xE8, 0x07, 5, 0, 3, 0, 15, 0, 12, 0, 30, 0, 0, 0, 0, 0 });   // 2024-05-15 12:30
            byte[] both = time.Concat(BoardFrames.Text("AS(0)(1)\r\n")).ToArray();
            board.GetStream().Write(both, 0, both.Length);
            // Decode reads only the first 16-bit word of the time data, so the year comes back as
            // a short.
            Assert.Equal((short)2024, Next());
            // The text frame packed behind the time frame is still parsed.
            Assert.Equal("AS(0)(1)\r\n", Next());
        }

        [Fact]
        public void CommandsToABoardCountTheirTextInBytesAndSendNothingUnset()
        {
            // Consumes the greeting and the time frame, so the next bytes read belong to the
            // command.
            ReadTimeFrame();
            Command message = new Command(CommandType.Message, IPAddress.Loopback);
            message.MetaData = "Grüße";
            // Lengths are counted in Encoding.Default bytes, which can differ from the character
            // count for letters such as ü and ß.
            byte[] text = Encoding.Default.GetBytes(message.MetaData);
            server.SendCommandToTarget(message);
            byte[] head = Read(36);
            // The frame Length counts 12 bytes plus the text, and the text itself follows the
            // 36-byte head.
            Assert.Equal(12 + text.Length, BitConverter.ToInt32(head, 12));   // frame Length
            Assert.Equal(text.Length, BitConverter.ToUInt16(head, 28));       // text Length
            Assert.Equal(message.MetaData, Encoding.Default.GetString(Read(text.Length)));

            server.SendCommandToTarget(new Command(CommandType.PCRequestResponse, IPAddress.Loopback));
            // A command with no data still goes out as 40 bytes, and its 16 bytes from offset 24
            // are all zero.
            byte[] request = Read(40);
            Assert.Equal(0x91u, BitConverter.ToUInt32(request, 16));
            Assert.Equal(new byte[16], request.Skip(24).ToArray());
        }

        [Fact]
        public void ClosedConnectionIsRemovedButNotABoardThatReconnectedFromTheSameAddress()
        {
            Read(5);   // listed and greeted
            TcpClient again = BoardFrames.Connect(port);
            again.ReceiveTimeout = 5000;
            again.GetStream().Read(new byte[1], 0, 1);   // listed in place of the old connection
            board.Client.Shutdown(SocketShutdown.Send);   // the old connection ends after that
            Thread.Sleep(1000);
            // Only the reconnected board is still listed: closing the old connection did not
            // remove the new entry from the same address.
            Assert.Single(server.clients);
            again.Client.Shutdown(SocketShutdown.Send);   // the board closes its end
            // Polls for up to five seconds until the server drops the client whose board closed
            // its end.
            Assert.True(SpinWait.SpinUntil(() => server.clients.Count == 0, 5000));
            again.Close();
        }

        [Fact]
        public void StartFailsWhenThePortIsTaken()
        {
            // The fixture's server already listens on this port, so a second Start returns false
            // instead of throwing.
            Assert.False(new MyServer().Start("127.0.0.1", "", port));
        }
    }
}
