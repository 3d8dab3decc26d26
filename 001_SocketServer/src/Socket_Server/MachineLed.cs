/*
 * Exposes one TSOCKET_MESSAGE_CHANNEL_LED_INF record as named properties, each reading or writing
 * the matching field of the single m_ChannelLed value. The constructor supplies the first record,
 * and the write-only ChannelLed property replaces it wholesale; the whole record cannot be read
 * back through this class.
 */
using System;
using ShareMemLib;
using Milatix.CommandServer;

namespace Socket_Server
{
	public class MachineLed
    {
		#region private fields

		private TSOCKET_MESSAGE_CHANNEL_LED_INF m_ChannelLed;

		#endregion

        #region public properties

		/// <summary>
		/// Write-only: assigning it redirects every property below to the new record.
		/// </summary>
		public TSOCKET_MESSAGE_CHANNEL_LED_INF ChannelLed
		{
			set { m_ChannelLed = value; }
		}

        #endregion

        #region public constructors

        public MachineLed(TSOCKET_MESSAGE_CHANNEL_LED_INF pChannelLed)
        {
            m_ChannelLed = pChannelLed;
        }

        #endregion

        #region public properties


		public DisplayType Type
		{
			get { return m_ChannelLed.Type; }
			set { m_ChannelLed.Type = value; }
		}

		public SrcPortMode SourceMode
		{
			get { return m_ChannelLed.SourceMode; }
			set { m_ChannelLed.SourceMode = value; }
		}

		public LedState SourceLed
		{
			get { return m_ChannelLed.SourceLed; }
			set { m_ChannelLed.SourceLed = value; }
		}

		public byte[] Reserve1
		{
			get { return m_ChannelLed.Reserve1; }
			set { m_ChannelLed.Reserve1 = value; }
		}

		public byte MaxBoardCount
		{
			get { return m_ChannelLed.MaxBoardCount; }
			set { m_ChannelLed.MaxBoardCount = value; }
		}

		public byte MaxPortCount
		{
            get { return m_ChannelLed.MaxPortCount; }
			set { m_ChannelLed.MaxPortCount = value; }
		}

		public uint ValidBoard
		{
			get { return m_ChannelLed.ValidBoard; }
			set { m_ChannelLed.ValidBoard = value; }
		}

		public uint Reserve3
		{
			get { return m_ChannelLed.Reserve3; }
			set { m_ChannelLed.Reserve3 = value; }
		}

		/// <summary>
		/// Returns the stored array itself, so element changes by the caller alter the record's
		/// slave LED data; the same holds for Reserve1.
		/// </summary>
		public ulong[] SlaveLed
		{
			get { return m_ChannelLed.SlaveLed; }
			set { m_ChannelLed.SlaveLed = value; }
		}

        #endregion
    }
}
