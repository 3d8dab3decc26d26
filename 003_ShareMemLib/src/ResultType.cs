namespace ShareMemLib
{
    // 每個 slot 的結果
    public enum ResultType : byte
    {
        SUCCESS = 0x00,          // 清除後的值
        NotExecuted = 0x01,      // 未執行
        AllPass = 0x02,
        AllFailed = 0x03,
        PassExceptional = 0x04,

        // Form1 讀取時的名稱 (same results as the server writes)
        Pass = AllPass,
        Fail = AllFailed,
        UnableToVerify = PassExceptional,
    }
}
