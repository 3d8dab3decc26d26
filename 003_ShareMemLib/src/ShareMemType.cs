namespace ShareMemLib
{
    // 共享記憶體區塊種類: dbNull_1 = NormalMsg, dbNull_2 = MachineInfo
    public enum ShareMemType : byte
    {
        dbNull_1 = 0x01,
        dbNull_2 = 0x02,
    }
}
