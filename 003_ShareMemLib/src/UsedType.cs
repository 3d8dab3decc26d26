namespace ShareMemLib
{
    // 每個位置的狀態
    public enum UsedType : byte
    {
        /// <summary>
        /// Zero is Empty, so zero-filled bytes read as an empty slot.
        /// </summary>
        Empty = 0x00, // 未連線(關閉連線，清空)
        Connect = 0x01,
        DisConnect = 0x02,  //未連線
        Active = 0x03,  //勾選
        Stop = 0x04,    //勾除
        Wait = 0x05,     //已配置但還是關閉

        // 整台機器 (MachineInfo.usedFlag) 的狀態
        Null = Empty,
        Free = 0x06,             //已連線, 閒置
        Testing = 0x07,          //測試中 (未下達執行)
        ReadyForProcess = 0x08,  //已下達執行
        StoppingProcess = 0x09,  //停止中
    }
}
