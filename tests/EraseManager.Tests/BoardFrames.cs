/*
 * Builds the byte frames a board would send to the server under test, and provides helpers to pick
 * a port and connect. Every frame is a 24-byte little-endian header followed by its payload. The
 * header holds a fixed marker, four zero bytes, serial index 0, the payload length, the message
 * type and a zero CRC. Text, Status, Summary and ClientInfo each fill a payload at fixed offsets
 * and pass it through Frame. The server is started elsewhere only after FreePort picks the port,
 * which is why Connect retries.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EraseManager.Tests
{
    /// <summary>
    /// A board's side of the TCP protocol: frames with the 24-byte ECB header, and a MyServer
    /// listening on 127.0.0.1 at a free port.
    /// </summary>
    static class BoardFrames
    {
        public static int FreePort()
        {
            // Port 0 lets the operating system choose a free port. The port is read back and the
            // listener stopped so that the server can bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>A board connecting to a server whose listener starts in the background.</summary>
        public static TcpClient Connect(int port)
        {
            for (int i = 0; ; i++)
            {
                // Retries every 100 ms while the connection is refused. The failure at i = 51 is
                // rethrown, about five seconds in.
                try { return new TcpClient("127.0.0.1", port); }
                catch (SocketException) { if (i > 50) throw; Thread.Sleep(100); }
            }
        }

        public static byte[] Frame(uint type, byte[] payload)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0xFEFAFEFDu);
            w.Write(new byte[4]);          // BeginLaunch 0, SenseCode
            w.Write(0u);                   // SerialIndex
            // This is the payload length only. A 3-byte payload gives 24 + 3 = 27 bytes on the
            // wire.
            w.Write((uint)payload.Length);
            w.Write(type);
            w.Write(0u);                   // CRC32
            w.Write(payload);
            return ms.ToArray();
        }

        public static byte[] Text(string line)
        {
            // ASCII encoding turns any non-ASCII character into '?'.
            return Frame(0x1020, Encoding.ASCII.GetBytes(line));
        }

        /// <summary>TECB_MESSAGE_DC_DEVICE_STATUS_INF</summary>
        public static byte[] Status(byte slot, byte statusType, byte eraseType, ulong capacity, ulong xfer)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(slot);
            w.Write(statusType);
            w.Write(eraseType);
            w.Write((byte)0);              // IsIdeDevice
            w.Write((byte)1);              // IsSataDevice
            // The five single bytes plus three padding bytes put capacity at offset 8 and xfer at
            // offset 16, for a 24-byte payload.
            w.Write(new byte[3]);
            w.Write(capacity);
            w.Write(xfer);
            return Frame(0x1093, ms.ToArray());
        }

        /// <summary>TECB_MESSAGE_DC_DEVICE_SUMMARY_INF</summary>
        public static byte[] Summary(byte slot, string model, string serial, string firmware, ulong sectors)
        {
            // The payload is zero everywhere it is not written. Each string must end before the
            // next offset: 28 bytes for the model, 8 for the firmware and 36 for the serial. A
            // copy running past byte 104 throws.
            byte[] p = new byte[104];
            p[0] = slot;
            Encoding.ASCII.GetBytes("ATA").CopyTo(p, 4);
            Encoding.ASCII.GetBytes(model).CopyTo(p, 16);
            Encoding.ASCII.GetBytes(firmware).CopyTo(p, 44);
            Encoding.ASCII.GetBytes(serial).CopyTo(p, 52);
            BitConverter.GetBytes(sectors).CopyTo(p, 88);
            BitConverter.GetBytes(512u).CopyTo(p, 96);
            return Frame(0x1091, p);
        }

        /// <summary>TECB_MESSAGE_CLIENT_INF</summary>
        public static byte[] ClientInfo(string name)
        {
            // The name must fit in the 16 bytes before the ushort at offset 16. The six address
            // bytes go at offset 20, and the rest of the 72 bytes stay zero.
            byte[] p = new byte[72];
            Encoding.ASCII.GetBytes(name).CopyTo(p, 0);
            BitConverter.GetBytes((ushort)1).CopyTo(p, 16);
            new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 }.CopyTo(p, 20);
            return Frame(0x1003, p);
        }
    }
}
