/*
 * Defines the byte- and ushort-sized codes carried by the packed message structs. RemoteMetaCmd
 * types TECB_MESSAGE_PROCESS_INF.ProcessMode and also names values for the uint RC command words.
 * SrcPortMode, LedState and DisplayType fill the single-byte fields of
 * TSOCKET_MESSAGE_CHANNEL_LED_INF. Each enum's underlying type matches its struct field width, so
 * changing it would alter the marshalled layout.
 */
namespace Milatix.CommandServer
{
    /// <summary>
    /// Several names share a value: CANCEL and MENU_CANCEL are both 0xFEFE, and
    /// RC_CMD1_PID_CONTROL_COMMAND equals PROCESS_MODE_BRIEF_COPY (2). ToString on such a value may
    /// return either name, and a switch cannot list both as separate cases.
    /// </summary>
    public enum RemoteMetaCmd : ushort
    {
        PROCESS_MODE_NONE = 0,
        PROCESS_MODE_FULL_COPY = 1,
        PROCESS_MODE_BRIEF_COPY = 2,
        PROCESS_MODE_FULL_COMPARE = 3,
        PROCESS_MODE_FULLCOPY_COMPARE = 4,
        PROCESS_MODE_BRIEF_COMPARE = 5,
        PROCESS_MODE_BRIEFCOPY_COMPARE = 6,
        PROCESS_MODE_FULL_ERASE = 7,
        PROCESS_MODE_QUICK_ERASE = 8,
        PROCESS_MODE_VERIFY_CAPACITY = 9,
        PROCESS_MODE_USB_DISK_INFO = 10,
        PROCESS_MODE_RESIZE = 11,
        PROCESS_MODE_ERASE = 12,
        PROCESS_MODE_RATIO_COPY = 13,
        PROCESS_MODE_RATIO_COMPARE = 14,
        PROCESS_MODE_RATIOCOPY_COMPARE = 15,
        PROCESS_MODE_DIAGNOSTIC = 16,
        PROCESS_MODE_FORMAT_AUTO = 21,
        PROCESS_MODE_FORMAT_FAT16 = 22,
        PROCESS_MODE_FORMAT_FAT32 = 23,
        PROCESS_MODE_SPEED_TEST = 24,  
        PROCESS_MODE_READ_TEST = 25,  
        PROCESS_MODE_READWRIE_TEST = 26,        
        PROCESS_MODE_LENGTH_TEST = 27,
        PROCESS_MODE_MENU_ROOT = 150,
        PROCESS_MODE_MENU_SETUP = 151,
        PROCESS_MODE_MENU_ADVANCE_SETUP = 152,
        PROCESS_MODE_MENU_EXTENSION_FUNCTION = 153,
        PROCESS_MODE_MENU_FORMAT = 154,
        PROCESS_MODE_MENU_SPEED_TEST = 155,
        PROCESS_MODE_MENU_QUALITY_TEST = 156,
        PROCESS_MODE_MENU_TRANSFER_TEST = 157,
        PROCESS_MODE_CHANNEL_CANCEL = 0xfefd,
        PROCESS_MODE_CANCEL = 0xFEFE,
        PROCESS_MODE_MENU_CANCEL = 0xFEFE,

        // RC_CMD1 / RC_CMD2 values of TECB_REMOTE_CONTROL_METACMD
        RC_CMD1_PID_CONTROL_COMMAND = 2,
        RC_CMD2_PROCESS_MODE_CHANNEL_CANCEL = PROCESS_MODE_CHANNEL_CANCEL,
        RC_CMD2_PROCESS_MODE_FULL_ERASE = PROCESS_MODE_FULL_ERASE
    }

    public enum SrcPortMode : byte
    {
        NotValid = 0,
        Usb20 = 1,
        Sata3gHD = 2
    }

    public enum LedState : byte
    {
        LED_ALL_BLANK = 0,
        LED_RED = 1,
        LED_GREEN = 2,
        /// <summary>
        /// 3 is the two colour bits combined, 1 | 2, and the BUSY alias reuses it.
        /// </summary>
        LED_REDGREEN = 3,
        LED_STATE_IDLE = LED_ALL_BLANK,
        LED_STATE_FAIL = LED_RED,
        LED_STATE_PASS = LED_GREEN,
        LED_STATE_BUSY = LED_REDGREEN
    }

    /// <summary>
    /// Transfer type in the high nibble of a slot's errorCode.
    /// </summary>
    public enum EraseHdType : byte
    {
        /// <summary>
        /// Under the high-nibble layout, a code such as 0x23 masked with 0xF0 gives 0x20, which is
        /// SATA.
        /// </summary>
        Ide = 0x10,
        SATA = 0x20
    }

    public enum SmartHealth : byte
    {
        Pass = 0,
        Failed = 1,
        Pastfailed = 2
    }

    public enum DisplayType : byte
    {
        DSP_IDLE	      = 0,		// Idle Mode	無動作
        DSP_SYNC          = 1,		// 同步模式
        DSP_ASYNC         = 2		// 非同步模式	
    }
}
