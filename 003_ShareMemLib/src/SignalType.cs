namespace ShareMemLib
{
    /// <summary>
    /// Type of MachineInfo.signalFlag; no caller names a member.
    /// </summary>
    public enum SignalType : byte
    {
    }
}
