/*
 * Loads a DAT text file line by line: header lines starting with "# " and a known key set the
 * output type, DAT type, processing unit, image list, counter file path and three channel
 * settings, and lines starting with a digit become clsDatDataParam rows. After reading, rows are
 * sorted by Col1, and when no unit line appeared the unit is inferred from how many image lines
 * were read. A load succeeds only when at least one data row parsed. clsDatDataParamEx pairs a row
 * with a count and keeps its own copy of the row it is given.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SAngler
{

    /// <summary>
    /// DATファイル
    /// </summary>
    public class clsDatFile : ICloneable
    {
        #region public プロパティ
        /// <summary>
        /// 【プロパティ】エラーメッセージ取得
        /// </summary>
        public string ErrMsg { get { return this.m_sErrMsg; } }

        /// <summary>
        /// 【プロパティ】読み込んだファイル
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 【プロパティ】出力タイプ
        /// </summary>
        public emOutputType OutputType { get; set; }

        /// <summary>
        /// [Counter file path]値取得・設定
        /// </summary>
        public string CounterFile { get; set; }

        /// <summary>
        /// 【プロパティ】データ項目
        /// </summary>
        public clsDatDataParam[] Data
        {
            get { return m_arrData.ToArray(); }
            set
            {
                // A null assignment clears the rows; any other array is appended to the existing
                // rows instead of replacing them, so assigning two rows to a file holding three
                // leaves five.
                if (value == null)
                {
                    m_arrData.Clear();
                }
                else
                {
                    m_arrData.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Set only when LoadDatFile reads the matching channel line, so a new instance returns
        /// null here and from the two properties below.
        /// </summary>
        public clsCounterCh Ch { get { return _cCh; } }
        public clsCounterCh ChSubDark { get { return _cChSubDark; } }
        public clsCounterCh DarkCh { get { return _cDarkCh; } }

        /// <summary>
        /// Holds both "# Image: " and "# Item: " entries in file order, returned as a copy.
        /// </summary>
        public string[] ImageFiles { get { return _ImageFiles.ToArray(); } }
        public emProcessUnit Unit { get { return _emUnit; } }
        public emDatType Type { get { return _emType; } }

        #endregion public プロパティ

        #region public メソッド

        /// <summary>
        /// コピー
        /// </summary>
        /// <returns>現在のクラスのコピー</returns>
        public clsDatFile Clone()
        {
            clsDatFile retX = new clsDatFile();
            retX.FileName = FileName;
            retX.OutputType = OutputType;
            // The copy gets its own list but the same clsDatDataParam objects, so editing a row
            // through one instance shows in the other.
            retX.m_arrData = new List<clsDatDataParam>(m_arrData);
            // Channel settings are copied through the clsCounterCh copy constructor only when
            // present, so a null channel stays null in the copy.
            if (_cCh != null)
            {
                retX._cCh = new clsCounterCh(_cCh);
            }
            if (_cChSubDark != null)
            {
                retX._cChSubDark = new clsCounterCh(_cChSubDark);
            }
            if (_cDarkCh != null)
            {
                retX._cDarkCh = new clsCounterCh(_cDarkCh);
            }
            retX.CounterFile = CounterFile;

            return retX;
        }
        /// <summary>
        /// コピー
        /// </summary>
        /// <returns>現在のクラスのコピー</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// インスタンスの内容をクリア
        /// </summary>
        public void Clear()
        {
            // プロパティを初期値に戻す
            FileName = "";
            OutputType = (emOutputType)(-1);

            // メンバ変数を初期化
            m_arrData.Clear();
            _ImageFiles.Clear();
        }
        #endregion public メソッド

        #region private メンバ変数
        emDatType _emType;

        string m_sErrMsg = "";

        List<clsDatDataParam> m_arrData = new List<clsDatDataParam>();

        List<string> _ImageFiles = new List<string>();

        clsCounterCh _cCh;
        clsCounterCh _cChSubDark;
        clsCounterCh _cDarkCh;
        emProcessUnit _emUnit;
        #endregion private メンバ変数

        public clsDatFile()
        {
            // Starts every instance with empty rows and an empty image list through Clear.
            this.Clear();
        }

        #region public メソッド

        /// <summary>
        /// ファイル内容を読み込む
        /// </summary>
        /// <param name="sFile">ファイルパス</param>
        /// <returns>処理結果 成功:true 失敗:false</returns>
        public bool LoadDatFile(string sFile)
        {
            bool bRetValue = false;
            string[] sContents = null;
            string sErr = "";
            string sWork = "";
            // Reset before reading, so a file without a "# Unit: " line reaches the inference
            // below instead of keeping the previous load's unit.
            _emUnit = emProcessUnit.None;

            try
            {
                //ファイルの読み込み
                if (sFile.Length > 0)
                {
                    if (clsCommonUtil.getFileContents(sFile, ref sContents, ref sErr) == true)
                    {
                        // 空行で初期化
                        this.m_arrData = new List<clsDatDataParam>();
                        _ImageFiles.Clear();

                        //各行読み込み
                        foreach (string sLine in sContents)
                        {
                            // Either header form sets OutputType, and if both appear the later
                            // line wins.
                            if (Regex.IsMatch(sLine, @"^# 1st. Column: ") ||
                                Regex.IsMatch(sLine, @"^# X axis OutputType: "))
                            {
                                if (Regex.IsMatch(sLine, @"^# 1st. Column: "))
                                {
                                    sWork = sLine.Replace("# 1st. Column: ", "").Trim();
                                }
                                else if (Regex.IsMatch(sLine, @"^# X axis OutputType: "))
                                {
                                    sWork = sLine.Replace("# X axis OutputType: ", "").Trim();
                                }

                                clsConfigProcess clsCnfPr = new clsConfigProcess();

                                //出力形式セット
                                this.OutputType = clsCnfPr.getOutputTypeToString(sWork);
                                clsCnfPr = null;
                            }

                            else if (Regex.IsMatch(sLine, @"^# Type: "))
                            {
                                sWork = sLine.Replace("# Type: ", "").Trim();
                                _emType = clsDatUtil.GetDatTypeToTypeName(sWork);
                            }

                            else if (Regex.IsMatch(sLine, @"^# Unit: "))
                            {
                                sWork = sLine.Replace("# Unit: ", "").Trim();
                                // Compares the text with the names of enum values 0 to 4; text
                                // matching none of them leaves the unit at None, so the inference
                                // below applies.
                                for (int i = 0; i < 5; i++)
                                {
                                    if (sWork.Equals(((emProcessUnit)i).ToString()))
                                    {
                                        _emUnit = (emProcessUnit)i;
                                        break;
                                    }
                                }
                            }
                            else if (Regex.IsMatch(sLine, @"^# Image: "))
                            {
                                sWork = sLine.Replace("# Image: ", "").Trim();
                                _ImageFiles.Add(sWork);
                            }
                            else if (Regex.IsMatch(sLine, @"^# Item: "))
                            {
                                sWork = sLine.Replace("# Item: ", "").Trim();
                                // Item lines go into the same list as image lines, so both count
                                // toward the unit inference.
                                _ImageFiles.Add(sWork);
                            }
                            else if (Regex.IsMatch(sLine, @"^# Counter file: "))
                            {
                                sWork = sLine.Replace("# Counter file: ", "").Trim();
                                CounterFile = sWork;
                            }
                            else if (Regex.IsMatch(sLine, @"^# Ch: "))
                            {
                                sWork = sLine.Replace("# Ch: ", "").Trim();
                                _cCh = clsDatUtil.GetChCount(sWork);
                            }
                            else if (Regex.IsMatch(sLine, @"^# Ch\(SubtractDark\): "))
                            {
                                sWork = sLine.Replace("# Ch(SubtractDark): ", "").Trim();
                                _cChSubDark = clsDatUtil.GetChCount(sWork);
                            }
                            else if (Regex.IsMatch(sLine, @"^# DarkCh: "))
                            {
                                sWork = sLine.Replace("# DarkCh: ", "").Trim();
                                _cDarkCh = clsDatUtil.GetChCount(sWork);
                            }
                            else if (Regex.IsMatch(sLine, @"^\d"))
                            {
                                //データ項目
                                clsDatDataParam cNewData = new clsDatDataParam();
                                // Rows that fail to parse are skipped without an error message.
                                if (this.GetLineDataValue(sLine, "\t", ref cNewData))
                                {
                                    this.m_arrData.Add(cNewData);
                                }
                            }
                        }

                        //プロパティの設定
                        if (m_arrData.Count > 0)
                        {
                            //m_arrDataをCol1順に並び替える
                            m_arrData.Sort(new Comparison<clsDatDataParam>(clsDatDataParam.CompareCol1Data));

                            // FileName and success are set only when at least one row was read; a
                            // file with headers but no rows returns false and leaves ErrMsg
                            // unchanged.
                            this.FileName = sFile;
                            bRetValue = true;
                        }

                        // For example, no unit line and one image line give Individual, three
                        // image lines give AllAverage, and no image line leaves None.
                        if (_emUnit.Equals(emProcessUnit.None))
                        {
                            if (_ImageFiles.Count == 1)
                            {
                                _emUnit = emProcessUnit.Individual;
                            }
                            else if (_ImageFiles.Count > 1)
                            {
                                _emUnit = emProcessUnit.AllAverage;
                            }
                        }
                    }
                    else
                    {
                        bRetValue = false;
                        m_sErrMsg = sErr;
                    }
                }
            }
            catch (Exception err)
            {
                m_sErrMsg = err.Message;
                bRetValue = false;
            }

            return bRetValue;
        }

        /// <summary>
        /// 現在の行の内容を分割して、clsDatDataParamのインスタンスに値を設定する
        /// </summary>
        /// <param name="line">ファイルから読み込んだ1行の実データ</param>
        /// <param name="split">ファイル区切り文字列</param>
        /// <param name="retData">clsDatDataParamのインスタンス</param>
        /// <returns>処理結果：成功 true, 失敗 false</returns>
        public bool GetLineDataValue(string line, string split, ref clsDatDataParam retData)
        {
            bool bRetValue = true;
            // Each character of split acts as a separator; LoadDatFile passes "\t", so fields are
            // tab-separated and two tabs in a row yield an empty field that fails to parse.
            char[] cSplit = split.ToCharArray();

            //ファイル区切りはスペースとタブのみ許容する
            string[] arrData = line.Split(cSplit);

            // retData is always replaced with a new instance, discarding whatever object the
            // caller passed in.
            retData = new clsDatDataParam();
            double col1 = 0.0;
            double col2 = 0.0;
            double col3 = 0.0;

            //データ分割結果が2未満の場合は読み込み途中で終了と判定する。
            if (arrData.Length < 2)
            {
                bRetValue = false;
            }
            else
            {
                // Col1 and Col2 are required, both are tried even after the first fails, and
                // parsing follows the current culture's number format.
                if (double.TryParse(arrData[0], out col1))
                {
                    retData.Col1 = col1;
                }
                else
                {
                    bRetValue = false;
                }
                if (double.TryParse(arrData[1], out col2))
                {
                    retData.Col2 = col2;
                }
                else
                {
                    bRetValue = false;
                }
                // Col3 is optional: a missing or non-numeric third field leaves it at 0.0 and does
                // not fail the line, so "1.5\t2\tx" gives 1.5, 2, 0 and true, while "1.5" alone
                // gives false.
                if (arrData.Length > 2 && double.TryParse(arrData[2], out col3))
                {
                    retData.Col3 = col3;
                }
            }

            return bRetValue;
        }
        #endregion public メソッド
    }

    /// <summary>
    /// DAT出力データ
    /// </summary>
    public class clsDatDataParam : ICloneable
    {
        #region public プロパティ
        /// <summary>
        /// 【プロパティ】Col1値
        /// </summary>
        public double Col1 { get; set; }
        /// <summary>
        /// 【プロパティ】Col2値
        /// </summary>
        public double Col2 { get; set; }

        /// <summary>
        /// 【プロパティ】Col3値
        /// </summary>
        public double Col3 { get; set; }
        #endregion public プロパティ

        #region public メソッド

        /// <summary>
        /// このクラスのコピー
        /// </summary>
        /// <returns>コピーされたこのクラス</returns>
        public clsDatDataParam Clone()
        {
            return new clsDatDataParam()
            {
                Col1 = Col1,
                Col2 = Col2,
                Col3 = Col3,
            };
        }
        /// <summary>
        /// このクラスのコピー
        /// </summary>
        /// <returns>コピーされたこのクラス</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// All columns start at 0.0, which is the value an optional Col3 keeps when the line lacks
        /// it.
        /// </summary>
        public clsDatDataParam()
        {
            this.Col1 = 0.0;
            this.Col2 = 0.0;
            this.Col3 = 0.0;
        }
        // ====================================================
        //比較処理
        //--
        //		戻り値
        //			<0:a<bの場合
        //			=0:a=bの場合
        //			>0:a>bの場合
        // ====================================================
        public static int CompareCol1Data(clsDatDataParam a, clsDatDataParam b)
        {
            // Orders rows by Col1 in ascending order.
            return a.Col1.CompareTo(b.Col1);
        }

        #endregion public メソッド
    }

    /// <summary>
    /// Pairs a DAT row with a count value and holds its own copy of the row.
    /// </summary>
    public class clsDatDataParamEx : ICloneable
    {
        #region public プロパティ
        public int Count { get; set; }
        public clsDatDataParam DatData
        {
            get { return this.m_cDatData; }
            // Stores a clone, so later changes to the passed object do not affect this instance,
            // and a null value throws when Clone is called on it; the getter returns the stored
            // object itself, so edits through it do change it.
            set { this.m_cDatData = value.Clone(); }
        }
        #endregion public プロパティ

        #region public メソッド

        /// <summary>
        /// このクラスのコピー
        /// </summary>
        /// <returns>コピーされたこのクラス</returns>
        public clsDatDataParamEx Clone()
        {
            // Both the count and the row are copied, so the clone shares no row object with this
            // instance.
            return new clsDatDataParamEx()
            {
                Count = Count,
                m_cDatData = m_cDatData.Clone(),
            };
        }
        /// <summary>
        /// このクラスのコピー
        /// </summary>
        /// <returns>コピーされたこのクラス</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        public clsDatDataParamEx()
        {
            this.Count = 0;
            // Starts with a zeroed row, so Clone can call m_cDatData.Clone() on a freshly built
            // instance.
            this.m_cDatData = new clsDatDataParam();
        }
        #endregion public メソッド

        #region private メンバ
        private clsDatDataParam m_cDatData;
        #endregion private メンバ
    }
}
