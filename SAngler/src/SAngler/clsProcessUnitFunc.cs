/*
 * Builds the jobs for one averaging run: per-file jobs, averaged groups, a Dark job and, for HDF
 * input, one Eiger order per frame. MakeArrProcessUnit first clears the old jobs. In autorun it
 * takes each image in the input folder not yet marked as processed; otherwise it follows the
 * process bits of the whole folder and of each range. Each job's ProcessName is the output folder
 * plus the job name plus ".dat". The processed list persists across builds until
 * ClearProcessedFile, so callers mark files with SetProcessedFile after handling them. Exceptions
 * during the build become ErrMsg and a false return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 平均化の処理単位（出力1件ごとの画像群）を作り、自動実行で処理済みのファイルを覚える
    /// </summary>
    public class clsProcessUnitFunc
    {
        /// <summary>ファイルごとの処理単位</summary>
        public stAveragingProcess[] ProcessUnitIndiv { get; private set; } = new stAveragingProcess[0];
        /// <summary>範囲ごとの平均の処理単位</summary>
        public stAveragingProcess[] ProcessUnitCollect { get; private set; } = new stAveragingProcess[0];
        /// <summary>Dark の処理単位</summary>
        public stAveragingProcess DarkUnit { get; private set; }
        /// <summary>Eiger の処理単位</summary>
        public clsEigerHdfOrder[] EigerProcessUnit { get; private set; } = new clsEigerHdfOrder[0];
        /// <summary>自動実行中か（処理済みのファイルを除く）</summary>
        public bool OnAutorun { get; set; }
        /// <summary>エラー内容</summary>
        public string ErrMsg { get; private set; } = "";

        /// <summary>出力フォルダ（処理名の置き場）</summary>
        private string m_sOutputPath = "";

        /// <summary>処理済みのファイル</summary>
        private List<string> m_arrProcessed = new List<string>();
        /// <summary>処理済みのファイル</summary>
        public string[] ProcessedFile { get { return m_arrProcessed.ToArray(); } }

        /// <summary>
        /// 処理単位を作る。入力フォルダの全画像に ProcessAll、範囲ごとに Process を見て、ビット 1 なら
        /// ファイルごと、ビット 2 なら平均（全画像の平均は PrcAllAveName）。処理名は出力フォルダの .dat。
        /// 自動実行中は入力フォルダの画像（接頭辞があればその名前のもの）のうち、まだ処理していないものを
        /// ファイルごとに処理する。
        /// </summary>
        /// <param name="cPython">Eiger 読み込み（HDF のとき）</param>
        /// <param name="sImgExt">画像の拡張子</param>
        /// <param name="stInfo">平均化条件</param>
        /// <param name="cDark">Dark の区分データ</param>
        /// <param name="sPrefix">自動実行で対象にするファイル名の接頭辞</param>
        /// <param name="sAutorunLog">自動実行のログファイル</param>
        /// <param name="retParam">HDF ファイルのパラメータ</param>
        public bool MakeArrProcessUnit(clsEigerHdfPythonFunc cPython, string sImgExt, stAveragingInfo stInfo, clsCategoryDataInfo cDark,
                                       string sPrefix, string sAutorunLog, ref clsEigerHdfParameter[] retParam)
        {
            // The per-file and average lists are assigned only at the end of the try block, so
            // after a failure they stay empty from ClearProcessUnit.
            ErrMsg = "";
            ClearProcessUnit();
            try
            {
                stAveragingProcess stDark = new stAveragingProcess();
                stDark.ProcessName = "Dark";
                // Dark takes cDark's files when present, otherwise an empty array. It is not
                // filtered by the processed list, and its ProcessName is plain "Dark", with no
                // folder and no .dat.
                stDark.Files = (cDark != null && cDark.Files != null) ? cDark.Files : new string[0];
                stDark.Unit = emProcessUnit.AllAverage;
                DarkUnit = stDark;

                List<stAveragingProcess> arrIndiv = new List<stAveragingProcess>();
                List<stAveragingProcess> arrCollect = new List<stAveragingProcess>();
                clsConfigProcess cConf = new clsConfigProcess();
                // A null output path becomes empty, so MakeUnit produces bare "name.dat" paths.
                m_sOutputPath = stInfo.OutputPath ?? "";

                // Autorun ignores ProcessAll and Ranges and builds no average jobs.
                if (OnAutorun)
                {
                    foreach (string sFile in GetImageFiles(cConf, stInfo.InputPath, sImgExt))
                    {
                        string sName = Path.GetFileName(sFile);
                        // A null or empty prefix accepts every file. Otherwise StartsWith does a
                        // case-sensitive test on the file name without its folder.
                        if (sPrefix != null && sPrefix.Length > 0 && !sName.StartsWith(sPrefix)) continue;
                        // The match is on the exact full path string, so a file marked under a
                        // differently written path is taken again.
                        if (m_arrProcessed.Contains(sFile)) continue;
                        arrIndiv.Add(MakeUnit(Path.GetFileNameWithoutExtension(sFile), new string[] { sFile }, emProcessUnit.Individual));
                    }
                    // This ordinal re-sort replaces the order from GetImageFiles. Example: "img10"
                    // sorts before "img2", because '1' < '2'.
                    arrIndiv.Sort((a, b) => string.CompareOrdinal(a.Files[0], b.Files[0]));
                }
                else
                {
                    // The whole-folder pass is skipped for HDF data. HDF files reach the jobs
                    // through EigerTargetFile in MakeEigerProcessUnit instead.
                    if (stInfo.ProcessAll != 0 && !stInfo.IsHdfData)
                    {
                        string[] arrAll = GetImageFiles(cConf, stInfo.InputPath, sImgExt);
                        // The per-file and average tests are separate, so one setting can give
                        // each file its own job and also put it into the folder average.
                        if (cConf.getPrcIndiv(stInfo.ProcessAll))
                        {
                            foreach (string sFile in arrAll)
                            {
                                arrIndiv.Add(MakeUnit(Path.GetFileNameWithoutExtension(sFile), new string[] { sFile }, emProcessUnit.Individual));
                            }
                        }
                        // No folder average is made when the folder has no images.
                        if (cConf.getPrcAverage(stInfo.ProcessAll) && arrAll.Length > 0)
                        {
                            arrCollect.Add(MakeUnit(stInfo.PrcAllAveName, arrAll, emProcessUnit.AllAverage));
                        }
                    }
                    // A null Ranges counts as no ranges. Ranges are still read here even when
                    // IsHdfData is set.
                    foreach (clsRangeSpecification cRange in stInfo.Ranges ?? new clsRangeSpecification[0])
                    {
                        List<string> arrFile = new List<string>();
                        foreach (clsFileItem cItem in cRange.RangeItem)
                        {
                            // Relative names are resolved against the input folder; rooted paths
                            // are kept as they are.
                            arrFile.Add(Path.IsPathRooted(cItem.FileName) ? cItem.FileName : Path.Combine(stInfo.InputPath, cItem.FileName));
                        }
                        // An empty range adds nothing, not even an empty average.
                        if (arrFile.Count == 0) continue;
                        if (cConf.getPrcIndiv(cRange.Process))
                        {
                            foreach (string sFile in arrFile)
                            {
                                // No duplicate check is made, so a file listed in both the folder
                                // pass and a range gets two per-file jobs with the same
                                // ProcessName.
                                arrIndiv.Add(MakeUnit(Path.GetFileNameWithoutExtension(sFile), new string[] { sFile }, emProcessUnit.Individual));
                            }
                        }
                        if (cConf.getPrcAverage(cRange.Process))
                        {
                            arrCollect.Add(MakeUnit(cRange.Name, arrFile.ToArray(), emProcessUnit.AllAverage));
                        }
                    }
                }
                ProcessUnitIndiv = arrIndiv.ToArray();
                ProcessUnitCollect = arrCollect.ToArray();
                // Eiger orders are built only for HDF data with a reader, in autorun as well.
                // Otherwise retParam keeps the caller's value.
                if (stInfo.IsHdfData && cPython != null)
                {
                    retParam = MakeEigerProcessUnit(cPython, stInfo);
                }
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>フォルダの画像（拡張子はカンマ区切りで複数可）を名前順に</summary>
        private static string[] GetImageFiles(clsConfigProcess cConf, string sDir, string sImgExt)
        {
            // Each extension becomes a "*"+extension pattern for Directory.GetFiles, which does
            // not search subfolders. A missing folder throws, and MakeArrProcessUnit catches it.
            List<string> arrFile = new List<string>();
            foreach (string sExt in cConf.getImgExtension(sImgExt))
            {
                arrFile.AddRange(Directory.GetFiles(sDir, "*" + sExt));
            }
            // All extensions are sorted together, so files with different extensions are
            // interleaved by name.
            arrFile.Sort(new LogicalStringComparer());
            return arrFile.ToArray();
        }

        private stAveragingProcess MakeUnit(string sName, string[] arrFile, emProcessUnit emUnit)
        {
            stAveragingProcess st = new stAveragingProcess();
            // Example: output folder "out" and name "s001" give "out\s001.dat" on Windows.
            st.ProcessName = Path.Combine(m_sOutputPath, sName + ".dat");
            st.Files = arrFile;
            st.Unit = emUnit;
            return st;
        }

        /// <summary>処理単位の数（HDF のときは Eiger の処理単位の数）</summary>
        public int GetProcessUnitNum(bool bHdf)
        {
            // Example: 5 per-file jobs and 2 averages give 7. For HDF only the Eiger orders are
            // counted, even if range jobs were also built.
            return bHdf ? EigerProcessUnit.Length : ProcessUnitIndiv.Length + ProcessUnitCollect.Length;
        }

        /// <summary>ファイルごとの処理単位の数</summary>
        public int GetProcessUnitNumIndex()
        {
            return ProcessUnitIndiv.Length;
        }

        /// <summary>範囲の平均の処理単位の数</summary>
        public int GetProcessUnitNumCollect()
        {
            return ProcessUnitCollect.Length;
        }

        /// <summary>処理済みのファイルを追加</summary>
        public void SetProcessedFile(string sFile)
        {
            // The exact-string check keeps each path in the list only once.
            if (!m_arrProcessed.Contains(sFile)) m_arrProcessed.Add(sFile);
        }

        /// <summary>処理済みのファイルを追加</summary>
        public void SetProcessedFile(string[] arrFile)
        {
            foreach (string sFile in arrFile) SetProcessedFile(sFile);
        }

        /// <summary>処理済みのファイルを消す</summary>
        public void ClearProcessedFile()
        {
            m_arrProcessed.Clear();
        }

        /// <summary>処理単位を消す</summary>
        public void ClearProcessUnit()
        {
            ProcessUnitIndiv = new stAveragingProcess[0];
            ProcessUnitCollect = new stAveragingProcess[0];
            EigerProcessUnit = new clsEigerHdfOrder[0];
            // Dark is reset to an empty job with Unit None, unlike the "Dark"/AllAverage job that
            // a build sets.
            DarkUnit = new stAveragingProcess() { ProcessName = "", Files = new string[0], Unit = emProcessUnit.None };
        }

        /// <summary>
        /// Eiger の処理単位: 範囲の画像と、対象ファイル（EigerTargetFile）の全画像を 1 枚ずつ指示にする。
        /// Process（対象ファイルは ProcessAll）のビット 1 なら画像ごとに出力し、ビット 2 なら組（範囲、
        /// または対象ファイル全体）の平均に加える。戻り値は使った HDF ファイルのパラメータ。
        /// </summary>
        private clsEigerHdfParameter[] MakeEigerProcessUnit(clsEigerHdfPythonFunc cPython, stAveragingInfo stInfo)
        {
            // lstParam caches each HDF file's parameters, so each file is read at most once per
            // build.
            List<clsEigerHdfParameter> lstParam = new List<clsEigerHdfParameter>();
            List<clsEigerHdfOrder> lstOrder = new List<clsEigerHdfOrder>();
            // Each range gets its own average group id (0, 1, …). All target-file frames share the
            // next id. Example: with 2 ranges, the target files use group 2.
            int iAverageId = 0;
            foreach (clsEigerEntryList cRange in stInfo.EigerRanges ?? new clsEigerEntryList[0])
            {
                foreach (string sItem in cRange.Items)
                {
                    // Items are tab-separated fields indexed by emEigerEntryFile. A missing field
                    // or a non-numeric index throws, and MakeArrProcessUnit catches it.
                    string[] arrItem = sItem.Split('\t');
                    AddEigerOrder(cPython, stInfo, lstParam, lstOrder, cRange.Process, iAverageId, cRange.AveName,
                        Path.Combine(stInfo.InputPath, arrItem[(int)emEigerEntryFile.file]), arrItem[(int)emEigerEntryFile.datalist],
                        int.Parse(arrItem[(int)emEigerEntryFile.index]));
                }
                // The id advances even when every item of the range was skipped because its bits
                // were zero, so group ids can have gaps.
                iAverageId++;
            }
            foreach (string sFile in stInfo.EigerTargetFile ?? new string[0])
            {
                foreach (stDatalist stList in GetEigerParameter(cPython, lstParam, sFile).Datalists)
                {
                    // stList.Value is used as the frame count, so frames 0 to Value-1 of every
                    // datalist each get an order.
                    for (int i = 0; i < stList.Value; i++)
                    {
                        // Target-file frames use ProcessAll and PrcAllAveName rather than range
                        // settings.
                        AddEigerOrder(cPython, stInfo, lstParam, lstOrder, stInfo.ProcessAll, iAverageId, stInfo.PrcAllAveName, sFile, stList.Name, i);
                    }
                }
            }
            EigerProcessUnit = lstOrder.ToArray();
            return lstParam.ToArray();
        }

        private void AddEigerOrder(clsEigerHdfPythonFunc cPython, stAveragingInfo stInfo, List<clsEigerHdfParameter> lstParam, List<clsEigerHdfOrder> lstOrder,
                                   int iProcess, int iAverageId, string sAveName, string sFile, string sDatalist, int iIndex)
        {
            // Bit 1 maps to Individual and bit 2 to Multi. Example: 3 gives Individual|Multi, 1
            // gives Individual only, and 0 adds no order.
            int iUnit = ((iProcess & 1) > 0 ? (int)emProcessUnit.Individual : 0) | ((iProcess & 2) > 0 ? (int)emProcessUnit.Multi : 0);
            if (iUnit == 0)
            {
                return;
            }
            // This is -1 when the datalist name is not among the file's datalists.
            int iDatalist = Array.FindIndex(GetEigerParameter(cPython, lstParam, sFile).Datalists, st => st.Name == sDatalist);
            // The id is the order's position in lstOrder, so ids run 0..n-1 without gaps. The same
            // id is reused for the file and datalist info.
            int iId = lstOrder.Count;
            stDatalistInfo stList = new stDatalistInfo(iId, iDatalist, sDatalist, new int[] { iIndex });
            stMainOrder stOrder = new stMainOrder(iId, new stEigerFileInfo[] { new stEigerFileInfo(iId, sFile, new stDatalistInfo[] { stList }) });
            lstOrder.Add(new clsEigerHdfOrder(iId, iAverageId, iUnit, stInfo.MaskFlg, stInfo.NormalizeFlg, stInfo.SubtractDark, sAveName, stInfo.FileRuleSerial, stOrder));
        }

        /// <summary>HDF ファイルのパラメータ（読んでいなければ読んで覚える。読めなければ例外）</summary>
        private clsEigerHdfParameter GetEigerParameter(clsEigerHdfPythonFunc cPython, List<clsEigerHdfParameter> lstParam, string sFile)
        {
            // The cache lookup uses the exact path string. A failed read throws with the file path
            // placed before the reader's ErrMsg.
            clsEigerHdfParameter cParam = lstParam.Find(c => c.HdfFile == sFile);
            if (cParam == null)
            {
                if (!cPython.GetParameters(sFile, ref cParam))
                {
                    throw new Exception(sFile + cPython.ErrMsg);
                }
                lstParam.Add(cParam);
            }
            return cParam;
        }
    }
}
