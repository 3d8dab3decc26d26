using System;
using System.IO.Ports;
using System.Threading;

namespace LogInfoFormControls
{
    /// <summary>
    /// The machine's COM port. DataReceived keeps the part of a line not yet parsed.
    /// </summary>
    public class Comports
    {
        public ReadingSerialPort Comport;
        public String DataReceived = "";

        public Comports(String sPortName, String sBaudRate)
        {
            Comport = new ReadingSerialPort(sPortName, int.Parse(sBaudRate));
        }
    }

    /// <summary>
    /// A SerialPort whose DataReceived is raised by its own reader thread, because Mono never
    /// raises SerialPort.DataReceived.
    /// </summary>
    public class ReadingSerialPort : SerialPort
    {
        public new event SerialDataReceivedEventHandler DataReceived;

        public ReadingSerialPort(String sPortName, int nBaudRate) : base(sPortName, nBaudRate)
        {
        }

        public new void Open()
        {
            base.Open();
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
        }

        private void ReadLoop()
        {
            try
            {
                while (IsOpen)
                {
                    if (BytesToRead > 0 && DataReceived != null)
                    {
                        DataReceived(this, null);
                    }
                    Thread.Sleep(20);
                }
            }
            catch (Exception)
            {
                // The port was closed while polling.
            }
        }
    }
}
