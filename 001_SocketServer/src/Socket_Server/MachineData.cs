/*
 * Wraps one MachineInfo record so its fields can be read and edited as named properties, for
 * example in a property grid, where the type converter on the class lets the object expand in
 * place. Every property reads from or writes to the single m_MachineInfo field, which the
 * constructor sets and SetMachineInfo replaces. Nothing is cached, so a read after SetMachineInfo
 * reflects the new record. BoardType and BoardIndex are the only members that convert a value:
 * they turn numeric board fields into fixed-width hexadecimal text and back.
 */
using System;
using ShareMemLib;
using System.ComponentModel;
using Milatix.CommandServer;
namespace Socket_Server
{
    /// <summary>
    /// ExpandableObjectConverter makes a property of this type show as an expandable node listing
    /// these properties, rather than as a single text value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MachineData
    {
        #region private fields

        /// <summary>
        /// The record all properties forward to; replacing it through SetMachineInfo redirects
        /// every property at once.
        /// </summary>
        private MachineInfo m_MachineInfo;

        #endregion
        #region public methods

		/// <summary>
		/// Returns the held record, so callers can pass it on or read fields that have no property
		/// here, such as the per-slot media entries.
		/// </summary>
		public MachineInfo GetMachineInfo()
		{
			return m_MachineInfo;
		}

		/// <summary>
		/// Takes the record as given, with no null check; later property reads and writes go to it.
		/// </summary>
		public void SetMachineInfo( MachineInfo pMachineInfo )
		{
			m_MachineInfo = pMachineInfo;
		}

        public MachineData(MachineInfo pMachineInfo)
        {
			m_MachineInfo = pMachineInfo;
        }
        #endregion
        #region public properties

		public SignalType SignalFlag
		{
			get { return m_MachineInfo.signalFlag; }
			set { m_MachineInfo.signalFlag = value; }
		}

		public UsedType UsedFlag
		{
			get { return m_MachineInfo.usedFlag; }
			set { m_MachineInfo.usedFlag = value; }
		}

		public byte SourceId
		{
			get { return m_MachineInfo.sourceId; }
			set { m_MachineInfo.sourceId = value; }
		}

		public byte DeviceCount
		{
			get { return m_MachineInfo.deviceCount; }
			set { m_MachineInfo.deviceCount = value; }
		}

		/// <summary>
		/// Hands back the stored array itself, so changing its elements also changes the record's
		/// reserve bytes; the same holds for SlaveBoardVersion.
		/// </summary>
		public byte[] Reserve
		{
			get { return m_MachineInfo.reserve; }
			set { m_MachineInfo.reserve = value; }
		}

		public string ClientIP
		{
			get { return m_MachineInfo.clientIP; }
			set { m_MachineInfo.clientIP = value; }
		}

		public string MacAddress
		{
			get { return m_MachineInfo.macAddress; }
			set { m_MachineInfo.macAddress = value; }
		}

		public string AliasName
		{
			get { return m_MachineInfo.aliasName; }
			set { m_MachineInfo.aliasName = value; }
		}

		public string ModelName
		{
			get { return m_MachineInfo.modelName; }
			set { m_MachineInfo.modelName = value; }
		}

		public String EventDateTime
		{
			get { return m_MachineInfo.eventDateTime; }
			set { m_MachineInfo.eventDateTime = value; }
		}

		public String BoardType
		{
            // Formats as four uppercase hex digits with leading zeros, so 10 reads as 000A and
            // 6699 as 1A2B; this is the text form the setter expects.
            get { return m_MachineInfo.boardType.ToString("X4"); }
		    // NumberStyles.HexNumber does not accept a "0x" prefix, so "0x1A2B" fails to parse and
		    // stores 0.
		    set
		    {
		        // Parsed as hex text, as it is shown, e.g. "1A2B" stores 6699; on any parse
		        // failure TryParse stores 0.
		        ushort.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out m_MachineInfo.boardType);
		    }
		}

		public string MachineName
		{
			get { return m_MachineInfo.machineName; }
			set { m_MachineInfo.machineName = value; }
		}

		public string AppVersion
		{
			get { return m_MachineInfo.appVersion; }
			set { m_MachineInfo.appVersion = value; }
		}

		public string AppVersionBuild
		{
			get { return m_MachineInfo.appVersionBuild; }
			set { m_MachineInfo.appVersionBuild = value; }
		}

		public char AppVersionAdd
		{
			get { return m_MachineInfo.appVersionAdd; }
			set { m_MachineInfo.appVersionAdd = value; }
		}

		public String BoardIndex
		{
            // Two uppercase hex digits, so board index 5 reads as 05 and 255 as FF.
            get { return m_MachineInfo.boardIndex.ToString("X2"); }
            set
            {
                // Hex text from 00 to FF, as it is shown; anything else stores 0.
                byte.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out m_MachineInfo.boardIndex);
            }
		}

		public ushort MaxChannelCount
		{
			get { return m_MachineInfo.maxChannelCount; }
			set { m_MachineInfo.maxChannelCount = value; }
		}

		public ushort MaxSlaveBoardCount
		{
			get { return m_MachineInfo.maxSlaveBoardCount; }
			set { m_MachineInfo.maxSlaveBoardCount = value; }
		}

		public ushort MaxSlaveBoardChannelCount
		{
			get { return m_MachineInfo.maxSlaveBoardChannelCount; }
			set { m_MachineInfo.maxSlaveBoardChannelCount = value; }
		}

		public uint SlaveBoardValid
		{
			get { return m_MachineInfo.slaveBoardValid; }
			set { m_MachineInfo.slaveBoardValid = value; }
		}

		public uint MasterBoardVersion
		{
			get { return m_MachineInfo.masterBoardVersion; }
			set { m_MachineInfo.masterBoardVersion = value; }
		}

		public uint[] SlaveBoardVersion
		{
			get { return m_MachineInfo.slaveBoardVersion; }
			set { m_MachineInfo.slaveBoardVersion = value; }
		}

		public String OperatorID
		{
			get { return m_MachineInfo.operatorID; }
			set { m_MachineInfo.operatorID = value; }
		}

		public String WorkOrder
		{
			get { return m_MachineInfo.workOrder; }
			set { m_MachineInfo.workOrder = value; }
		}

		public String Code
		{
			get { return m_MachineInfo.code; }
			set { m_MachineInfo.code = value; }
		}

		public String version
		{
			get { return m_MachineInfo.version; }
			set { m_MachineInfo.version = value; }
		}

		public ulong dataCapacity
		{
			get { return m_MachineInfo.dataCapacity; }
			set { m_MachineInfo.dataCapacity = value; }
		}

		public float Progess
		{
			get { return m_MachineInfo.progess; }
			set { m_MachineInfo.progess = value; }
		}

		public RemoteMetaCmd ExcuteFunction
		{
			get { return m_MachineInfo.excuteFunction; }
			set { m_MachineInfo.excuteFunction = value; }
		}

		public ResultType Result
		{
			get { return m_MachineInfo.result; }
			set { m_MachineInfo.result = value; }
		}

		public byte ErrorCode
		{
			get { return m_MachineInfo.errorCode; }
			set { m_MachineInfo.errorCode = value; }
		}

        #endregion
    }
}
