/*
 * Writes a three-column data file (x value, I(export) and its standard error) under a commented
 * header that records the measurement and how the columns were formed. Before OutputData is
 * called, the caller fills the instance: the path through SetOutputFile, the rows through SetData,
 * per-category counter results and transmittances through the inherited setters, and the facility
 * and I0/I1 area names. OutputData rebuilds the inherited line list in a fixed order and hands it
 * to WriteLines. That order is run metadata, source files, column legend and formulas,
 * counter-file blocks, averages and transmittances, then data rows. The base type given to the
 * constructor decides which file labels, formulas and categories appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Absデータ結果生成クラス
    /// </summary>
    public class clsOutputAbs : clsOutputCategory
    {
        /// <summary>ファイル</summary>
        private const string FILE_EXTENSION = "_abs.dat";
        /// <summary>被積分値データ</summary>
        private clsDatFile m_cData = null;
        /// <summary>試料から凹面鏡までの距離(m)</summary>
        private double m_dDistance = 0d;
        /// <summary>波長(mm)</summary>
        private double m_dWavelength = 0d;
        /// <summary>ベース種別</summary>
        private emAbsBaseType m_emBaseType;

        /// <summary>ベース</summary>
        public emAbsBaseType BaseType
        {
            // The base type has no setter; it stays as passed to the constructor for the life of
            // the instance.
            get { return m_emBaseType; }
        }
        /// <summary>ファイル[CELL]</summary>
        private string m_sFirstFile = "";
        /// <summary>ファイル[CELL]</summary>
        public string CellFile
        {
            // m_sFirstFile backs both CellFile and AirFile, so setting either one replaces the
            // other; OutputData prints it as CellFile for a Cell base and as AirFile for an Air
            // base.
            get { return m_sFirstFile; }
            set { m_sFirstFile = value; }
        }

        /// <summary>
        /// Backs both WaterFile and StdFile, which therefore share one value; for an Air base
        /// OutputData prints it under the GcFile label.
        /// </summary>
        private string m_sSecondFile = "";
        /// <summary>ファイル[Water]</summary>
        public string WaterFile
        {
            get { return m_sSecondFile; }
            set { m_sSecondFile = value; }
        }

        /// <summary>ファイル[AIR]</summary>
        public string AirFile
        {
            // Reads and writes the same field as CellFile.
            get { return m_sFirstFile; }
            set { m_sFirstFile = value; }
        }

        /// <summary>ファイル[STD]</summary>
        public string StdFile
        {
            // Reads and writes the same field as WaterFile.
            get { return m_sSecondFile; }
            set { m_sSecondFile = value; }
        }

        /// <summary>試料から凹面鏡までの距離(m)</summary>
        public double Distance
        {
            get { return m_dDistance; }
            set { m_dDistance = value; }
        }

        /// <summary>波長(mm)</summary>
        public double Wavelength
        {
            get { return m_dWavelength; }
            set { m_dWavelength = value; }
        }

        /// <summary>
        /// 被積分値データ結果生成クラス
        /// </summary>
        /// <param name="emBase">ベース種別</param>
        /// <param name="sApplication">アプリケーション名</param>
        /// <param name="sVersion">バージョン</param>
        public clsOutputAbs(emAbsBaseType emBase, string sApplication, string sVersion)
            : base(emOutputDataType.AbsSubtract, sApplication, sVersion)
        {
            m_emBaseType = emBase;
            // Sets the inherited category used as the transmittance reference; Air is also that
            // field's initial value.
            m_emTransmittanceStandardCategory = emFileCategory.Air;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsOutputAbs()
        {
            m_cData = null;
        }

        /// <summary>
        /// 結果ファイルの設定
        /// </summary>
        /// <param name="sDir">ディレクトリ</param>
        /// <param name="sFile">ファイル</param>
        public void SetOutputFile(string sDir, string sFile)
        {
            // The path becomes the normalized directory, then the base name of sFile without its
            // extension, then "_abs.dat"; for example, sFile "run1.dat" yields "run1_abs.dat" in
            // sDir.
            SetOutputFile(sDir, sFile, FILE_EXTENSION);
        }

        /// <summary>
        /// 被積分値データの設定
        /// </summary>
        /// <param name="cData">被積分値データ</param>
        public void SetData(clsDatFile cData)
        {
            // Stores the result of cData.Clone() rather than cData itself; OutputData dereferences
            // m_cData, so this must be called first.
            m_cData = cData.Clone();
        }

        /// <summary>
        /// 結果生成
        /// </summary>
        /// <returns></returns>
        public bool OutputData()
        {
            // Clearing makes every call produce a complete file from scratch, dropping any lines
            // added earlier through SetLine.
            m_arrLines.Clear();
            string sLine = "";
            string[] arr = null;

            // The timestamp is taken when the file is generated and kept in m_sDate.
            m_sDate = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

            sLine = "# Date: " + m_sDate;
            m_arrLines.Add(sLine);
            sLine = "# " + m_sApplication + " Version: " + m_sVersion;
            m_arrLines.Add(sLine);
            sLine = "# Type: " + m_emType.ToString();
            m_arrLines.Add(sLine);
            sLine = "# Base: " + m_emBaseType.ToString();
            m_arrLines.Add(sLine);
            sLine = "# X axis OutputType: " + GetOutputString();
            m_arrLines.Add(sLine);
            // Distance and wavelength use the pattern returned by getFormatToString(5); later
            // averages use plain ToString.
            sLine = "# Camera distance: " + m_dDistance.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);
            sLine = "# Wavelength: " + m_dWavelength.ToString(clsCommonUtil.getFormatToString(5));
            m_arrLines.Add(sLine);

            // A Cell base prints the two file fields as CellFile and WaterFile, an Air base as
            // AirFile and GcFile; any other base prints neither.
            switch (m_emBaseType)
            {
                case emAbsBaseType.Cell:
                    sLine = "# CellFile: " + m_sFirstFile;
                    m_arrLines.Add(sLine);
                    sLine = "# WaterFile: " + m_sSecondFile;
                    m_arrLines.Add(sLine);
                    break;
                case emAbsBaseType.Air:
                    sLine = "# AirFile: " + m_sFirstFile;
                    m_arrLines.Add(sLine);
                    sLine = "# GcFile: " + m_sSecondFile;
                    m_arrLines.Add(sLine);
                    break;
                default:
                    break;
            }
            m_arrLines.Add("##");
            // The first column is labelled with the same OutputType text as the X axis line above,
            // so OutputType must be set before this call.
            sLine = "# 1st. Column: " + GetOutputString();
            m_arrLines.Add(sLine);
            sLine = "# 2st. Column: I(export)";
            m_arrLines.Add(sLine);
            sLine = "# 3st. Column: SE I(export)";
            m_arrLines.Add(sLine);
            // These lines only document how columns 2 and 3 were computed; for a Cell base the
            // standard error is the square root of the sum of the squared standard errors, each
            // divided by its own transmittance.
            switch (m_emBaseType)
            {
                case emAbsBaseType.Cell:
                    sLine = "# I(export) = (I_water / T_water) - (I_cell / T_cell)";
                    m_arrLines.Add(sLine);
                    sLine = "# SE I(export) = [ (SE I_water / T_water)^2 + (SE I_cell / T_cell)^2 ]^(1/2)";
                    m_arrLines.Add(sLine);
                    break;
                case emAbsBaseType.Air:
                    sLine = "# I(export) = (I_std / T_std) - (I_air / T_air)";
                    m_arrLines.Add(sLine);
                    sLine = "# SE I(export) = [ (SE I_std / T_std)^2 + (SE I_air / T_air)^2 ]^(1/2)";
                    m_arrLines.Add(sLine);
                    break;
                default:
                    break;
            }
            sLine = "# SE = Standard error.";
            m_arrLines.Add(sLine);

            m_arrLines.Add("##");
            sLine = "# Facility: " + m_sFacility;
            m_arrLines.Add(sLine);
            sLine = "# I0 cnt: " + m_sCol0 + ", I1 cnt: " + m_sCol1;
            m_arrLines.Add(sLine);

            // Dark and Air blocks are always written; each block ends with "##", and a category
            // with no counter file still gets a block that reads "None".
            m_arrLines.Add("##");
            arr = GetOutputCounterFileInfo(emFileCategory.Dark);
            m_arrLines.AddRange(arr);

            arr = GetOutputCounterFileInfo(emFileCategory.Air);
            m_arrLines.AddRange(arr);

            // A Cell base adds the Cell block and then the Water block; an Air base adds only the
            // Gc block.
            switch (m_emBaseType)
            {
                case emAbsBaseType.Cell:
                    //cell/waterあり.  細胞懸濁液試料
                    arr = GetOutputCounterFileInfo(emFileCategory.Cell);
                    m_arrLines.AddRange(arr);

                    arr = GetOutputCounterFileInfo(emFileCategory.Water);
                    m_arrLines.AddRange(arr);
                    break;
                case emAbsBaseType.Air:
                    //gcあり.  平板試料。
                    arr = GetOutputCounterFileInfo(emFileCategory.Gc);
                    m_arrLines.AddRange(arr);
                    break;
                default:
                    break;
            }

            // The averages and transmittances below use default double formatting, not a fixed
            // number of digits.
            sLine = "# Dark I0: " + this._stDark.dI0Average.ToString(
                ) + ", I1: " + this._stDark.dI1Average.ToString();
            m_arrLines.Add(sLine);

            sLine = "# Air I1/I0: " + this._stAir.dAverage.ToString();
            m_arrLines.Add(sLine);

            // T_air is printed for every base type, so TransmittanceAir must be set before this
            // call.
            sLine = "# T_air: " + TransmittanceAir.ToString();
            m_arrLines.Add(sLine);

            switch (m_emBaseType)
            {
                case emAbsBaseType.Cell:
                    // The Cell ratio and T_cell appear only when Cell files were recorded; the
                    // Water lines follow in either case.
                    if (this._stCell.arrFiles.Length != 0)
                    {
                        sLine = "# Cell I1/I0: " + this._stCell.dAverage.ToString();
                        m_arrLines.Add(sLine);
                        sLine = "# T_cell: " + TransmittanceCell.ToString();
                        m_arrLines.Add(sLine);
                    }

                    sLine = "# Water I1/I0: " + this._stWater.dAverage.ToString();
                    m_arrLines.Add(sLine);
                    sLine = "# T_water: " + TransmittanceWater.ToString();
                    m_arrLines.Add(sLine);

                    break;
                case emAbsBaseType.Air:
                    sLine = "# GC I1/I0: " + this._stGc.dAverage.ToString();
                    m_arrLines.Add(sLine);
                    sLine = "# T_gc: " + TransmittanceGc.ToString();
                    m_arrLines.Add(sLine);
                    break;
                default:
                    break;
            }

            m_arrLines.Add("##");
            // The count comes from the rows themselves; for example, three rows give "# Number of
            // DATA: 3" followed by three data lines.
            sLine = "# Number of DATA: " + m_cData.Data.Length.ToString();
            m_arrLines.Add(sLine);

            //データ
            for (int ii = 0; ii < m_cData.Data.Length; ii++)
            {
                // Each row is Col1, tab, Col2, tab, Col3, each formatted with ToString and no
                // fixed precision.
                sLine = m_cData.Data[ii].Col1.ToString() + "\t";
                sLine += m_cData.Data[ii].Col2.ToString() + "\t";
                sLine += m_cData.Data[ii].Col3.ToString();
                m_arrLines.Add(sLine);
            }
            // Returns true when the file was written; on failure it returns false and ErrMsg holds
            // the exception message.
            return WriteLines(m_sOutputFile, m_arrLines.ToArray());
        }
    }
}
