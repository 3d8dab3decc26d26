using System;
using System.Runtime.InteropServices;

namespace Milatix.CommandServer
{
    /// <summary>
    /// With Pack = 1 the marshaler adds no padding, so the fields sit back to back: 5 single bytes,
    /// 5 reserved, 6 MAC bytes, four 4-byte IPv4 addresses, a 2-byte port and 6 reserved bytes make
    /// 40 bytes. Multi-byte fields are copied in host byte order. Every ByValArray must hold
    /// exactly SizeConst elements, or marshaling throws.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPARA_ETHERNET_INF
    {
        /// <summary>
        /// 主版本號碼
        /// </summary>
        public byte MajorVersion;
        /// <summary>
        /// 都版本號碼
        /// </summary>
        public byte MinorVersion;
        /// <summary>
        /// 使用網路芳鄰否, TRUE:使用 FALSE:關閉  
        /// </summary>
        public byte Ethernet;
        /// <summary>
        /// 動態取得IP否, TRUE:自動 FALSE:手動 
        /// </summary>
        public byte DHCP;
        /// <summary>
        /// 儲存DCHP資訊否
        /// </summary>
        public byte SaveDhcpInf;
        /// <summary>
        /// 預留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Reserved1;
        /// <summary>
        /// MAC位址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] MacAddress;
        /// <summary>
        /// 用戶端IP位址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ClientIpAddress;
        /// <summary>
        /// 預設閘道器位址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] GatewayAddress;
        /// <summary>
        /// 子網屏蔽碼位址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SubnetMaskAddress;
        /// <summary>
        /// 伺服器位址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SocketServerIpAddress;
        /// <summary>
        /// 伺服器Port號碼
        /// </summary>
        public ushort SocketServerPort;
        /// <summary>
        /// 預留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Reserved2;
    }

