/*
 * Holds one loaded dat file together with a concentration and a multiplier. Read-only properties
 * forward the file's name, data, channels and output details. The values are fixed at
 * construction, and Clone copies the file through the file's own Clone.
 */
using clsImgAggrPrj;
using System;
using System.Linq;

namespace SAngler
{
    public class clsSubtractFileInfo : ICloneable
    {

        clsDatFile m_cFile;
        public string File { get { return m_cFile.FileName; } }
        private double m_dMulti = 1.0;
        public double Conc { get { return m_dConc; } }
        public double Multi { get { return m_dMulti; } }
        emProcessUnit m_emUnit;
        public emProcessUnit Unit { get { return m_emUnit; } }
        public clsDatDataParam[] Data { get { return m_cFile.Data.ToArray(); } }
        public clsCounterCh Ch { get { return m_cFile.Ch; } }
        public clsCounterCh DarkCh { get { return m_cFile.DarkCh; } }

        public clsImgAggrPrj.emOutputType OutputType { get { return m_cFile.OutputType; } }
        public string[] ImageFiles { get { return m_cFile.ImageFiles; } }
        public string CounterFile { get { return m_cFile.CounterFile; } }
        private string m_sErrMsg = "";
        public string ErrMsg { get { return m_sErrMsg; } }
        private double m_dConc = 1.0;
        /// <summary>
        /// Leaves m_cFile null, so the properties that forward to the file only work once Clone has
        /// filled it.
        /// </summary>
        public clsSubtractFileInfo()
        {

        }
        public clsSubtractFileInfo(string sFile, double dConc, double dMulti)
        {
            m_cFile = new clsDatFile();
            // A missing or unloadable file returns early. m_cFile stays as a fresh clsDatFile,
            // Conc and Multi keep 1.0, Unit keeps its default, and ErrMsg is not set.
            if (!clsCommonUtil.chkFileExists(sFile)) return;
            if (!m_cFile.LoadDatFile(sFile)) return;

            m_dConc = dConc;
            m_dMulti = dMulti;
            m_emUnit = m_cFile.Unit;
        }
        ~clsSubtractFileInfo()
        {
            m_cFile = null;
        }
        public clsSubtractFileInfo Clone()
        {
            clsSubtractFileInfo result = new clsSubtractFileInfo();

            // Unit is copied here, so a clone keeps the Unit of the loaded file.
            result.m_cFile = m_cFile.Clone();
            result.m_emUnit = m_emUnit;
            result.m_dConc = m_dConc;
            result.m_dMulti = m_dMulti;

            return result;
        }
        #region ICloneable メンバー
        Object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion
    }
}
