/*
 * Holds the settings and working state of one processing setup: the process configuration, the
 * loaded image aggregate, a pixel mask and auto-run bookkeeping. LoadImgData reads a set of image
 * files through clsImageObject, optionally normalising each file by its own sample and subtracting
 * a dark image, and stores the summed image as the only entry of an aggregate. The mask is a
 * jagged [y][x] int array where 1 marks a masked pixel; initMaskData must size it before
 * LoadMaskData adds points, while MakeMaskData fills a caller-sized array by thresholding the
 * first image of CLS_IMG_OPE. The remaining methods fill WinForms combo boxes and build display
 * text from the facility and detector entries of CLS_CONF_PRC. The loading and mask-building
 * methods catch exceptions and report failure through a false return and ErrMsg.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;

namespace SAngler
{
    /// <summary>
    /// 設定情報クラス
    /// </summary>
    public class clsSetup : ICloneable
    {
        /// <summary>
        /// MakeMaskData reads the first image of this aggregate, so it must hold at least one image
        /// first; clones share the same instance.
        /// </summary>
        public clsImgAggr CLS_IMG_OPE;                          // 計算種類にあうデータクラスを納めるクラス
        /// <summary>
        /// Shared by clones; the combo-box helpers read facilities and detectors from it, and
        /// LoadImgData passes it to a newly created aggregate.
        /// </summary>
        public clsConfigProcess CLS_CONF_PRC = new clsConfigProcess();  // 演算設定クラス
        /// <summary>マスクデータ配列 [y][x]（0:有効 1:マスク）</summary>
        public int[][] MaskData;
        public bool AUTORUN_PRC_FLG;
        public bool AUTORUN_ON;
        /// <summary>
        /// Clone gives the copy its own list, so adding processed files to one does not affect the
        /// other.
        /// </summary>
        public List<string> AUTORUN_PRCED_FILE = new List<string>();

        public double ABS_AVE_VALUE;
        public List<string> ARR_NO_STANDARD_INFO = new List<string>();
        /// <summary>円環ごとの画素座標</summary>
        public List<Point[]> ARR_COORDINATE;

        /// <summary>
        /// Separates points on a mask line; within a point, x and y are separated by a single
        /// space.
        /// </summary>
        private const char IMG_MASK_SPLIT = '\t';

        public string[] SAVE_FILE_EXTENSION = new string[] {".dat"};
        /// <summary>差分ファイルの末尾（ファイル名 + これ）</summary>
        public string SubtractFileExtension = "_sub.dat";
        public string FILE_PATH = "";
        /// <summary>
        /// Only LoadImgData clears this at the start; the other methods overwrite it on failure and
        /// otherwise leave an earlier message in place.
        /// </summary>
        public string ErrMsg { get; private set; } = "";

        /// <summary>規格化モード（clsImageObject.emNormalizeMode の値）</summary>
        private int m_iNormalizeMode = 0;
        /// <summary>規格化係数</summary>
        private double m_dNormalizeFactor = 1.0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsSetup()
        {
        }
        /// <summary>
        /// 設定情報のクローン（マスクと座標は複製、設定と画像は共有）
        /// </summary>
        /// <returns>クローンのオブジェクト</returns>
        public clsSetup Clone()
        {
            clsSetup ret = (clsSetup)MemberwiseClone();
            ret.MaskData = CopyMaskData(MaskData);
            ret.AUTORUN_PRCED_FILE = new List<string>(AUTORUN_PRCED_FILE);
            ret.ARR_NO_STANDARD_INFO = new List<string>(ARR_NO_STANDARD_INFO);
            // The list is new but its Point[] elements are the same arrays, so editing a ring's
            // points changes both clones.
            ret.ARR_COORDINATE = ARR_COORDINATE == null ? null : new List<Point[]>(ARR_COORDINATE);
            return ret;
        }
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// 規格化モードの設定（0:なし 1:Dark カウント 2:Dark 係数 3:係数）
        /// </summary>
        public void SetNormlizeMode(int iMode)
        {
            // Stored as a plain int and cast to clsImageObject.emNormalizeMode in LoadImgData; the
            // value is not checked here.
            m_iNormalizeMode = iMode;
        }
        /// <summary>
        /// 規格化係数の設定（係数モードにする）
        /// </summary>
        public void SetNormlizeFactor(double dFactor)
        {
            m_dNormalizeFactor = dFactor;
            // Setting a factor always switches to Factor mode, so a later SetNormlizeMode call is
            // needed to leave it.
            m_iNormalizeMode = (int)clsImageObject.emNormalizeMode.Factor;
        }

        /// <summary>
        /// 画像ファイル群を読み込み、規格化して足し合わせた画像を retImgAggr に設定する
        /// </summary>
        /// <param name="arrFile">画像ファイル</param>
        /// <param name="bNormalize">規格化するか</param>
        /// <param name="cCategory">区分データ（Dark のカウント）</param>
        /// <param name="sUnitName">処理名</param>
        /// <param name="cDark">差し引く Dark 画像（ないときは null）</param>
        /// <param name="iColIndex">規格化に使うカウンター列（-1:チャンネル）</param>
        /// <param name="dNormalizeFactor">規格化係数</param>
        /// <param name="dMultiplier">倍率</param>
        /// <param name="dDarkFactor">Dark 係数</param>
        /// <param name="dSampleThickness">試料の厚さ</param>
        /// <param name="bSubDark">Dark を差し引くか</param>
        /// <param name="bUseDarkCount">Dark のカウントを使うか</param>
        /// <param name="iProcessorMax">並列数</param>
        /// <param name="bParallel">並列で足し合わせるか</param>
        /// <param name="retImgAggr">読み込んだ画像</param>
        /// <param name="retSample">試料の区分データ</param>
        /// <param name="retErr">カウンター情報のないファイルなど</param>
        /// <param name="oProgress">未使用</param>
        public bool LoadImgData(string[] arrFile, bool bNormalize, clsCategoryDataAll cCategory, string sUnitName, clsImgData cDark,
                                int iColIndex, double dNormalizeFactor, double dMultiplier, double dDarkFactor, double dSampleThickness,
                                bool bSubDark, bool bUseDarkCount, int iProcessorMax, bool bParallel,
                                ref clsImgAggr retImgAggr, ref clsCategoryDataInfo[] retSample, ref stErrItem[] retErr, object oProgress = null)
        {
            bool bRet = false;
            ErrMsg = "";
            try
            {
                if (arrFile == null || arrFile.Length == 0)
                {
                    ErrMsg = "No image file.";
                    return bRet;
                }
                // A parallel run passes 0 as the first argument, otherwise the file count; the
                // worker count is kept at least 1.
                clsImageObject cObj = new clsImageObject(bParallel ? 0 : arrFile.Length, Math.Max(1, iProcessorMax));
                // With bNormalize false the stored mode is ignored, so an earlier
                // SetNormlizeFactor has no effect on this call.
                clsImageObject.emNormalizeMode emMode = bNormalize ? (clsImageObject.emNormalizeMode)m_iNormalizeMode : clsImageObject.emNormalizeMode.None;
                // In Factor mode the stored factor wins over the dNormalizeFactor argument; in
                // every other mode the argument is used.
                double dFactor = emMode == clsImageObject.emNormalizeMode.Factor ? m_dNormalizeFactor : dNormalizeFactor;
                // The dark image is subtracted while normalising (clsImgData.adjustStdData), only when asked.
                cObj.SetParam(arrFile, sUnitName, bNormalize, emMode, dFactor, iColIndex, dSampleThickness, dMultiplier,
                              bSubDark, bUseDarkCount, dDarkFactor, bSubDark ? cDark : null);
                // Each image is normalised by its own sample: one per file, named by the file, with
                // its counter channels (and the dark-corrected ones) from the counter file.
                if (bNormalize && cCategory != null && retSample != null && retSample.Length > 0)
                {
                    // Only the first entry is used, as a template; any other entries the caller
                    // passed are discarded when retSample is replaced.
                    clsCategoryDataInfo cTmpl = retSample[0];
                    // For example, files "d/s1.img" and "d/s2.img" give two samples named "s1" and
                    // "s2", each bound to its own file.
                    retSample = Array.ConvertAll(arrFile, sFile =>
                    {
                        clsCategoryDataInfo c = new clsCategoryDataInfo(cTmpl);
                        c.SetFile(new string[] { sFile });
                        c.UnitName = clsCommonUtil.getFileNameWithoutExtension(sFile);
                        // Factor mode needs no counter values, so the channel counts are filled
                        // from cCategory only for the other modes.
                        return emMode == clsImageObject.emNormalizeMode.Factor ? c : cCategory.SetChCount(c, false);
                    });
                }
                // A null retSample is replaced by an empty array here.
                bRet = cObj.SumImageFile(arrFile[0], retSample ?? new clsCategoryDataInfo[0]);
                // Error items are returned before the success check, so the caller receives them
                // even when summing fails.
                retErr = cObj.ErrItems;
                if (!bRet)
                {
                    ErrMsg = cObj.ErrMsg;
                    return bRet;
                }
                // An existing aggregate is reused, keeping its configuration, while a missing one
                // is created from CLS_CONF_PRC.
                if (retImgAggr == null)
                {
                    retImgAggr = new clsImgAggr(CLS_CONF_PRC, false, null);
                }
                // Replaces any earlier image list with a single summed image, so old images are
                // dropped.
                retImgAggr.ImageObjectList = new clsImgData[] { (clsImgData)cObj.SumImageData };
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// マスクファイル読込（"#" を含む行は読み飛ばし、他の行は "x y" のタブ区切り）
        /// </summary>
        public bool LoadMaskData(string file, int width, int height)
        {
            bool bRet = false;

            // Kept outside the try so the finally block can close the reader even when reading
            // fails partway.
            StreamReader stream = null;
            try
            {
                // ファイル読み込み
                stream = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
                // Points are added to the existing MaskData, which initMaskData must already have
                // sized; earlier masked points stay set.
                while (stream.EndOfStream == false)
                {
                    string line = stream.ReadLine();

                    // #が含まれたら
                    if (line.Contains("#"))
                        continue;

                    // The return value of SetMaskData is not used, so a line that fails to parse
                    // sets ErrMsg but reading carries on and the method can still return true.
                    string[] sLine = line.Split(IMG_MASK_SPLIT);
                    this.SetMaskData(sLine, width, height);
                }
                bRet = true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                }
            }

            return bRet;
        }

        /// <summary>
        /// マスク自動作成（最初の画像の値で判定。-999 はその条件なし）
        /// </summary>
        /// <param name="less">これより小さい値をマスク</param>
        /// <param name="greater">これより大きい値をマスク</param>
        /// <param name="include0">less と等しい値もマスクするか</param>
        /// <param name="retArr">マスク [y][x]（1:マスク）</param>
        public bool MakeMaskData(double less, double greater, bool include0, ref int[][] retArr)
        {
            // retArr must already be at least Height rows by Width columns; it is not allocated
            // here.
            bool bRet = false;

            try
            {
                clsImgData cImg = CLS_IMG_OPE.ImageObjectList[0];
                for (int y = 0; y < cImg.Height; y++)
                {
                    for (int x = 0; x < cImg.Width; x++)
                    {
                        // Each cell is cleared first, so values from an earlier run do not
                        // persist.
                        retArr[y][x] = 0;

                        double dValue = cImg.getImgData(x, y);
                        // -999 turns a bound off; the comparison is exact, so any other value,
                        // even one very close to it, is used as a limit.
                        if (!greater.Equals(-999) && greater < dValue)
                        {
                            retArr[y][x] = 1;
                        }
                        // With less 10 and greater 1000, a value of 5 or 1500 is masked and 10 is
                        // kept; with include0 true, 10 is masked as well.
                        if (!less.Equals(-999) && (include0 ? dValue <= less : dValue < less))
                        {
                            retArr[y][x] = 1;
                        }
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// マスク初期化
        /// </summary>
        public void initMaskData(int width, int height)
        {
            // Replaces any existing mask with an all-zero one, so every pixel starts valid.
            this.MaskData = new int[height][];
            for (int h = 0; h < height; h++)
            {
                this.MaskData[h] = new int[width];
            }
        }
        /// <summary>
        /// マスク情報の設定（"x y" の並び。範囲外の点は無視、既にある点に加える）
        /// </summary>
        private bool SetMaskData(string[] maskArr, int width, int height)
        {
            bool bRet = false;

            try
            {
                for (int i = 0; i < maskArr.Length; i++)
                {
                    // The split is on one space with empty parts kept, so "3 7" masks x 3, y 7,
                    // but two spaces leave an empty y that fails to parse.
                    string[] sTmp = maskArr[i].Split(new string[] { " " }, StringSplitOptions.None);
                    // A parse failure stops the rest of this line's points, while points already
                    // set on the line stay masked.
                    int x = int.Parse(sTmp[0]);
                    int y = int.Parse(sTmp[1]);
                    // Points outside width by height are skipped silently rather than treated as
                    // errors.
                    if (0 <= x && x < width && 0 <= y && y < height)
                    {
                        this.MaskData[y][x] = 1;
                    }
                }

                bRet = true;
            }
            catch (Exception ex)
            {
                ErrMsg = ex.Message;
            }

            return bRet;
        }
        /// <summary>
        /// 指定位置のマスク値（0:有効）
        /// </summary>
        public int GetMaskData(int x, int y)
        {
            // Indexed [y][x] with no bounds check, so out-of-range coordinates or an uninitialised
            // mask throw.
            return this.MaskData[y][x];
        }
        /// <summary>
        /// マスクの複製
        /// </summary>
        public int[][] CopyMaskData(int[][] arrSource)
        {
            // A null mask copies to null, which lets Clone run before any mask exists.
            if (arrSource == null) return null;
            int[][] arrCopy = new int[arrSource.Length][];
            for (int i = 0; i < arrSource.Length; i++)
            {
                // Each row is cloned on its own, so the copy keeps rows of differing lengths and
                // shares no row with the source.
                arrCopy[i] = (int[])arrSource[i].Clone();
            }
            return arrCopy;
        }

        /// <summary>
        /// 測定施設名を ComboBox に設定
        /// </summary>
        public void SetFacilityCmbBox(ComboBox cmb)
        {
            // Clearing first means repeated calls do not duplicate names; items follow the
            // configuration's facility order.
            cmb.Items.Clear();
            foreach (clsFacility cFacility in CLS_CONF_PRC.FACILITY_INFO.Facility)
            {
                cmb.Items.Add(cFacility.Name);
            }
        }
        /// <summary>
        /// 測定施設のカウンター列名を ComboBox に設定
        /// </summary>
        /// <param name="cmb">ComboBox</param>
        /// <param name="sFacilityName">測定施設名</param>
        /// <param name="bDef">未選択（"---"）にするか</param>
        public void cmbCol_SetItem(ComboBox cmb, string sFacilityName, bool bDef)
        {
            cmb.Items.Clear();
            clsFacility cFacility = null;
            // When no facility matches the name, the list stays empty and only the "---"
            // placeholder can apply.
            if (CLS_CONF_PRC.getFacilityInfo(sFacilityName, emFacilitySearch.Name, ref cFacility))
            {
                foreach (clsCounterFile cCounter in cFacility.CounterFile)
                {
                    cmb.Items.Add(cCounter.Name);
                }
            }
            if (bDef)
            {
                // Deselects and shows "---" as the text, so no counter column is chosen.
                cmb.SelectedIndex = -1;
                cmb.Text = DEF_STR;
            }
        }
        /// <summary>
        /// 検出器名を ComboBox に設定
        /// </summary>
        public void SetDetectorNameCmbBox(ComboBox cmb)
        {
            cmb.Items.Clear();
            foreach (clsFileType cFileType in CLS_CONF_PRC.DETECTOR_INFO.FileType)
            {
                cmb.Items.Add(cFileType.Name);
            }
        }
        /// <summary>
        /// 検出器のモデルを ComboBox に設定（"名前 (幅x高さ)"、カスタムは名前のみ）
        /// </summary>
        public void SetDetectorModelCmbBox(ComboBox cmb, string sSearch, emFileTypeSearch emSearch)
        {
            cmb.Items.Clear();
            clsFileType cFileType = CLS_CONF_PRC.getFileType(sSearch, emSearch);
            // An unknown file type leaves the combo box empty.
            if (cFileType == null) return;
            foreach (clsDetectorType cType in cFileType.DetectorType)
            {
                cmb.Items.Add(GetDetectorModelName(cType));
            }
        }
        /// <summary>
        /// 検出器名と画素の大きさ（"(幅 x 高さ [mm/px])"）
        /// </summary>
        public void GetDetectorName(string sFileTypeId, ref string retName, ref string retPxSize)
        {
            clsFileType cFileType = CLS_CONF_PRC.getFileType(sFileTypeId, emFileTypeSearch.Id);
            // When the file type is not found, both ref values keep what the caller passed in.
            if (cFileType == null) return;
            retName = cFileType.Name;
            // For pixel sizes 0.1 and 0.2 this gives "(0.1 x 0.2 [mm/px])"; the numbers follow the
            // current culture's format.
            retPxSize = "(" + cFileType.PixWidth.ToString() + " x " + cFileType.PixHeight.ToString() + " [mm/px])";
        }
        /// <summary>
        /// 検出器のモデル名（カスタムは指定の幅・高さを付ける）
        /// </summary>
        public string GetDetectorModel(string sDetectorTypeId, long lWidth, long lHeight)
        {
            clsDetectorType cType = CLS_CONF_PRC.getDetectorType(sDetectorTypeId);
            // An unknown detector type returns the "---" placeholder.
            if (cType == null) return DEF_STR;
            if (CLS_CONF_PRC.checkDetectorTypeCustom(sDetectorTypeId))
            {
                // A custom type takes its size from the arguments, for example "A (1024x768)",
                // because its stored size is not used for it.
                return cType.Name + " (" + lWidth.ToString() + "x" + lHeight.ToString() + ")";
            }
            return GetDetectorModelName(cType);
        }
        private string GetDetectorModelName(clsDetectorType cType)
        {
            // Custom types appear as name only in the model list, since their size is given per
            // use in GetDetectorModel.
            if (CLS_CONF_PRC.checkDetectorTypeCustom(cType.Id)) return cType.Name;
            return cType.Name + " (" + cType.Width.ToString() + "x" + cType.Height.ToString() + ")";
        }

        /// <summary>
        /// Placeholder shown when nothing is selected or a detector type is not found.
        /// </summary>
        private const string DEF_STR = "---";
    }
}
