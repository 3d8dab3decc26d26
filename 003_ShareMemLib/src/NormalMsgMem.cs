/*
 * Writes a text message into one fixed-size slot of the shared view. The count and the bytes are
 * both written inside ShareMemTool.Locked over that slot's whole range.
 */
using System;
using System.Text;

namespace ShareMemLib
{
    /// <summary>
    /// 一台機器最後收到的文字訊息 (ShareMemTool.NormalMsg[i]): int byte count, then UTF-16 text,
    /// cut to the block size.
    /// </summary>
    public class NormalMsgMem
    {
        private readonly long m_Offset;

        internal NormalMsgMem(long nOffset)
        {
            m_Offset = nOffset;
        }

        public int WriteNormalMsg(ShareMemType type, string sMsg)
        {
            byte[] pText = Encoding.Unicode.GetBytes(sMsg);
            // Four bytes are taken by the count. With a MsgSize of 256, a 200-character message
            // (400 bytes) is cut to 252 bytes, which is its first 126 characters.
            int nLength = Math.Min(pText.Length, ShareMemTool.MsgSize - 4);
            ShareMemTool.Locked(m_Offset, ShareMemTool.MsgSize, () =>
            {
                ShareMemTool.View.Write(m_Offset, nLength);
                ShareMemTool.View.WriteArray(m_Offset + 4, pText, 0, nLength);
            });
            // The result is always 0, including when the message was cut.
            return 0;
        }
    }
}
