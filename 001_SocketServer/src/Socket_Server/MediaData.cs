/*
 * Presents one slot of a MachineInfo record's mediaInfo array as named properties, with the slot
 * picked by m_Index. Every getter and setter indexes mediaInfo afresh on each call, so the view
 * follows whichever record and index were set last, through the constructor or through the
 * MachineInfo and Index setters. Clear resets the status, timing, size and identity fields through
 * those same properties and leaves slotID unchanged.
 */
using System;
using ShareMemLib;
using System.ComponentModel;

namespace Socket_Server
{
    /// <summary>
    /// Lets a property grid expand each slot into its individual fields.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MediaData
    {
        #region private fields

        private MachineInfo m_MachineInfo;
		private MediaInfo m_MediaInfo;
        /// <summary>
        /// Position in mediaInfo. It is not range-checked, so an index outside the array makes
        /// every property throw IndexOutOfRangeException.
        /// </summary>
        private int m_Index;

        #endregion
        #region public methods

		/// <summary>
		/// Write-only; changing it moves this view to another slot of the same record, e.g. Index =
		/// 3 makes every property read mediaInfo[3].
		/// </summary>
		public int Index
		{
			set { m_Index = value; }
		}

		public MediaInfo MediaInfo
		{
			set { m_MediaInfo = value; }
		}

		/// <summary>
		/// Write-only; replaces the record the view reads and keeps the current index.
		/// </summary>
		public MachineInfo MachineInfo
		{
			set { m_MachineInfo = value; }
		}

        public MediaData(MachineInfo pMachineInfo, int nIndex)
        {
			m_MachineInfo = pMachineInfo;
            m_Index = nIndex;
        }

        /// <summary>
        /// Goes through the properties, so it clears the slot at the current index in the current
        /// record; MachineMedia.ClearMediaData writes the same values to all 128 slots.
        /// </summary>
        public void Clear()
        {
            state = StateType.NO_CONNECTION;
            result = ResultType.SUCCESS;
            errorCode = 0;
            realSpeed = 0f;
            averageSpeed = 0f;
            process = 0f;
            startTime = 0;
            stopTime = 0;
            capacity = 0;
            copyedSector = 0;
            Vender = null;
            Model = null;
            Serial = null;
            Firware = null;
        }
		#endregion
        #region public properties

		public byte slotID
		{
			get 
            { 
                // Reads the array element on each call, so changes made elsewhere through the same
                // mediaInfo array show here at once.
                return m_MachineInfo.mediaInfo[m_Index].slotID; 
            }
            set 
            {
                m_MachineInfo.mediaInfo[m_Index].slotID = value;
            }
		}

		public StateType state
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].state;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].state = value;
            }
		}

		public ResultType result
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].result;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].result = value;
            }
		}

		public byte errorCode
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].errorCode;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].errorCode = value;
            }
		}

		public float realSpeed
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].realSpeed;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].realSpeed = value;
            }
		}

		public float averageSpeed
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].averageSpeed;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].averageSpeed = value;
            }
		}

		/// <summary>
		/// A float stored as given; no range is applied, and Clear sets it back to 0.
		/// </summary>
		public float process
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].process;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].process = value;
            }
		}

		/// <summary>
		/// Stored as a raw long with no unit conversion applied here; 0 is the value Clear writes.
		/// </summary>
		public long startTime
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].startTime;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].startTime = value;
            }
		}

		public long stopTime
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].stopTime;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].stopTime = value;
            }
		}

		public ulong capacity
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].capacity;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].capacity = value;
            }
		}

		public ulong copyedSector
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].copyedSector;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].copyedSector = value;
            }
		}

        public string Vender
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].Vender;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].Vender = value;
            }
		}

		public string Model
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].Model;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].Model = value;
            }
		}

		public string Serial
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].Serial;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].Serial = value;
            }
		}

		/// <summary>
		/// Exposed under the name Firware but backed by the entry's Firmware field; Clear resets it
		/// through this name.
		/// </summary>
		public string Firware
		{
            get
            {
                return m_MachineInfo.mediaInfo[m_Index].Firmware;
            }
            set
            {
                m_MachineInfo.mediaInfo[m_Index].Firmware = value;
            }
		}

        #endregion
    }
}
