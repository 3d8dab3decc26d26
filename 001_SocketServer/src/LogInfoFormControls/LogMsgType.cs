namespace LogInfoFormControls
{
    /// <summary>
    /// Kind of a terminal line; LogInfoForm.LogMsgTypeColor gives one color per member.
    /// </summary>
    public enum LogMsgType
    {
        Incoming,
        Outgoing,
        Normal,
        Warning,
        Error
    }
}