    /// <summary>
    /// 2 + 2 + 4 + 1016 bytes of Reserve1 make exactly 1024. Any field added before Reserve1 must
    /// be taken out of Reserve1 to keep that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TAPP_PARA_INFO
    {
        internal ushort nAppVersionMajor;
        internal ushort nAppVersionMinor;
        internal int nCurrentFunc;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1016)]
        internal byte[] Reserve1;
    }

    /// <summary>
    /// Every scalar here is a 4-byte uint, so each option's offset depends on how many fields come
    /// before it. Inserting, removing or reordering one option moves every option after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPARA_UHA_INFO
    {
        public uint nAppVer;
        public uint mode;
        public uint ata_auto_run_mode;
        public uint ata_smart_copy;
        public uint ata_smart_compare;
        public uint ata_smart_erase;
        public uint ata_smart_verify;

        public uint var_cap;		//容量比較的方式
        public uint need_resize;	//需要更改容量

        public uint good_cnt;
        public uint bad_cnt;

        public uint file_num;		//solid 碟片片數 (4頭)
        public uint asyn_mode;		//ttl modeFF: 1接2 非同步拷貝,
        public uint power_on_wait;
        public uint power_off_wait;

        public uint max_udma_mode;	//最大限制lock speed
        public uint n32kmode;
        public uint nsource;		//0:hd1.0:image5:UHA_Image 6:USB   (起使預設為硬碟)
        public uint nLanguage;
        public uint nTRDLanguage;	//0:都不啟用 1:啟用

        public uint nFullImage;  //Image format 3 type. 0:Normal 1:Boost up 2:Both
        public uint nReadErrorMode;  // 0:Auto Stop & Verify 1:Skip Read Error &Compare
        public uint nSkipReadErrorLength; //File have read error , and continue skip to next write position = nSkipReadErrorLength MB
        public uint nHddwipe;  //Installation Hdd use HDDwipe to clean 
        public uint nHddcycle;  //Hddwipe clean cycle
        public uint nHDCapNoCheck; //Select uncheck hd capacity
        public uint nShowExeTime;  //Restor & Compare, Show total used time.
        public uint nShowRunTime;  //Device working time.
        public uint ulWRTPartten; //Write Partten. Use for micro SD Test.
        public uint nRatioH;	  //used typ 4
        public uint nRatioT;	  //used typ 4

        /// <summary>
        /// This starts at byte offset 124, after 31 uints, so these UInt64 values are not 8-byte
        /// aligned. Pack = 1 is what stops the marshaler from padding here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public UInt64[] ulAreaH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public UInt64[] ulAreaL;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public uint[] nRatios_select;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public uint[] nRatios_start;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public uint[] nRatios_length;

        public uint ata_auto_run;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public uint[] uChCountGood;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public uint[] uChCountBad;
        public uint uTotal_Pass;
        public uint uTotal_Bad;

        public uint nReadRetryCount;     // always retry option
        public uint nWriteRetryCount;    // always retry option

        public uint nTrans_size;		//傳送讀取檔規模大小
        public uint nHPA;	//HPA:0 not format
        public uint nDCO;	//	DCO:0 not format
        public uint nVerifyHPA;
        public uint nSrcPowerOff;				public uint nButtonSound;
        public uint nBurnInCount;
        public uint nLocalHDSel;
        public uint nLocalHDChannel;
        public uint nCheckSumCheck;		// CheckSum on 26 22 31
        public uint uSrcCheckSum;
        public uint nbriefratio;
        public uint nbriefratios;       //最後能拷貝下的片數字串
        public uint nAreas;             //區域號碼
        
        public uint nsetwritepattern; //for setwritepattern operation
        public uint byDataPatterm; //for setwritepattern write pattern
        public uint nScanPattern;  //for setwritepattern scan pattern

        public uint nTransBlockSize;

        public uint nLenovo12Full;    //For 120k full copy, only support nRatioT = 4 , nRatioH = 4 two parameters.

        public uint nDisable55aaCheck; //Disable BIOS 55aa verify check
        

        /// <summary>
        /// This fills offsets 608 to 629, so nMaxCapCheck and every uint after it start at an
        /// offset that is 2 mod 4.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public byte[] serial_number;

        
        /*for 0507 Extend options.*/     
        public uint nMaxCapCheck;  //Enable/Disable Max capacity check , 1: enable input %, 2:Enter Ture. 0:Disable.        
        public uint nMaxCapPercent;//If nMaxCapCheck set as 1, this option will read from UI, 30~95 represents 30%~95% can be copy in quick mode.
        public uint nLockSourceCap; //0:Enable Lock source capacity, 1: UnLock source capacity

        public uint nIdentify630629twCheck;  //0:Use non-210/211 Nation Machine (default) , 1: Use 210/211 Nation machine
        public uint nDisableUSBSDDDevCheck;  //enable USB/SDD device that UFD with P command

        public uint nQuickErase;   //0: format  (default), 1: Quick Erase

        public uint nPartitationCopy;	//0:Partition uncheck or No support, 1:Partition check	

        public uint nScanSectors;   //scan sectors option, 0: use 1M, 2:use 512K
        public uint nPartitationAppend;  //Enable Partition append Source capacity , 0:not support , 1:support

        public uint nPartitationGap;     //Select partition using gap.


        public uint nScanRatio;  //Enable/Disable Scan ratio ( Use in source image copy and image compare)
        public uint nPartitationUnUsedArea;  //Detailed used area for partition check. 
        public uint nPartitationFullArea;	 //Enable full area for partition , 1:enable full area , 0:disable
		public uint nSelectPartitationFullArea;
        
               
        public uint nBriefImmediate;    //Brief Copy with Immediate method. Used for USB with not good UFD.
		public uint nBriefRaid;				//brief raid
        public uint nHP4Partitation;    //HP Partition.
        public uint nKingstonFull; //Kingston Full copy Move to Here.

        public uint nShowRealTimeMSG;				public uint nPartitationSizeNoCheck;
        public uint nGoFlexHDSectorSize4K;
        public uint nSourceSectorSize; //sector Size prompt.

        public uint nUSBSectorSizeCheck; //UFD enable sector size check.

        public uint nSectorBlockSize; //0:enable sector block size check, 1:disable (default)

        public uint nLockPassEnable; //Lock device with password
        public uint lLockPassWord; //Lock device with password

        public uint nPowerOnClearCount; //Option for power on clear count (default disabled)

        public uint asyn_hold_time;  //Source and Target async max diff (msec)
        public uint nQuickTimeOut;   //Quick timeout at 500 msec.  second for timeout time (1~9).
        public uint nMAXATAComandRetry; //enhanced command retry algorithm.
        public uint nMAXATATimeOutRetry;    //Enhanced command timeout retry algorithm.
        public uint nForceCompare;	//Toggle to enable check target source content after copy completed. 1 enable.nForceWrite
        public uint nAsus16M;   			//On some machine, detect Asus bios, if source capacity as 16M, target will be formated to 8M.                       
        public uint nDisableSlave;  //Disable Slave device when dual lun UFD
        public uint nCheckMbr31;

        public uint nIsSelectAdvResize;  //Check enable inverse resize or not
        public uint nAdvResizeMode;      //Select adv partition resize method

        public uint nPartitationResizeArea; //UFD reserved 80MB backup area , Move resize partition to UFD capacity.
        public uint nSelectPartitationResizeArea;  //Normal Partition Resize , Compare area is Max(partition, UFD capacity)

        public uint nLogOverHead;  //Option for Recovery Driver, Reserverd head area need for copy only partition option.
        public uint nLogOverHeadSize;

        public uint nSHA256Enable;    //Use SHA256 Image file (if exist old image file, use it for copy)
        public uint nHDTransferBlockSize;
    	public uint nFileSystemType;
    	public uint nEnableFATFormat;

        public uint nSecurityErase;  //Security Erase option.
        public uint nSataSpeed;      //Lock SATA speed option. 0 : Default , 1:Lock SATA 1, 2:Lock SATA 2, 3:Lock SATA3

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public uint[] nSHA256result;

        //for diag
        public uint nDiagType;
        public uint nImageFileSystemType;
        public uint nImageNumber;
        public uint nChannelReadTest;
        public uint nChannelWriteTest;
        /*for 0507 Extend options.*/

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] mac;
        /// <summary>
        /// A change to TPARA_ETHERNET_INF changes what is marshaled here, and so the offset of
        /// every field from nStartMenu on.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public TPARA_ETHERNET_INF[] EthernetInf;
        public uint nStartMenu;
        public uint NetRatioHead;
        public uint NetRatioTail;
        public uint nDoJion;
        public uint nHDCheckSpeedEnable;	
        public uint nHDCheckSpeed;
		public uint nHDCheckSpeedTime;

        public uint nata_security_mode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] aliasname;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public uint[] rev;
    
    }

    /// <summary>
    /// 24 bytes. SenseCode fills bytes 5 to 7, so SerialIndex, Length, Type and CRC32 land on
    /// offsets 8, 12, 16 and 20. The layout is identical to TECB_MESSAGE_HEARD_INF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TSOCKET_COMMAND_HEARD_INF
    {
        internal uint ID;
        internal byte BeginLaunch;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] SenseCode;
        internal uint SerialIndex;
        internal uint Length;
        internal uint Type;
        internal uint CRC32;
    }

    /// <summary>
    /// 32 bytes, laid out the same as TECB_COMMAND_REMOTECTRL_INF. Verify1 is at offset 0 and
    /// Verify2 at offset 28.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TSOCKET_COMMAND_REMOTECTRL_INF
    {
        internal uint Verify1;
        internal uint Length;
        internal uint CRC32;
        internal ushort DataType;
        internal ushort Reserver1;
        internal uint Reserver2;
        internal uint Reserver3;
        internal uint Reserver4;
        internal uint Verify2;
    }

    /// <summary>
    /// 16 bytes of ushorts in the same order as the Win32 SYSTEMTIME, where the day of week comes
    /// before the day of the month. TECB_COMMAND_SYSTEMTIME uses the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TSOCKET_COMMAND_SYSTEMTIME
    {
        internal ushort nYear;
        internal ushort nMonth;
        internal ushort nDayOfWeek;
        internal ushort nDay;
        internal ushort nHour;
        internal ushort nMinute;
        internal ushort nSecond;
        internal ushort nMilliseconds;
    }

    /// <summary>
    /// 16 + 1 + 3 + 4 + 240 = 264 bytes. ParaData holds at most 240 bytes here but 256 in
    /// TECB_MESSAGE_APP_PARA_INF, so the two cannot be swapped for each other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSOCKET_MESSAGE_APP_PARA_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Descriptor;
        public byte Response;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserve1;
        public uint ParaDataLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 240)]
        public byte[] ParaData;
    }

    /// <summary>
    /// AppVersionAdd is a C# char, but under the default Ansi character set it marshals as one
    /// byte. With the 7 bytes of Reserve2 this puts MaxChannelCount at offset 40, for 104 bytes in
    /// all. A Unicode CharSet would make it two bytes wide and shift everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSOCKET_MESSAGE_BOARD_INF
    {
        public ushort BoardType;
        public ushort Reserve1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] AliasName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AppVersion;
        /// <summary>
        /// 韌體編譯版本
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AppVersionBuild;
        /// <summary>
        /// 韌體版本尾碼(同天編譯尾碼遞增)
        /// </summary>
        public char AppVersionAdd;
        /// <summary>
        /// 預留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Reserve2;
        /// <summary>
        /// 本系統最大通道數
        /// </summary>
        public ushort MaxChannelCount;
        /// <summary>
        /// 本系統最大連接從板總數
        /// </summary>
        public ushort MaxSlaveBoardCount;
        /// <summary>
        /// 本系統最大通道連接從板數
        /// </summary>
        public ushort MaxSlaveBoardChannelCount;
        /// <summary>
        /// 預留
        /// </summary>
        public ushort Reserve3;
        /// <summary>
        /// 確認檢測到的連線數量
        /// </summary>
        public uint SlaveBoardValid;
        /// <summary>
        /// 主板版本號 X.YZ
        /// </summary>
        public uint MasterBoardVersion;
        /// <summary>
        /// 檢查所有單板版本
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public uint[] SlaveBoardVersion;
    }

    /// <summary>
    /// The three enum fields are one byte each because their enums have a byte base type. With
    /// Reserve1 and the two counts, ValidBoard lands at offset 8 and SlaveLed at offset 16, for 112
    /// bytes in all. By the ValidBoard bit rule, ValidBoard = 0x5 selects slave boards 1 and 3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSOCKET_MESSAGE_CHANNEL_LED_INF
    {
        public DisplayType Type;
        public SrcPortMode SourceMode;
        public LedState SourceLed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserve1;
        /// <summary>
        /// 攜帶本結構數據單板最大顯示個數
        /// </summary>
        public Byte MaxBoardCount;
        /// <summary>
        /// 攜帶本結構數據最大每單板最大顯示個數
        /// </summary>
        public Byte MaxPortCount;
        /// <summary>
        /// 確認本次Led資訊中需要顯示的通道數，bit0=slaveBoard1,bit1=slaveboard2
        /// </summary>
        public uint ValidBoard;
        /// <summary>
        /// This keeps SlaveLed at offset 16, so its 8-byte entries stay 8-byte aligned even under
        /// Pack = 1.
        /// </summary>
        public uint Reserve3;
        /// <summary>
        /// 從到到最多12個通道寬度
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public ulong[] SlaveLed;
    }

    /// <summary>
    /// 72 bytes. Reserve1 follows the 6-byte MAC so that ClientIpAddress starts at offset 28.
    /// TECB_MESSAGE_CLIENT_INF has the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSOCKET_MESSAGE_CLIENT_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Descriptor;
        public ushort MajorVersion;
        public ushort MinorVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] MacAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserve1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ClientIpAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] GatewayAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SubnetMaskAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Reserve2;
    }

    /// <summary>
    /// Reserved1 rounds the header to 8 bytes, so TotalCapacity and BriefCapacity start at offsets
    /// 8 and 16. The text fields follow from offset 24, for 80 bytes in all.
    /// TECB_MESSAGE_DEVICE_CAPACITY_INF has the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSOCKET_MESSAGE_DEVICE_CAPACITY_INF
    {
        public Byte Mode;
        public Byte DeviceType;
        public UInt16 ChannelIndex;
        public UInt16 SectorSize;
        public Byte MultiSector;
        public Byte Reserved1;
        public UInt64 TotalCapacity;
        public UInt64 BriefCapacity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VendorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ModelName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] SerialNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] FirmwareVersion;
    }

    /// <summary>
    /// Same 24-byte layout as TSOCKET_COMMAND_HEARD_INF.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TECB_MESSAGE_HEARD_INF
    {
        internal uint ID;
        internal byte BeginLaunch;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] SenseCode;
        internal uint SerialIndex;
        internal uint Length;
        internal uint Type;
        internal uint CRC32;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TECB_COMMAND_REMOTECTRL_INF
    {
        internal uint Verify1;
        internal uint Length;
        internal uint CRC32;
        internal ushort DataType;
        internal ushort Reserver1;
        internal uint Reserver2;
        internal uint Reserver3;
        internal uint Reserver4;
        internal uint Verify2;
    }

    /// <summary>
    /// 32 bytes. REMOTE_CONTROL_METACMD matches it, except that offset 2 holds Type instead of
    /// Reserver1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_REMOTE_CONTROL_METACMD
    {
        public ushort Length;
        public ushort Reserver1;
        public uint RC_CMD1; // (read only)
        public uint RC_CMD2; // (read only)
        public uint RC_PMA1;
        public uint RC_PMA2; // (read only)
        public uint RC_PMA3; // (read only)
        public uint RC_PMA4; // (read only)
        public uint Reserver2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct REMOTE_CONTROL_METACMD
    {
        public ushort Length;
        public ushort Type;
        public uint RC_CMD1; // (read only)
        public uint RC_CMD2; // (read only)
        public uint RC_PMA1;
        public uint RC_PMA2; // (read only)
        public uint RC_PMA3; // (read only)
        public uint RC_PMA4; // (read only)
        public uint Reserver1;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TECB_COMMAND_SYSTEMTIME
    {
        internal ushort nYear;
        internal ushort nMonth;
        internal ushort nDayOfWeek;
        internal ushort nDay;
        internal ushort nHour;
        internal ushort nMinute;
        internal ushort nSecond;
        internal ushort nMilliseconds;
    }

    /// <summary>
    /// 280 bytes, 16 more than TSOCKET_MESSAGE_APP_PARA_INF because ParaData holds 256 bytes here.
    /// ParaDataLength sits at offset 20 in both.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_APP_PARA_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] Descriptor;
        internal byte Response;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        internal byte[] Reserve1;
        public uint ParaDataLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        internal byte[] ParaData;
    }

    /// <summary>
    /// 40 bytes. Up to AppVersionAdd at offset 32 the offsets match TSOCKET_MESSAGE_BOARD_INF, with
    /// ProductNum in place of Reserve1. AppVersionAdd again marshals as one byte. BoardIndex takes
    /// one byte of what is Reserve2 there, so Reserve2 shrinks from 7 bytes to 6. The channel and
    /// slave-board count fields have nothing to match them here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_BOARD_INF
    {
        public ushort BoardType;
        public ushort ProductNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] AliasName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AppVersion;
        /// <summary>
        /// 韌體編譯版本
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AppVersionBuild;
        /// <summary>
        /// 韌體版本尾碼(同天編譯尾碼遞增)
        /// </summary>
        public char AppVersionAdd;

        public byte BoardIndex;

        /// <summary>
        /// 預留
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Reserve2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_CLIENT_INF
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Descriptor;
        public ushort MajorVersion;
        public ushort MinorVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] MacAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserve1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ClientIpAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] GatewayAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SubnetMaskAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Reserve2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DEVICE_CAPACITY_INF
    {
        public Byte Mode;
        public Byte DeviceType;
        public UInt16 ChannelIndex;
        public UInt16 SectorSize;
        public Byte MultiSector;
        public Byte Reserved1;
        public UInt64 TotalCapacity;
        public UInt64 BriefCapacity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VendorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ModelName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] SerialNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] FirmwareVersion;
    }

    /// <summary>
    /// 8 bytes. ProcessMode is two bytes wide because RemoteMetaCmd has a ushort base type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_PROCESS_INF
    {
        public RemoteMetaCmd ProcessMode;
        public byte ProcessType;
        public byte Reserved1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public UInt16[] Reserved;
    }

    /// <summary>
    /// 104 bytes, with nLength at offset 4 and bParaData at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DC_APP_PARA_INF
    {
        public byte nBoardIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserve1;
        public UInt16 nLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserve2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        public byte[] bParaData;
    }

    /// <summary>
    /// Also 104 bytes with a 96-byte bParaData at offset 8, but nLength sits at offset 6 because
    /// nParaCount and nParaIndex take bytes 1 and 2. The two structs cannot be read through one
    /// another.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DC_APP_PARA_PART_INF
    {
        public byte nBoardIndex;
        public byte nParaCount;
        public byte nParaIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserve1;
        public UInt16 nLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        public byte[] bParaData;
    }
    
    /// <summary>
    /// 104 bytes. The ID and three reserved bytes come first, then 84 bytes of text fields, so
    /// PhyCapacity starts at offset 88, SectorSizeBytes at 96 and InterFaceType at 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DC_DEVICE_SUMMARY_INF
    {
        public byte DcDeviceID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VendorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public byte[] ModelName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] FirmwareVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] SerialNumber;
        public ulong PhyCapacity;
        public uint SectorSizeBytes;
        public uint InterFaceType;
    }

    /// <summary>
    /// 24 bytes. StatusType: 0 empty, 1 start, 2/3/8 busy, 4/5/6 completed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DC_DEVICE_STATUS_INF
    {
        public byte DcDeviceID;
        public byte StatusType;
        public byte EraseType;
        public byte IsIdeDevice;
        public byte IsSataDevice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved;
        public ulong TotalCapacity;
        public ulong TotalXferLba;
    }

    /// <summary>
    /// 8 bytes, with EstRemTimeSec as a 32-bit count at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TECB_MESSAGE_DC_DEVICE_ESTIMATED_INF
    {
        public byte DcDeviceID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Reserved;
        public uint EstRemTimeSec;
    }
}
