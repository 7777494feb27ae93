/*
 * Reads processor information once at construction, one stSystemInfo entry per processor instance
 * that WMI reports. Each entry holds a core count, a logical processor count and a name. CpuNum
 * counts the entries and TotalLogicalProcessor sums their logical processors, while GetSystemInfo
 * returns one entry by index. Calling GetProcessorInfo again replaces the whole array.
 */
using System;
using System.Management;

namespace SAngler
{
    public class clsSystemInfoFunc : ICloneable
    {
        private stSystemInfo[] _sysInfo;

        public int CpuNum
        {
            get
            {
                int count = 0;
                if(_sysInfo != null)
                {
                    count = _sysInfo.Length;
                }

                return count;
            }
        }

        public int TotalLogicalProcessor
        {
            get
            {
                int count = 0;
                // Example: two processor entries with 8 logical processors each give 16.
                for(int i = 0; i < _sysInfo.Length; i++)
                {
                    count += (int)_sysInfo[i].uiLogicalProcessorNum;
                }
                return count;
            }
        }

        public clsSystemInfoFunc Clone()
        {
            // The constructor runs the WMI query again before the array is replaced by a copy of
            // this one. Copying the structs gives the clone its own array.
            clsSystemInfoFunc cFunc = new clsSystemInfoFunc();

            cFunc._sysInfo = new stSystemInfo[_sysInfo.Length];
            Array.Copy(_sysInfo, cFunc._sysInfo, _sysInfo.Length);
            return cFunc;
        }

        #region[ICloneable メンバー]
        Object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion

        /// <summary>
        /// コンストラクタ（初回に情報取得）
        /// </summary>
        public clsSystemInfoFunc()
        {
            GetProcessorInfo();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsSystemInfoFunc()
        {
            _sysInfo = null;
        }

        /// <summary>
        /// CPU情報の取得
        /// </summary>
        public void GetProcessorInfo()
        {
            ManagementObjectCollection moc;
            try
            {
                moc = new ManagementClass("Win32_Processor").GetInstances();
            }
            catch (NotImplementedException)
            {
                // WMI is not implemented under Mono: one entry with the logical processor count.
                _sysInfo = new stSystemInfo[] { new stSystemInfo((uint)Environment.ProcessorCount, (uint)Environment.ProcessorCount, "") };
                return;
            }

            uint CoreNum = 0;
            uint LogicalProcessor = 0;
            string Name = "";

            // The array is sized from the collection count before enumeration, and i fills it in
            // enumeration order.
            _sysInfo = new stSystemInfo[moc.Count];
            int i = 0;

            foreach(ManagementObject mo in moc)
            {
                // Convert.ToUInt32 turns a missing (null) property value into 0.
                CoreNum             = Convert.ToUInt32(mo.GetPropertyValue("NumberOfCores"));
                LogicalProcessor    = Convert.ToUInt32(mo.GetPropertyValue("NumberOfLogicalProcessors"));
                Name                = mo.GetPropertyValue("Name").ToString();
                _sysInfo[i] = new stSystemInfo(CoreNum, LogicalProcessor, Name);
                i++;
            }
        }

        /// <summary>
        /// 指定インデックスのシステム情報を取得
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        public stSystemInfo GetSystemInfo(int iIndex)
        {
            // An index outside 0 to CpuNum - 1 throws IndexOutOfRangeException.
            return _sysInfo[iIndex];
        }
    }

    public struct stSystemInfo
    {
        public uint uiCoreNum;
        public uint uiLogicalProcessorNum;
        public string sName;

        public stSystemInfo(uint uiEntCoreNum, uint uiEntLpNum,string sEntName)
        {
            uiCoreNum = uiEntCoreNum;
            uiLogicalProcessorNum = uiEntLpNum;
            sName = sEntName;
        }
    }
}
