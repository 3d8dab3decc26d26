namespace ShareMemLib
{
    // 位址的狀態
    public enum StateType : byte
    {
        /// <summary>
        /// No member is zero, so zero-filled bytes match no state.
        /// </summary>
        Empty = 0xF0,    // 未建立
        Offine = 0xF1,    // 斷線
        Online = 0xF2,    // 連線
        Active = 0xF3,    // 勾選
        Stop = 0xF4,      // 勾除
        Retry = 0xF5,     // 重連
        NotValid = 0xFF,  // 無效位址
    }
}
