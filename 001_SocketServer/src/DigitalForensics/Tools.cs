/*
 * Helpers for byte buffers and sizes: copying a slice, hex text for a range or a whole hash, a
 * paged hex-and-text console dump, a native byte comparison, and conversion of byte counts into
 * decimal (1000-based) or binary (1024-based) units. The two prefix-string methods pick the
 * largest unit the value reaches and hand the division to ToBytePrefix, whose constants set the
 * unit boundaries. The ulong overloads cast to long and reuse the long versions. A property also
 * reports whether the current Windows user is in the built-in Administrators role.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace DigitalForensics
{
    public enum BytePrefixUnit
    {
        B, K, M, G, T, Ki, Mi, Gi, Ti
    }

    public static class Tools
    {
        /// <summary>
        /// Decimal unit sizes: each step multiplies by 1000, so T is 10^12 bytes; the Ki..Ti group
        /// below multiplies by 1024 instead, so Ti is 2^40.
        /// </summary>
        const long K = 1000;
        const long M = K * K;
        const long G = M * K;
        const long T = G * K;
        const long Ki = 1024;
        const long Mi = Ki * Ki;
        const long Gi = Mi * Ki;
        const long Ti = Gi * Ki;
        public static bool IsAdministrator
        {
            get
            {
                // Builds a principal from the current process's Windows identity and checks
                // membership in the built-in Administrators group; the check runs again on every
                // read and is not cached.
                return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
        /// <summary>
        /// Returns a new array holding length bytes of buffer from start; Buffer.BlockCopy throws
        /// if start plus length runs past the end of buffer, and a length of zero yields an empty
        /// array.
        /// </summary>
        public static byte[] Copy(byte[] buffer, int start, int length)
        {
            byte[] result = new byte[length];
            Buffer.BlockCopy(buffer, start, result, 0, length);
            return result;
        }
        /// <summary>
        /// Formats bytes offset through offset+length-1 as two-digit uppercase hex with single
        /// spaces between them, so {0x0A, 0xFF} gives "0A FF"; a length of 0 gives an empty string.
        /// </summary>
        public static string ToByteString(byte[] buffer, int offset, int length)
        {
            StringBuilder result = new StringBuilder();
            for (int i = offset; i < offset + length; i++)
            {
                if (i > offset)
                    result.Append(" ");
                result.AppendFormat("{0:X2}", buffer[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Same hex formatting over the whole array but with no separators, so {0x0A, 0xFF} gives
        /// "0AFF".
        /// </summary>
        public static string ToHashString(byte[] hash)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                result.AppendFormat("{0:X2}", hash[i]);
            }

            return result.ToString();
        }
        /// <summary>
        /// Divides in floating point so fractions survive, e.g. 1536 bytes in Ki gives 1.5; an enum
        /// value outside the nine listed units throws NotImplementedException.
        /// </summary>
        public static double ToBytePrefix(long bytes, BytePrefixUnit unit)
        {
            switch (unit)
            {
                case BytePrefixUnit.B:
                    return bytes;
                case BytePrefixUnit.K:
                    return bytes / (double)K;
                case BytePrefixUnit.M:
                    return bytes / (double)M;
                case BytePrefixUnit.G:
                    return bytes / (double)G;
                case BytePrefixUnit.T:
                    return bytes / (double)T;
                case BytePrefixUnit.Ki:
                    return bytes / (double)Ki;
                case BytePrefixUnit.Mi:
                    return bytes / (double)Mi;
                case BytePrefixUnit.Gi:
                    return bytes / (double)Gi;
                case BytePrefixUnit.Ti:
                    return bytes / (double)Ti;
                default:
                    throw new NotImplementedException();
            }
        }
        public static string ToDecimalPrefixString(ulong bytes)
        {
            return Tools.ToDecimalPrefixString((long)bytes);
        }
        public static string ToDecimalPrefixString(long bytes)
        {
            // The sign is dropped, so -1500 and 1500 both format as "1.50 KB".
            bytes = Math.Abs(bytes);
            // Each branch uses the largest unit the value reaches: 999 prints "999 B", 1000 prints
            // "1.00 KB", 1,500,000 prints "1.50 MB"; values of T or more stay in TB however large.
            if (bytes < K)
            {
                return String.Format("{0:0} B", Tools.ToBytePrefix(bytes, BytePrefixUnit.B));
            }
            else if (bytes < M)
            {
                return String.Format("{0:0.00} KB", Tools.ToBytePrefix(bytes, BytePrefixUnit.K));
            }
            else if (bytes < G)
            {
                return String.Format("{0:0.00} MB", Tools.ToBytePrefix(bytes, BytePrefixUnit.M));
            }
            else if (bytes < T)
            {
                return String.Format("{0:0.00} GB", Tools.ToBytePrefix(bytes, BytePrefixUnit.G));
            }
            else
            {
                return String.Format("{0:0.00} TB", Tools.ToBytePrefix(bytes, BytePrefixUnit.T));
            }
        }
        public static string ToBinaryPrefixString(ulong bytes)
        {
            return Tools.ToBinaryPrefixString((long)bytes);
        }
        public static string ToBinaryPrefixString(long bytes)
        {
            // Same scheme with 1024-based steps: 1023 prints "1023 B", 1536 prints "1.50 KiB", and
            // 1,048,576 prints "1.00 MiB".
            bytes = Math.Abs(bytes);
            if (bytes < Ki)
            {
                return String.Format("{0:0} B", Tools.ToBytePrefix(bytes, BytePrefixUnit.B));
            }
            else if (bytes < Mi)
            {
                return String.Format("{0:0.00} KiB", Tools.ToBytePrefix(bytes, BytePrefixUnit.Ki));
            }
            else if (bytes < Gi)
            {
                return String.Format("{0:0.00} MiB", Tools.ToBytePrefix(bytes, BytePrefixUnit.Mi));
            }
            else if (bytes < Ti)
            {
                return String.Format("{0:0.00} GiB", Tools.ToBytePrefix(bytes, BytePrefixUnit.Gi));
            }
            else
            {
                return String.Format("{0:0.00} TiB", Tools.ToBytePrefix(bytes, BytePrefixUnit.Ti));
            }
        }

        public static void OutHex(byte[] buffer, int bytesPerLine)
        {
            Tools.OutHex(buffer, 0, buffer.Length, bytesPerLine);
        }
        public static void OutHex(byte[] buffer, int offset, int length, int bytesPerLine)
        {
            // Rounds up so a partial last row is still printed: 40 bytes at 16 per line gives 3
            // rows, the last holding 8 bytes plus blank padding.
            int LINES = (int)Math.Ceiling(length / (double)bytesPerLine);
            for (int line = 0; line < LINES; line++)
            {
                StringBuilder builder = new StringBuilder();
                // A 79-dash rule precedes each row whose starting position is a multiple of 512,
                // e.g. every 32 rows at 16 bytes per line; with a width that does not divide 512
                // the rules appear less often.
                if ((line * bytesPerLine) % 512 == 0)
                {
                    builder.Append('-', 79);
                    builder.AppendLine();
                }
                // The row label is the eight-digit hex position relative to offset, not to the
                // start of buffer.
                builder.Append(string.Format("{0:X8}", line * bytesPerLine));
                builder.Append("    ");
                for (int i = 0; i < bytesPerLine; i++)
                {
                    if (i > 0)
                        builder.Append(" ");
                    int pos = offset + line * bytesPerLine + i;
                    // Past the requested range each missing byte becomes two spaces so the text
                    // column stays aligned.
                    if (pos < offset + length)
                        builder.Append(string.Format("{0:X2}", buffer[pos]));
                    else
                        builder.Append("  ");
                }

                builder.Append("    ");
                for (int i = 0; i < bytesPerLine; i++)
                {
                    int pos = offset + line * bytesPerLine + i;
                    if (pos < offset + length)
                    {
                        // Each byte maps to the char with the same code (0 to 255); control
                        // characters are shown as '.' so they do not disturb the console layout.
                        char c = Convert.ToChar(buffer[pos]);
                        if (Char.IsControl(c))
                            c = '.';
                        builder.Append(c);
                    }
                    else
                        builder.Append(" ");
                }

                Console.WriteLine(builder.ToString());
            }
        }
        [DllImport("msvcrt.dll", EntryPoint = "memcmp")]
        static unsafe extern int memcmp(byte* b1, byte* b2, int count);
        public static unsafe int CompareBuffers(byte[] buffer1, int offset1, byte[] buffer2, int offset2, int count)
        {
            // Pinning keeps the garbage collector from moving either array while the native memcmp
            // reads them; callers must keep offset plus count within each array, and the result
            // follows memcmp: negative, zero or positive.
            fixed (byte* p1 = buffer1, p2 = buffer2)
            {
                return memcmp(p1 + offset1, p2 + offset2, count);
            }
        }
    }
}
