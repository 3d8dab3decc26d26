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

        // 各 slot (MediaInfo.state) 的狀態
        Null = Empty,            // 無狀態
        NO_CONNECTION = Offine,  // 未連線 (清除後)
        Invalid = NotValid,      // 從板無效
        Completed = Stop,        // 完成 (Form1 以此結束工作)
        Ready = 0xF6,            // 就緒
        Busy = 0xF7,             // 執行中
        NoProcess = 0xF8,        // 未執行
        WaitTakeout = 0xF9,      // 等待取出
    }
}
