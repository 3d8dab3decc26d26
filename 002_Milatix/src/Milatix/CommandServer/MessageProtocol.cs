/*
 * Declares the disconnect callback signature and the CommandType tags that name each request or
 * message kind, including one tag per marshalled struct prefixed IntPtr. A second set of names
 * aliases existing members rather than adding values, so both vocabularies map onto one numbering.
 */
namespace Milatix.CommandServer
{
    public delegate void DisconnectedEventHandler(object sender, ClientEventArgs e);

    /// <summary>
    /// Members take implicit sequential values from NoUsed = 0, so PCRemoteContorlMetaCmd is 3 and
    /// IntPtrTSOCKET_MESSAGE_CHANNEL_LED_INF is 12. Inserting or reordering a member shifts every
    /// later number and every alias bound to it.
    /// </summary>
    public enum CommandType
    {
        NoUsed,
        PCSetDateTime,
        PCRemoteContorlMetaData,
        PCRemoteContorlMetaCmd,
        PCRestoreParameter,
        PCRequestParameter,
        PCRequestDeviceStatus,
        PCRequestResponse,
        PCRequestBootStartInfo,
        PCRequestDeviceInfo,
        Message,
        SmallBinary,
        IntPtrTSOCKET_MESSAGE_CHANNEL_LED_INF,
        IntPtrTSOCKET_MESSAGE_DEVICE_STATUS_INF,
        IntPtrTSOCKET_MESSAGE_PROCESS_MODE_INF,
        IntPtrTSOCKET_MESSAGE_BOARD_INF,
        IntPtrTSOCKET_MESSAGE_DEVICE_CAPACITY_INF,
        IntPtrTSOCKET_MESSAGE_APP_PARA_INF,
        IntPtrTSOCKET_MESSAGE_UHAAPP_PARA_INF,
        IntPtrTSOCKET_MESSAGE_CLIENT_INF,
        IntPtrTSOCKET_MESSAGE_PROCESS_INF,
        IntPtrTSOCKET_MESSAGE_UHA_SMART_INF,
        IntPtrTECB_MESSAGE_APP_PARA_INF,
        IntPtrTECB_MESSAGE_DC_APP_PARA_INF,
        IntPtrTECB_MESSAGE_DC_APP_PARA_PART_INF,
        IntPtrTECB_MESSAGE_BOARD_INF,
        IntPtrTECB_MESSAGE_CLIENT_INF,
        IntPtrTECB_MESSAGE_DEVICE_CAPACITY_INF,
        IntPtrTECB_MESSAGE_PROCESS_INF,
        IntPtrTECB_MESSAGE_DC_DEVICE_SUMMARY_INF,
        IntPtrTECB_MESSAGE_DC_DEVICE_STATUS_INF,
        IntPtrTECB_MESSAGE_DC_DEVICE_ESTIMATED_INF,
        IntPtrTECB_COMMAND_SYSTEMTIME,

        // Names the Socket Manager uses for the same values (TargetCommandID)
        Unknown = NoUsed,
        /// <summary>
        /// SendDataToTargetClient resolves to 3 and compares equal to PCRemoteContorlMetaCmd, so
        /// either name selects the same case.
        /// </summary>
        SendDataToTargetClient = PCRemoteContorlMetaCmd,
        CMD_SEND_CHANNEL_LED_INF = IntPtrTSOCKET_MESSAGE_CHANNEL_LED_INF,
        CMD_SEND_DEVICE_STATUS_INF = IntPtrTSOCKET_MESSAGE_DEVICE_STATUS_INF,
        CMD_SEND_PROCESS_MODE_INF = IntPtrTSOCKET_MESSAGE_PROCESS_MODE_INF,
        CMD_SEND_BOARD_INF = IntPtrTSOCKET_MESSAGE_BOARD_INF,
        CMD_SEND_DEVICE_CAPACITY_INF = IntPtrTSOCKET_MESSAGE_DEVICE_CAPACITY_INF,
        CMD_SEND_APP_PARA_INF = IntPtrTSOCKET_MESSAGE_APP_PARA_INF,
        CMD_SEND_UHAAPP_PARA_INF = IntPtrTSOCKET_MESSAGE_UHAAPP_PARA_INF,
        CMD_SEND_CLIENT_INF = IntPtrTSOCKET_MESSAGE_CLIENT_INF,
        CMD_SEND_PROCESS_INF = IntPtrTSOCKET_MESSAGE_PROCESS_INF,
        /// <summary>
        /// The handshake name takes the UHA_SMART tag's value, 21.
        /// </summary>
        CMD_SEND_HANDSHAKEINFO = IntPtrTSOCKET_MESSAGE_UHA_SMART_INF,
        /// <summary>
        /// Only some ECB tags have aliases: IntPtrTECB_MESSAGE_APP_PARA_INF, DEVICE_CAPACITY,
        /// PROCESS and COMMAND_SYSTEMTIME have none, and Unknown is 0.
        /// </summary>
        CMD_SEND_ECB_DC_APP_PARA_INF = IntPtrTECB_MESSAGE_DC_APP_PARA_INF,
        CMD_SEND_ECB_DC_APP_PARA_PART_INF = IntPtrTECB_MESSAGE_DC_APP_PARA_PART_INF,
        CMD_SEND_ECB_BOARD_INF = IntPtrTECB_MESSAGE_BOARD_INF,
        CMD_SEND_ECB_CLIENT_INF = IntPtrTECB_MESSAGE_CLIENT_INF,
        CMD_SEND_ECB_DC_DEVICE_SUMMARY_INF = IntPtrTECB_MESSAGE_DC_DEVICE_SUMMARY_INF,
        CMD_SEND_ECB_DC_DEVICE_STATUS_INF = IntPtrTECB_MESSAGE_DC_DEVICE_STATUS_INF,
        CMD_SEND_ECB_DC_DEVICE_ESTIMATED_INF = IntPtrTECB_MESSAGE_DC_DEVICE_ESTIMATED_INF,
    }
}
