/*
 * Groups one machine record with 128 per-slot views over it: MachineData exposes the machine-level
 * fields, and each MediaData entry exposes mediaInfo at its own index. The constructor must run
 * first because it creates both. SetMachineData and SetMediaData then point the existing objects
 * at a new record rather than creating new ones.
 */
using System;
using ShareMemLib;
using System.ComponentModel;

namespace Socket_Server
{
    public class MachineMedia
    {
        private MachineInfo m_MachineInfo;
        [Category("Machine")]
        [DescriptionAttribute("Information of Machine")]
        public MachineData MachineData{get;set;}
        [Category("Media")]
        [DescriptionAttribute("Information of Media")]
        public MediaData[] MediaData { get; set; }

		public void SetMachineData( MachineInfo pMachineInfo )
		{
			this.MachineData.SetMachineInfo( pMachineInfo );
		}

		public void SetMediaData( MachineInfo pMachineInfo )
		{
			m_MachineInfo = pMachineInfo;
			for( int i = 0; i < 128; i ++ )
			{
				this.MediaData[i].MachineInfo = m_MachineInfo;
				this.MediaData[i].Index = i;
			}
		}

		public void ClearMediaData( MachineInfo pMachineInfo )
		{
			// Writes straight into the passed record's mediaInfo, independently of the MediaData
			// objects, and leaves slotID as it is; a record with fewer than 128 entries makes this
			// loop throw IndexOutOfRangeException.
			for( int i = 0; i < 128; i ++ )
			{
				pMachineInfo.mediaInfo[i].state = StateType.NO_CONNECTION;
				pMachineInfo.mediaInfo[i].result = ResultType.SUCCESS;
				pMachineInfo.mediaInfo[i].errorCode = 0;
				pMachineInfo.mediaInfo[i].realSpeed = 0f;
				pMachineInfo.mediaInfo[i].averageSpeed = 0f;
				pMachineInfo.mediaInfo[i].process = 0f;
				pMachineInfo.mediaInfo[i].startTime = 0;
				pMachineInfo.mediaInfo[i].stopTime = 0;
				pMachineInfo.mediaInfo[i].capacity = 0;
				pMachineInfo.mediaInfo[i].copyedSector = 0;
				pMachineInfo.mediaInfo[i].Vender = null;
				pMachineInfo.mediaInfo[i].Model = null;
				pMachineInfo.mediaInfo[i].Serial = null;
				pMachineInfo.mediaInfo[i].Firmware = null;
			}
		}

		public MachineMedia( MachineInfo pMachineInfo )
		{
			m_MachineInfo = pMachineInfo;
			this.MachineData = new MachineData( m_MachineInfo );
			this.MediaData = new MediaData[128];
			for( int i = 0; i < 128; i ++ )
			{
				this.MediaData[i] = new MediaData( m_MachineInfo, i );
			}
		}
    }
}
