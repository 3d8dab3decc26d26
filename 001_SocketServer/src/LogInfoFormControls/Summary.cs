/*
 * Keeps a per-run record of detected devices and renders it as a fixed-width text report.
 * SummaryItem holds one run: start and end times, the function name, an error code, and parallel
 * arrays of device details filled slot by slot through SetItem. Summary owns a list of these items
 * and a target file it truncates on construction or when ResetFilename renames it for the current
 * day. Callers start a run with NewItem, add devices with SetSummary, change states with
 * UpdateSummaryState, close it with SetSummaryEnd and read it back with GetSummary; item indexes
 * are 1-based and -1 means the latest.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using DigitalForensics;


namespace LogInfoFormControls
{
    /// <summary>
    /// Chooses which of an item's two timestamps GetSummaryInfo returns.
    /// </summary>
    public enum SummaryItemType
    {
        StartDatetime,
        EndDatetime
    }

    /* Summary data */
    public class SummaryItem
    {
        /// <summary>
        /// The start is stamped when the item is built; the end stays at DateTime's default until
        /// SetEndDatetime is called.
        /// </summary>
        private DateTime mStartDatetime;
        private DateTime mEndDatetime;
        /// <summary>
        /// The seven arrays below are parallel: slot n of each describes the same device, and only
        /// slots below mUsedCount have been filled.
        /// </summary>
        private String[] mDeviceNum;
        private String[] mDeviceName;
        private String[] mDeviceSerial;
        private String[] mDeviceFW;
        private UInt64[] mSector;
        private int[] mSectorSize;
        private String[] mDeviceState;

        private int mDeviceCount;
        /// <summary>
        /// Next free slot for SetItem, and the number of device rows GetSummary prints.
        /// </summary>
        private int mUsedCount;
        private String mExcuteFunction;
        private Boolean mFinished;

        private Boolean mSourceExist;
        /// <summary>
        /// GetSummary prints a source-missing line for 1 and a target-missing line for 2; other
        /// values add nothing.
        /// </summary>
        private int mErrorCode;

        public int GetUsedCount()
        {
            return mUsedCount;
        }

        public Boolean IsFinished()
        {
            return mFinished;
        }

        public void SetFinished(Boolean bValue)
        {
            mFinished = bValue;
        }

        public int ErrorCode
        {
            get
            {
                return mErrorCode;
            }
            set
            {
                mErrorCode = value;
            }
        }

        public DateTime GetStartDatetime()
        {
            return mStartDatetime;
        }

        public DateTime GetEndDatetime()
        {
            return mEndDatetime;
        }

        /// <summary>
        /// Before SetEndDatetime runs, the end is DateTime's default, so the span comes out
        /// negative.
        /// </summary>
        public TimeSpan GetExcutedTime()
        {
            return new TimeSpan(mEndDatetime.Ticks - mStartDatetime.Ticks);
        }

        public void SetEndDatetime(DateTime tDatetime)
        {
            mEndDatetime = tDatetime;
        }

        public String GetDeviceNum(int nId)
        {
            return mDeviceNum[nId];
        }

        public void SetDeviceNum(int nId, String sValue)
        {
            mDeviceNum[nId] = sValue;
        }

        public String GetDeviceName(int nId)
        {
            return mDeviceName[nId];
        }

        public void SetDeviceName(int nId, String sValue)
        {
            mDeviceName[nId] = sValue;
        }

        public String GetDeviceSerial(int nId)
        {
            return mDeviceSerial[nId];
        }

        public void SetDeviceSerial(int nId, String sValue)
        {
            mDeviceSerial[nId] = sValue;
        }

        public String GetDeviceFW(int nId)
        {
            return mDeviceFW[nId];
        }

        public void SetDeviceFW(int nId, String sValue)
        {
            mDeviceFW[nId] = sValue;
        }

        public UInt64 GetSector(int nId)
        {
            return mSector[nId];
        }

        public void SetSector(int nId, UInt64 nValue)
        {
            mSector[nId] = nValue;
        }

        public int GetSectorSize(int nId)
        {
            return mSectorSize[nId];
        }

        public void SetSectorSize(int nId, int nValue)
        {
            mSectorSize[nId] = nValue;
        }

        public String GetDeviceState(int nId)
        {
            return mDeviceState[nId];
        }

        public void SetDeviceState(int nId, String sValue)
        {
            mDeviceState[nId] = sValue;
        }

        public Boolean IsSource
        {
            get
            {
                return mSourceExist;
            }
            set
            {
                mSourceExist = value;
            }

        }

        public String GetExcuteFunction()
        {
            return mExcuteFunction;
        }

        public void SetExcuteFunction(String sValue)
        {
            mExcuteFunction = sValue;
        }

        /// <summary>
        /// A count of zero or less leaves every array null and the start time unset, so any later
        /// per-device get or set throws NullReferenceException.
        /// </summary>
        public SummaryItem(int nDeviceCount)
        {
            if (nDeviceCount > 0)
            {
                mDeviceNum = new String[nDeviceCount];
                mDeviceName = new String[nDeviceCount];
                mDeviceSerial = new String[nDeviceCount];
                mDeviceFW = new String[nDeviceCount];
                mSector = new UInt64[nDeviceCount];
                mSectorSize = new int[nDeviceCount];
                mDeviceState = new String[nDeviceCount];
                mDeviceCount = nDeviceCount;
                mUsedCount = 0;
                mFinished = false;
                mStartDatetime = DateTime.Now;
            }
        }

        /// <summary>
        /// Writes to the next free slot and advances mUsedCount; there is no capacity check, so
        /// adding one device more than the constructor's count throws IndexOutOfRangeException from
        /// the array store.
        /// </summary>
        public void SetItem(String sDeviceNum, String sDeviceName, String sDeviceSerial,
            String sDeviceFirmware, UInt64 nDeviceSectors, int nDeviceSectorSize, string sState, Boolean bIsSource)
        {
            this.SetDeviceNum(mUsedCount, sDeviceNum);
            this.SetDeviceName(mUsedCount, sDeviceName);
            this.SetDeviceSerial(mUsedCount, sDeviceSerial);
            this.SetDeviceFW(mUsedCount, sDeviceFirmware);
            this.SetSector(mUsedCount, nDeviceSectors);
            this.SetSectorSize(mUsedCount, nDeviceSectorSize);
            this.SetDeviceState(mUsedCount, sState);

            // IsSource is only ever switched on here, so it stays true once any added device was
            // flagged as source.
            if (bIsSource)
                this.IsSource = bIsSource;

            mUsedCount++;
        }
    }


    class Summary
    {
        private String mPath;
        private String mName;
        private String mComPort;
        private String mAliasName;
        private DateTime mStartDatetime;
        private DateTime mEndDatetime;
        private int mDeviceCount;
        private int mModelType;
        /// <summary>
        /// Counts items added through NewItem; it matches SummaryItems.Count only while nothing
        /// else edits the public list.
        /// </summary>
        private int mCount;
        public ArrayList SummaryItems;

        public int GetItemCount()
        {
            return mCount;
        }

        /// <summary>
        /// Joins with a backslash, so a path that already ends in one yields a doubled separator.
        /// </summary>
        public String GetPathFileName()
        {
            return mPath + @"\" + mName;
        }

        public void SetPath(String sPath)
        {
            mPath = sPath;
        }
        public Summary()
        {
        }

        /// <summary>
        /// With a model type of 0, or an empty path or name, nothing is set up and SummaryItems
        /// stays null, so the list-based methods then throw NullReferenceException.
        /// </summary>
        public Summary(int nModelType, String sPath, String sName, String sComPort, String sAliasName)
        {
            if (nModelType != 0)
            {
                if (sPath.Length > 0 && sName.Length > 0)
                {
                    // Every item created by NewItem reserves room for 128 devices.
                    mDeviceCount = 128;
                    mCount = 0;
                    SummaryItems = new ArrayList();

                    mModelType = nModelType;
                    mPath = sPath;
                    mName = sName;
                    mComPort = sComPort;
                    mAliasName = sAliasName;
                    mStartDatetime = DateTime.Now;

                    // Clear file.
                    StreamWriter tStreamWriter;
                    // Opening with append set to false truncates any existing file at path\name,
                    // or creates it, so each Summary starts from an empty file.
                    tStreamWriter = new StreamWriter(mPath + @"\" + mName, false, Encoding.GetEncoding("UTF-8"));
                    tStreamWriter.Write("");
                    tStreamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Appends a new run stamped with the current time, which becomes the item that -1 refers
        /// to in the other methods, and returns true.
        /// </summary>
        public Boolean NewItem(String sExcuteFunction)
        {
            SummaryItem tItem = new SummaryItem(mDeviceCount);
            if (tItem != null)
            {
                tItem.SetExcuteFunction(sExcuteFunction);
                SummaryItems.Add(tItem);
                mCount++;
                return true;
            }

            return false;
        }

        /// <param name="nIndex">Summary.SummaryItem index (-1 == last index)</param>
        /// <returns>DateTime string</returns>
        public String GetSummaryInfo(int nIndex, SummaryItemType eType)
        {
            // Indexes are 1-based: 1 is the first item and -1 is rewritten to Count, the last; 0
            // or values above Count make the list access throw ArgumentOutOfRangeException.
            if (SummaryItems.Count == 0)
                return null;
            if (nIndex == -1)
                nIndex = SummaryItems.Count;

            /* Get Summary's SummaryItem */
            SummaryItem tItem = (SummaryItem)SummaryItems[nIndex - 1];

            String sContent = "";
            switch (eType)
            {
                case SummaryItemType.StartDatetime:
                    // ffff gives ten-thousandths of a second, and in a custom format the '/' is
                    // replaced by the current culture's date separator.
                    sContent = tItem.GetStartDatetime().ToString("yyyy/MM/dd HH:mm:ss ffff");
                    break;
                case SummaryItemType.EndDatetime:
                    sContent = tItem.GetEndDatetime().ToString("yyyy/MM/dd HH:mm:ss ffff");
                    break;
                default:
                    return null;
            }

            return sContent;
        }

        /// <summary>
        /// Always closes the latest item: stamps its end time, marks it finished and stores the
        /// error code that GetSummary turns into a NOWORK line.
        /// </summary>
        public void SetSummaryEnd(int nErrorCode)
        {
            if (SummaryItems.Count == 0)
                return;

            int nIndex = SummaryItems.Count;
            SummaryItem tItem = (SummaryItem)SummaryItems[nIndex - 1];
            tItem.SetEndDatetime(DateTime.Now);
            tItem.SetFinished(true);
            tItem.ErrorCode = nErrorCode;
        }

        public Boolean ResetFilename()
        {
            Boolean bRest = false;

            // Today's date as an eight-digit yyyyMMdd string in the invariant culture; if the name
            // already contains it nothing changes and false is returned.
            String sSummaryFilename = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            String sGuidSummaryFilename;
            if (mName.IndexOf(sSummaryFilename) == -1)
            {
                int n, m;
                n = mName.IndexOf("_");

                // A rename needs at least two underscores; the eight characters right after the
                // first one are taken as the old date, e.g. "A_12345678_B.txt" has "12345678"
                // replaced with today's string.
                if (n != -1)
                {
                    m = mName.IndexOf("_", n + 1);
                    if (m != -1)
                    {
                        // Substring throws ArgumentOutOfRangeException if fewer than eight
                        // characters follow the first underscore, and Replace swaps every
                        // occurrence of those eight characters in the name, not only the first.
                        sGuidSummaryFilename = mName.Substring(n + 1, 8);

                        mName = mName.Replace(sGuidSummaryFilename, sSummaryFilename);
                        StreamWriter tStreamWriter;
                        // Only the newly named file is created empty; the file under the previous
                        // name is left as it was.
                        tStreamWriter = new StreamWriter(mPath + @"\" + mName, false, Encoding.GetEncoding("UTF-8"));
                        tStreamWriter.Write("");
                        tStreamWriter.Close();
                        bRest = true;
                    }
                }
            }


            return bRest;
        }

        public Boolean UpdateSummaryState(int nIndex, String sDeviceNum, String sDeviceState)
        {
            // Unlike GetSummaryInfo, an index above Count returns false instead of throwing; 0 and
            // negatives other than -1 still throw on the list access.
            if (SummaryItems.Count <= 0 || nIndex > SummaryItems.Count)
                return false;

            if (nIndex == -1)
                nIndex = SummaryItems.Count;

            SummaryItem tItem = (SummaryItem)SummaryItems[nIndex - 1];
            // Only the first filled slot with a matching device number is updated; true is
            // returned even when no slot matches.
            for (int n = 0; n < tItem.GetUsedCount(); n++)
            {
                if (String.Compare(tItem.GetDeviceNum(n), sDeviceNum) == 0)
                {
                    tItem.SetDeviceState(n, sDeviceState);
                    break;
                }
            }

            return true;
        }

        public Boolean SetSummary(int nIndex, String sDeviceNum, String sDeviceName, String sDeviceSerial,
            String sDeviceFirmware, String sDeviceSectors, String sDeviceSectorSize, Boolean bIsSource)
        {
            if (SummaryItems.Count <= 0 || nIndex > SummaryItems.Count)
                return false;

            /* Get Summary's SummaryItem */
            if (nIndex == -1)
                nIndex = SummaryItems.Count;
            SummaryItem tItem = (SummaryItem)SummaryItems[nIndex - 1];
            // Numeric fields arrive as text: Convert throws FormatException for non-numeric
            // strings and OverflowException for out-of-range ones, while null converts to 0. Every
            // new device starts in state "Detected".
            tItem.SetItem(sDeviceNum, sDeviceName, sDeviceSerial, sDeviceFirmware,
                Convert.ToUInt64(sDeviceSectors), Convert.ToInt32(sDeviceSectorSize), "Detected", bIsSource);

            return true;
        }

        public SummaryItem GetSummaryItem(int nIndex)
        {
            if (SummaryItems.Count == 0)
                return null;

            if (nIndex == -1)
                nIndex = SummaryItems.Count;

            // Returns the stored item itself, so changes made through it show up in later reports.
            return (SummaryItem)SummaryItems[nIndex - 1];
        }

        /// <param name="nIndex">Summary.SummaryItem index (-1 == last index)</param>
        /// <returns>Summary content</returns>
        public String GetSummary(int nIndex)
        {
            if (SummaryItems.Count == 0)
                return null;

            if (nIndex == -1)
                nIndex = SummaryItems.Count;

            /* Get Summary's SummaryItem */
            SummaryItem tItem = (SummaryItem)SummaryItems[nIndex - 1];

            String sContentTemp = "";
            String sContent = "";

            /* Get Title */
            sContentTemp = tItem.GetStartDatetime().ToString("yyyy/MM/dd HH:mm:ss ffff");
            sContent = sContent + "Start Datetime : " + sContentTemp + "\n";

            sContentTemp = tItem.GetExcuteFunction();
            sContent = sContent + "Select Function : " + sContentTemp + "\n";

            /* Header of Summary content */
            sContent += "Device Information :\n";

            /* decimal system or binary system*/
            int nSystem = 2;
            // nSystem chooses the fifth column: 1 prints the raw sector count under Total_Sectors,
            // any other value prints capacity under Total_Capacity; it is fixed at 2 here.
            if (nSystem == 1)
            {
                sContent += "+------+----------------------------------------+------------------------------------+----------+---------------+-----+--------+\n";
                sContent += "|Locate|              Device_Vender             |            Serial_Number           | Firmware | Total_Sectors |Bytes| Result |\n";
                sContent += "+------+----------------------------------------+------------------------------------+----------+---------------+-----+--------+\n";
            }
            else
            {
                sContent += "+------+----------------------------------------+------------------------------------+----------+---------------+-----+--------+\n";
                sContent += "|Locate|              Device_Vender             |            Serial_Number           | Firmware | Total_Capacity|Bytes| Result |\n";
                sContent += "+------+----------------------------------------+------------------------------------+----------+---------------+-----+--------+\n";
            }


            /* Device Information */
            int nUsedCount = tItem.GetUsedCount();
            // An item with no devices gets an error line in place of device rows.
            if (nUsedCount == 0)
                sContent += "ERROR : NO DEVICE FOUND!!\n";

            for (int i = 0; i < nUsedCount; i++)
            {
                /* Locate */
                sContentTemp = tItem.GetDeviceNum(i);
                // Each cell is left-aligned and padded to its header width (6, 40, 36, 10, 15, 5
                // and 8); longer values are not cut, so they push the following columns out of
                // line.
                sContentTemp = String.Format("{0,-6}", sContentTemp);
                sContent = sContent + "|" + sContentTemp;

                /* Device_Vender */
                sContentTemp = tItem.GetDeviceName(i);
                sContentTemp = String.Format("{0,-40}", sContentTemp);
                sContent = sContent + "|" + sContentTemp;

                /* Serial_Number */
                sContentTemp = tItem.GetDeviceSerial(i);
                sContentTemp = String.Format("{0,-36}", sContentTemp);
                sContent = sContent + "|" + sContentTemp;

                /* Firmware */
                sContentTemp = tItem.GetDeviceFW(i);
                sContentTemp = String.Format("{0,-10}", sContentTemp);
                sContent = sContent + "|" + sContentTemp;

                /* Sector */
                UInt64 nSector = tItem.GetSector(i);
                if (nSystem == 1)
                {
                    sContentTemp = String.Format("{0,-15}", nSector);
                }
                else
                {
                    // Capacity is sectors × the recorded sector size. E.g. 1,953,525,168 sectors
                    // of 512 bytes gives "1.00 TB". The "{0:-15}" format does no padding on a
                    // string, so the while loop below pads it.
                    sContentTemp = String.Format("{0:-15}", Tools.ToDecimalPrefixString(nSector * (UInt64)tItem.GetSectorSize(i)));
                    while (sContentTemp.Length < 15)
                    {
                        sContentTemp += " ";
                    }
                }
                sContent = sContent + "|" + sContentTemp;

                /* Sector Size */
                sContentTemp = String.Format("{0,-5}", tItem.GetSectorSize(i));
                sContent = sContent + "|" + sContentTemp;

                sContentTemp = tItem.GetDeviceState(i);
                sContentTemp = String.Format("{0,-8}", sContentTemp);
                sContent = sContent + "|" + sContentTemp + "|\n";
            }

            sContent += "--------------------------------------------------------------------------------------------------------------------------------\n";
            // Rendering an item with no devices closes it as a side effect, with the end time set
            // to now, so the finished block below is printed for it.
            if (nUsedCount == 0)
            {
                tItem.SetEndDatetime(DateTime.Now);
                tItem.SetFinished(true);
            }

            /* If summary item is finished, then show End time and execute time */
            if (tItem.IsFinished())
            {
                sContentTemp = tItem.GetEndDatetime().ToString("yyyy/MM/dd HH:mm:ss ffff");
                // The code is set through SetSummaryEnd or the ErrorCode property; the end time
                // and duration lines are added for any finished item whatever its code.
                if (tItem.ErrorCode == 1)
                {
                    sContent += "NOWORK : SOURCE NOT FOUND!\n";
                }
                if (tItem.ErrorCode == 2)
                {
                    sContent += "NOWORK : TARGET NOT FOUND!\n";
                }
                sContent = sContent + "End Datetime : " + sContentTemp + "\n";
                // TimeSpan's default text is [-][d.]hh:mm:ss[.fffffff], e.g. 00:02:05.1234567.
                sContentTemp = tItem.GetExcutedTime().ToString();
                sContent = sContent + "Executed Time : " + sContentTemp + "\n";
            }

            if (nUsedCount == 0)
            {
                // A row of asterisks closes the report of a run that found no devices.
                sContent += "********************************************************************************************************************************\n";
            }

            return sContent;
        }
    }
}
