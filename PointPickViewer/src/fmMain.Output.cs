/*
 * Turns loaded plot files into the per-point data that gets coloured, displayed and written out,
 * and handles the remote commands, status text and panels around that work. EntryPlotFileList
 * fills m_arrPlotData from .dat files through LoadPlotFile. SetPointData then reduces each plot to
 * the row nearest m_dPoint and stores the results in m_cPointData. OutputData, Output3dData and
 * CapturePlot write that state to disk. ReceiveCommand maps remote command numbers to handlers,
 * and most of them go through Invoke so that form state changes on the thread that owns the form.
 * m_sStatusMsg is shared by the status setters, so that "Done." or " interrupted." is appended to
 * the last message set.
 */
using clsImgAggrPrj;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PointPickViewer
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class fmMain : Form
    {
        /// <summary>
        /// プロット選択色の取得
        /// </summary>
        /// <param name="idx">色のINDEX</param>
        /// <returns></returns>
        private Color GetPlotColor(int idx)
        {
            // Color.Empty is the result for idx == -1, which means "no colour selected".
            Color colRet;
            colRet = Color.Empty;

            if (-1 != idx)
            {
                // The modulo wraps larger indices back onto the table. For example, if
                // m_arrColorIndex.Length were 8, an index of 10 would use entry 2, so plot numbers
                // beyond the table size reuse its colours in order.
                clsColorInfo ci = CLS_COLORTABLE.getColorInfo(idx % CLS_COLORTABLE.m_arrColorIndex.Length);
                colRet = Color.FromArgb(ci.Alpha, ci.R, ci.G, ci.B);
            }

            return colRet;
        }

        /// <summary>
        /// 各点の色取得
        /// </summary>
        /// <param name="dData">データ</param>
        /// <returns></returns>
        private Color GetPointColor(double dData)
        {
            Color colRet = Color.Empty;
            // 色数取得
            double dRange = m_cMainColorRange.Max - m_cMainColorRange.Min;
            // This is the lower band: values below Min + deviate all share one colour, and the
            // remaining range is split evenly across the table.
            double deviate = m_dMainPlotColorStdDiv;
            // １色当たりの範囲を決める
            double dColorStep = (dRange - deviate) / CLS_COLORTABLE.ColorCount;
            // インデックス
            int iColorIdx = -1;
            // The mapping is inverted, so low values take the last table index and high values
            // take index 0. For example, with Min 0, Max 100, deviate 10 and 10 colours, each step
            // is 9, and a value of 5 falls below 10 and gets index 9.
            if (dData < m_cMainColorRange.Min + deviate)
            {
                iColorIdx = CLS_COLORTABLE.ColorCount - 1;
            }
            else
            {

                // 色テーブルIndex特定
                for (int i = 0; i < CLS_COLORTABLE.ColorCount; i++)
                {
                    // Band i covers [Min + deviate + step*i, Min + deviate + step*(i+1)).
                    // Continuing the example, a value of 25 lands in band i = 1 (from 19 to 28)
                    // and gets index 10 - 2 = 8.
                    double dStep = m_cMainColorRange.Min + deviate + (dColorStep * i);
                    double dStepEdge = 0;
                    dStepEdge = m_cMainColorRange.Min + deviate + (dColorStep * (i + 1));
                    // 最大は含めて設定
                    if (i == (CLS_COLORTABLE.ColorCount - 1))
                    {
                        // The last band is closed at Max rather than at its computed edge, so
                        // rounding in dColorStep cannot leave a gap just below Max.
                        dStepEdge = m_cMainColorRange.Max;
                    }

                    if ((dStep <= dData) && (dData < dStepEdge))
                    {
                        iColorIdx = CLS_COLORTABLE.ColorCount - (i + 1);
                        break;
                    }
                }

                // These clamps run after the loop and override it at the ends: anything at or
                // below the lower band edge gets the last index, and anything at or above Max (for
                // example 100 or 130) gets index 0.
                if (dData <= m_cMainColorRange.Min + deviate)
                {
                    iColorIdx = CLS_COLORTABLE.ColorCount - 1;
                }
                else if(dData >= m_cMainColorRange.Max)
                {
                    iColorIdx = 0;
                }
            }

            // If no band matched, iColorIdx stays -1, a message is shown and Color.Empty is
            // returned.
            if ((0 > iColorIdx) || (iColorIdx >= CLS_COLORTABLE.ColorCount))
            {
                clsCommonUtil.showMsg("Err!");
            }
            else
            {
                // 色番号から色取得
                clsColorInfo ci = CLS_COLORTABLE.getColorInfo(iColorIdx);
                colRet = Color.FromArgb(ci.Alpha, ci.R, ci.G, ci.B);
            }

            return colRet;
        }

        /// <summary>
        /// debug 送信したファイルリスト作成
        /// </summary>
        /// <returns></returns>
        private string[] GetDebugSendFile()
        {
            List<string> lstRet = new List<string>();

            // Each row whose second cell has a value contributes that value's text, in grid order.
            // Rows with an empty second cell are skipped, so the result can be shorter than the
            // row count.
            for (int i = 0; i < dgvDebugSendData.Rows.Count; i++)
            {
                if (null != dgvDebugSendData.Rows[i].Cells[1].Value)
                {
                    lstRet.Add(dgvDebugSendData.Rows[i].Cells[1].Value.ToString());
                }
            }

            return lstRet.ToArray();
        }

        /// <summary>
        /// カラーサンプルビットマップ取得
        /// </summary>
        /// <param name="color">選択色</param>
        /// <returns></returns>
        private Bitmap GetSampleBmp(int color)
        {
            Color colSel = Color.Empty;

            colSel = GetPlotColor(color);

            // The bitmap is 15 pixels wide and NUM_CHT_MAIN_STEP high. It is filled white first,
            // and a 13×8 swatch of the plot colour is drawn inset by one pixel, which leaves a
            // white border. The caller owns the returned bitmap.
            Bitmap bmp = new Bitmap(15, NUM_CHT_MAIN_STEP);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (SolidBrush sel = new SolidBrush(colSel))
                {
                    g.FillRectangle(new SolidBrush(Color.White), 0, 0, 15, NUM_CHT_MAIN_STEP);
                    g.FillRectangle(sel, 1, 1, 13, 8);
                }
            }

            return bmp;
        }

        /// <summary>
        /// 最低限数値範囲表示に必要な小数点以下桁数取得
        /// </summary>
        /// <param name="value">縛る範囲</param>
        /// <returns></returns>
        private double GetDecimalPlases(double value)
        {
            // The result is a power of ten, not a digit count. For "0.05", the first non-zero
            // digit is at index 3 and the point is at index 1, so 2 places are needed and 10^2 =
            // 100 goes through correctErrorValue. For "12.5", the first digit is already non-zero
            // at index 0, which is not past the point, so the result is 10^0 = 1.
            string sVal = value.ToString();
            int iRet = 0;

            // Small values can format in exponent form, such as "1E-05". The number after "E-" is
            // taken directly as the place count, so that example gives 10^5.
            if (Regex.IsMatch(sVal, @"E-\d{1,}"))
            {
                int iPlace = sVal.IndexOf("E-");
                int.TryParse(sVal.Substring(iPlace, sVal.Length - iPlace).Replace("E-", ""), out iRet);
            }
            else
            {
                int iPlace = sVal.IndexOf(".");
                int iCheckPlace = 0;
                for (int i = 0; i < sVal.Length; i++)
                {
                    if (i != iPlace)
                    {
                        // A character that is not a digit, such as a minus sign, fails TryParse
                        // and leaves 0, so it is treated like a zero digit and skipped.
                        int.TryParse(sVal.Substring(i, 1), out iCheckPlace);
                        if (iCheckPlace > 0)
                        {
                            iRet = i;
                            break;
                        }
                    }
                }

                if (iRet > iPlace)
                {
                    // 最小の桁数
                    iRet = iRet - iPlace;
                }
            }

            return clsCommonUtil.correctErrorValue(Math.Pow(10, (double)iRet));
        }

        /// <summary>
        /// 指定できる値の範囲と現在のWindows表示倍率とチャート枠のサイズ取得
        /// </summary>
        private void GetPlotExAreaSize()
        {
            Axis axisx = chtPointPick.ChartAreas[0].AxisX;
            Axis axisy = chtPointPick.ChartAreas[0].AxisY;
            // The visible plot area is read from the current axis limits of chtPointPick's first
            // chart area. If clsCommonUtil.checkDoubleValueEnable rejects any of the four values,
            // the method returns early and the stored corners keep their previous values.
            double axisx_Start = axisx.Minimum;
            double axisy_Start = axisy.Minimum;
            double axisx_Edge = axisx.Maximum;
            double axisy_Edge = axisy.Maximum;

            if (!clsCommonUtil.checkDoubleValueEnable(axisx_Start)
               || !clsCommonUtil.checkDoubleValueEnable(axisx_Edge)
               || !clsCommonUtil.checkDoubleValueEnable(axisy_Start)
               || !clsCommonUtil.checkDoubleValueEnable(axisy_Edge))
            {
                return;
            }

            // PxelPointに変換
            axisx_Start = axisx.ValueToPixelPosition(axisx_Start);
            axisx_Edge = axisx.ValueToPixelPosition(axisx_Edge);
            axisy_Start = axisy.ValueToPixelPosition(axisy_Start);
            axisy_Edge = axisy.ValueToPixelPosition(axisy_Edge);

            clsCommonUtil.checkMaxMin(ref axisx_Edge, ref axisx_Start);
            clsCommonUtil.checkMaxMin(ref axisy_Edge, ref axisy_Start);

            // 結果を保存
            POINTPICK_PLT_AREA_PX_ST.X = (float)axisx_Start;
            POINTPICK_PLT_AREA_PX_LT.X = (float)axisx_Edge;
            POINTPICK_PLT_AREA_PX_ST.Y = (float)axisy_Start;
            POINTPICK_PLT_AREA_PX_LT.Y = (float)axisy_Edge;
        }

        /// <summary>
        /// 出力タイプ文字列取得
        /// </summary>
        /// <param name="emType"></param>
        /// <returns></returns>
        private string GetOutputTypeString(emOutputType emType)
        {
            // A new clsConfigProcess is created on every call only to map the enum to its text.
            clsConfigProcess cCfgProc = new clsConfigProcess();

            return cCfgProc.getOutputType(emType);
        }

        /// <summary>
        /// データにIDを登録
        /// </summary>
        private void SetDataId()
        {
            // データリストのIDを更新
            for (int i = 0; i < m_arrPlotData.Count; i++)
            {
                // IDs are 1-based and follow list position, so they must be reassigned after every
                // change to m_arrPlotData. EntryPlotFileList does this right after AddRange.
                m_arrPlotData[i].Id = i + 1;
            }
        }

        /// <summary>
        /// 入力項目チェック
        /// </summary>
        /// <param name="retErr"></param>
        /// <returns></returns>
        private bool CheckEntrySetting(ref string retErr)
        {
            // Every failing check appends its own line to retErr instead of returning at the first
            // one, so the caller can show all problems together.
            bool bRet = true;
            retErr = "";
            if (ntbPlotMax.Value == 0)
            {
                bRet = false;
                retErr += "- Please entry Plot max num.\r\n";
            }

            double dStart = 0;
            double dLast = 0;

            // Displayの方法指定チェック
            if (!rdbDisplayRange.Checked && !rdbDisplayAll.Checked)
            {
                bRet = false;
                retErr += "- Please select display method.\r\n";
            }

            // Displayの方法を指定したときの範囲指定チェック
            if (rdbDisplayRange.Checked)
            {
                dStart = (double)ntbDisplayStart.Value;
                dLast = (double)ntbDisplayLast.Value;
                // A value of 0 means unset here: the display range is rejected only when both ends
                // are positive and the start is not below the end, for example 5 and 5.
                if (dStart > 0 && dLast > 0 && dStart >= dLast)
                {
                    bRet = false;
                    retErr += "- Entry the display range value is invalid.\r\n";
                }
            }

            // 表示範囲の入力チェック
            dStart = (double)ntbRangeStart.Value;
            dLast = (double)ntbRangeLast.Value;
            // In this check, a single non-zero end is enough to enable it. Start 3 with last 0
            // fails because 3 >= 0, while 0 and 0 are accepted as "no range".
            if (dStart > 0 || dLast > 0)
            {
                if (dStart >= dLast)
                {
                    bRet = false;
                    retErr += "- Entry range value is invalid.\r\n";
                }
            }


            return bRet;
        }

        private bool CheckEntryFile(string file, ref string retErr)
        {
            bool bRet = true;
            retErr = "";
            // string.Equals is ordinal and case-sensitive, so the extension must equal ".dat"
            // exactly in the form getFileExtension returns it.
            if (!clsCommonUtil.getFileExtension(file).Equals(".dat"))
            {
                bRet = false;
                retErr = "- This file is invalid." + "\r\n";
            }
            return bRet;
        }

        /// <summary>
        /// 透過率データが存在するかチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckTransmittanceEnable()
        {
            bool bRet = false;

            // Returns true as soon as any point entry has a positive transmittance. An empty array
            // gives false, which hides the transmittance controls.
            for (int i = 0; i < m_cPointData.arrData.Length; i++)
            {
                if (0 < m_cPointData.arrData[i].Transmittance)
                {
                    bRet = true;
                    break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// 使用するファイルをロードしプロットデータ作成
        /// </summary>
        /// <param name="file">対象データ</param>
        /// <param name="emOutput">出力モード</param>
        /// <param name="bDebug"></param>
        /// <param name="retData">対象データの保存先</param>
        /// <param name="retErr">エラーメッセージ保存先</param>
        /// <returns></returns>
        public bool LoadPlotFile(string file, emOutputType emOutput, bool bDebug, ref clsPlotData retData, ref string retErr)
        {
            bool bRet = false;
            retErr = "";
            retData = null;

            // 検査データの処理
            string sErr = "";
            clsPlotData cPlot = new clsPlotData();
            // Two loaders are tried in turn. If the first fails, cPlot and sErr are reset so the
            // second starts clean. Only the second loader's error reaches retErr, and retData
            // stays null.
            if (!clsDatUtil.LoadDatToSAngler(file, ref cPlot, ref sErr))
            {
                cPlot = new clsPlotData();
                sErr = "";
                // シュミレータデータの処理
                if (!clsDatUtil.LoadSubtractDataToAxis(file, ref cPlot, ref sErr))
                {
                    retErr = sErr;
                    return bRet;
                }
            }

            // A requested type of none accepts any file. Any other type accepts only files whose
            // OutputType matches. A loaded file of another type returns false with an empty
            // retErr.
            if (emOutput.Equals(emOutputType.none))
            {
                bRet = true;
                retData = new clsPlotData(cPlot);
            }
            else if (emOutput.Equals(cPlot.OutputType))
            {
                bRet = true;
                retData = new clsPlotData(cPlot);
            }
            return bRet;
        }

        /// <summary>
        /// 近似値のデータ取得
        /// </summary>
        /// <param name="dValue">近似値の比較値</param>
        /// <param name="cPlot">検査するプロットデータ</param>
        /// <returns>取得データ／NULL</returns>
        private clsData GetMainDataApproxmation(double dValue, clsPlotData cPlot)
        {
            clsData cRet = null;
            // This is a linear nearest-neighbour search on Col1. For Col1 values 1.0, 2.0 and 3.0
            // and a dValue of 2.4, the distances are 1.4, 0.4 and 0.6, so the 2.0 row wins. The
            // strict '>' keeps the earlier row on ties.
            double sub = double.MaxValue;
            double dRealSub = 0.0;
            clsData cCheckData = new clsData();
            for (int i = 0; i < cPlot.arrData.Length; i++)
            {
                dRealSub = Math.Abs(cPlot.arrData[i].Col1 - dValue);
                if (sub > dRealSub)
                {
                    // Only Col1 and Col2 of the winning row are copied into a separate clsData,
                    // not the source row object.
                    cCheckData.Col1 = cPlot.arrData[i].Col1;
                    cCheckData.Col2 = cPlot.arrData[i].Col2;
                    sub = dRealSub;
                }
            }

            // sub still equals MaxValue only when the array was empty, so an empty plot gives
            // null. That is the value ComfirmOutputData checks through arrData[0].Data.
            if (!sub.Equals(double.MaxValue))
            {
                cRet = cCheckData;
            }

            return cRet;
        }

        /// <summary>
        /// ポイントデータのパラメタ取得
        /// </summary>
        /// <param name="cData"></param>
        /// <returns></returns>
        private clsPlotPointParam GetPointParam(clsPlotData cData)
        {
            // Data is looked up at m_dPoint, so the caller must set m_dPoint before building these
            // parameters. SetPointData does this.
            clsPlotPointParam ret = new clsPlotPointParam()
            {
                Id = cData.Id,
                OutputType = cData.OutputType,
                FileName = cData.FileName,
                PlotFlg = cData.PlotFlg,
                PlotMode = cData.PlotMode,
                Data = GetMainDataApproxmation(m_dPoint, cData),
                Transmittance = cData.Transmittance
            };

            return ret;
        }

        /// <summary>
        /// 全体表示用範囲取得
        /// </summary>
        /// <param name="retMin">最小値</param>
        /// <param name="retMax">最大値</param>
        /// <returns></returns>
        private bool GetAllRangeX(ref double retMin, ref double retMax)
        {
            bool bRet = false;

            retMin = 0;
            retMax = 0;

            if (0 < m_arrPlotData.Count
                && 0 < m_arrPlotData[0].arrData.Length
                && 0 < m_arrPlotData.Count)
            {
                // The first and last rows of the first plot are taken as the X range, so the
                // result is meaningful only when the rows are in ascending Col1 order. The other
                // plots are not examined.
                retMin = clsCommonUtil.getRoundNumeric(m_arrPlotData[0].arrData[0].Col1, 5, 2);
                retMax = clsCommonUtil.getRoundNumeric(m_arrPlotData[0].arrData[m_arrPlotData[0].arrData.Length - 1].Col1, 5, 1);

                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// リストのデータファイルの取り込み
        /// </summary>
        /// <param name="arrFile">ファイルリスト</param>
        /// <returns></returns>
        private bool EntryPlotFileList(string[] arrFile)
        {
            string sErr = "";
            bool bRet = true;
            List<clsPlotData> lstdat = new List<clsPlotData>();
            // lstdat collects the loaded plots and is committed to m_arrPlotData only if every
            // file passes the extension check.
            lstdat.Clear();

            string strMessage = "File load ...";

            SetStatuslbl(strMessage);
            tsProgress_Set(arrFile.Length, 0);
            tsProgress_Visible(true);

            // 初期化
            m_arrPlotData.Clear();
            m_cPointData.ClearData();

            int iRef = 0;
            foreach (var item in arrFile)
            {
                sErr = "";

                // A file with the wrong extension stops the whole run, and none of the files
                // loaded so far are kept. A .dat file that fails to load or has the wrong output
                // type is only skipped.
                if (CheckEntryFile(item, ref sErr))
                {
                    clsPlotData cdat = null;
                    sErr = "";
                    emOutputType emOtype = emOutputType.none;
                    if (0 < m_arrPlotData.Count)
                    {
                        emOtype = m_arrPlotData[0].OutputType;
                    }
                    bool bDebug = false;
                    if (iRef < 5)
                    {
                        bDebug = true;
                    }

                    if (LoadPlotFile(item, emOtype, bDebug, ref cdat, ref sErr))
                    {
                        lstdat.Add(cdat);
                    }
                }
                else
                {
                    bRet = false;
                    break;
                }
                // DoEvents lets the progress bar repaint during a long load. It also lets other UI
                // events run inside this loop.
                Application.DoEvents();
                tsProgress_Update(++iRef);
            }





            if (bRet)
            {
                // 成功
                tsProgress_Update(arrFile.Length);


                m_arrPlotData.AddRange(lstdat);

                // The form-level output type is fixed by the first accepted file only while it is
                // still none. Later loads do not change it.
                if (m_emOutputType.Equals(emOutputType.none) && 0 < m_arrPlotData.Count)
                {
                    m_emOutputType = m_arrPlotData[0].OutputType;
                }

                // プロットの色用範囲計算
                SetMainPlotStdDiv();

                // データにIDを登録
                SetDataId();

                SetStatuslbl("");
                tsProgress_Visible(false);
            }
            else
            {
                // 失敗

                clsCommonUtil.showMsg(sErr);
                SetStatuslbl("");
                tsProgress_Visible(false);
            }

            return bRet;
        }

        /// <summary>
        /// コマンドテーブルから実行
        /// </summary>
        /// <param name="iCommand">実行コマンド</param>
        /// <param name="dPoint">指定位置</param>
        /// <param name="arrFile">転送データ</param>
        private void ReceiveCommand(int iCommand, double dPoint, string[] arrFile)
        {
            // Values that are not defined in the enum fall through to default and do nothing.
            switch ((RemoteTrance.emRemoteTraceCommand)iCommand)
            {
                case RemoteTrance.emRemoteTraceCommand.ID_SHOW_FORM:
                    // Invoke runs Show synchronously on the thread that owns the form's handle,
                    // which allows this command to arrive from another thread.
                    this.Invoke(new RemoteTraceDelegate(Show));
                    break;
                case RemoteTrance.emRemoteTraceCommand.ID_CLOSE_FORM:
                    RemoteFormClose();
                    break;
                case RemoteTrance.emRemoteTraceCommand.ID_START_SEND_DATA:
                    {
                        // データ受信
                        ReceiveData(dPoint, arrFile);
                        // タイマーが停止していて
                        if (!tmDraw.Enabled)
                        {
                            // タイマーをスタートする。
                            RemoteTimerStart();
                        }
                    }
                    break;
                case RemoteTrance.emRemoteTraceCommand.ID_EXECUTE:
                    break;

                case RemoteTrance.emRemoteTraceCommand.ID_MONITOR_START:
                    {
                        RemoteTimerStart();
                    }
                    break;
                case RemoteTrance.emRemoteTraceCommand.ID_MONITOR_STOP:
                    {
                        RemoteTimerStop();
                    }
                    break;

                case RemoteTrance.emRemoteTraceCommand.ID_DRAWING_POINTPICK:
                    {
                        // 描画
                        RemoteDrawData();
                    }
                    break;
                case RemoteTrance.emRemoteTraceCommand.ID_SEND_OUTPUT_DATA:
                    {
                        RemoteDataOutput();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ディレクトリから配下のファイルリストを取得
        /// </summary>
        /// <returns></returns>
        private string[] GetMonitorDirectry()
        {
            string[] arrRet = null;

            // Returns null, not an empty array, when no directory monitor exists.
            if (null != CLS_MONITOR)
            {
                arrRet = CLS_MONITOR.GetFileList();
            }

            return arrRet;
        }

        /// <summary>
        /// データ受信
        /// </summary>
        /// <param name="dPoint"></param>
        /// <param name="arrFile"></param>
        private void ReceiveData(double dPoint, string[] arrFile)
        {
            // The incoming array is copied into a new list, so later changes to the sender's array
            // do not affect m_arrOnTraceFile.
            m_arrOnTraceFile = new List<string>(arrFile);
            m_dPoint = dPoint;
        }

        /// <summary>
        /// 設置位置のデータを格納
        /// </summary>
        private void SetPointData()
        {
            try
            {
                // pointパラメタがない場合は処理終了
                if (m_dPoint == 0 && m_dEntryPoint == 0)
                {
                    return;
                }

                // 手入力時は使用しない
                if (m_dEntryPoint != 0)
                {
                    m_dPoint = m_dEntryPoint;
                }

                if (0 < m_arrPlotData.Count)
                {
                    string strMessage = "Data analysing ...";

                    SetStatuslbl(strMessage);
                    tsProgress_Set(m_arrPlotData.Count, 0);
                    tsProgress_Visible(true);

                    // データを削除
                    m_cPointData.ClearData();

                    // データを取り込み
                    for (int i = 0; i < m_arrPlotData.Count; i++)
                    {
                        clsPlotPointParam cValue = GetPointParam(m_arrPlotData[i]);
                        if (null != cValue)
                        {
                            m_cPointData.AddData(cValue);
                        }

                        tsProgress_Update(i);
                        Application.DoEvents();
                    }

                    tsProgress_Update(m_arrPlotData.Count);


                    // 透過率表示チェック
                    m_bTransmittanceEnable = CheckTransmittanceEnable();
                    // The transmittance label and checkbox follow the new data. The checkbox is
                    // also unchecked when no entry has transmittance, so it cannot stay on for
                    // data that lacks it.
                    lblTransmittance_SetVisible(m_bTransmittanceEnable);
                    ckbSwitchTransmittance.Enabled = m_bTransmittanceEnable;
                    if (!m_bTransmittanceEnable)
                    {
                        ckbSwitchTransmittance.Checked = false;
                    }

                    SetStatuslbl("");
                    tsProgress_Visible(false);

                    // The point field is updated last, after the data is built. Any exception in
                    // this method, including from this conversion, is caught and shown as a
                    // message.
                    ntbPoint.Value = (decimal)m_dPoint;
                }
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(string.Format("SetPointData err: {0}", ex.Message));
            }
            return;
        }

        /// <summary>
        /// メインの表示メッセージＩＦ
        /// </summary>
        public void SetStatusInterrupt()
        {
            // The message set last through SetStatuslbl is reused, so for example "Plot outputting
            // ..." becomes "Plot outputting ... interrupted.".
            string strMsg = m_sStatusMsg + " interrupted.";

            tsStatus_SetText(strMsg);
        }

        /// <summary>
        /// メインの表示メッセージＩＦ
        /// </summary>
        public void SetStatusDone()
        {
            string strMsg = m_sStatusMsg + " Done.";

            tsStatus_SetText(strMsg);
        }

        /// <summary>
        /// メインの表示メッセージＩＦ
        /// </summary>
        /// <param name="sMsg"></param>
        public void SetStatuslbl(string sMsg)
        {
            // m_sStatusMsg is kept so that SetStatusDone and SetStatusInterrupt can add their
            // suffix to it later.
            m_sStatusMsg = sMsg;
            tsStatus_SetText(m_sStatusMsg);
        }

        /// <summary>
        /// 使用メモリ量表示
        /// </summary>
        /// <param name="def"></param>
        private void SetTotalMem(string def = "")
        {
            // The text is built first and then cleared when m_bDebug is off, so memory usage is
            // shown only in debug mode.
            tsMem.Text = "TotalMemory: ";

            if (0 == def.Length)
            {
                tsMem.Text += clsCommonUtil.getMemoryInfo() + " byte.";
            }
            else
            {
                tsMem.Text += def;
            }

            if (!m_bDebug)
            {
                tsMem.Text = "";
            }


        }

        /// <summary>
        /// コマンド変換
        /// </summary>
        /// <param name="iCommand"></param>
        /// <returns></returns>
        private string GetCommandString(int iCommand)
        {
            string sReply = "Unknown";
            RemoteTrance.emRemoteTraceCommand emStatus = RemoteTrance.emRemoteTraceCommand.ID_NONE;

            try
            {
                // Casting an int to an enum does not validate it, and ToString of a value that is
                // not defined returns its number, for example "99".
                emStatus = (RemoteTrance.emRemoteTraceCommand)iCommand;
                sReply = emStatus.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Err: fGetCommandString " + ex.Message);
            }

            return sReply;
        }






        /// <summary>
        /// プロット画像を出力する
        /// </summary>
        private bool OutputPlot(ref string retErr)
        {
            bool bRet = false;
            retErr = "";

            SetStatuslbl("Plot outputting ...");
            // The action panel is visible only while the capture dialog is constructed from
            // chtMain's current size, and it is hidden before the dialog is shown modally.
            pnlAction_SetVisible(true, "Plot loading...");
            fmCaptureSetting fmIC = new fmCaptureSetting(new System.Drawing.Point(chtMain.Size.Width, chtMain.Size.Height), chtMain);
            pnlAction_SetVisible(false);
            DialogResult rDialog = fmIC.ShowDialog();


            // 初期化
            System.Drawing.Point point = default(System.Drawing.Point);
            string sFileName = "";
            int iFont = 0;

            bool bCapture = false;

            bRet = false;

            //  正常終了
            if (DialogResult.OK == rDialog)
            {
                // The size, file and font size are read before the dialog is disposed below.
                // Cancelling skips the capture and reports an interruption.
                point = new System.Drawing.Point(fmIC.CaptureSize.X, fmIC.CaptureSize.Y);
                sFileName = fmIC.SaveFile;
                iFont = fmIC.FontSize;
                bCapture = true;
            }
            // 中断した場合
            else
            {
                retErr += "[image] The output was Interrupted." + "\r\n";
            }

            fmIC.Dispose();
            fmIC = null;

            // 出力処理開始
            if (bCapture)
            {
                // 出力処理実行
                string strErr = "";
                // A capture failure replaces any earlier text in retErr with an "[image]" error
                // line.
                bRet = CapturePlot(sFileName, point, iFont, ref strErr);
                if (!bRet)
                {
                    retErr = "[image] " + strErr + "\r\n";
                }
            }

            if (bRet)
            {
                SetStatusDone();
            }
            else
            {
                SetStatusInterrupt();
            }

            return bRet;
        }

        /// <summary>
        /// Control画像保存
        /// </summary>
        /// <param name="c">保存対象のControl</param>
        /// <param name="file">保存先</param>
        private void SaveControlImage(Control c, string file)
        {
            int iBeforW = c.Size.Width;      // 変更前の幅
            int iBeforH = c.Size.Height;      // 変更前の高さ

            int iAfterW = 0;      // 変更後の幅
            int iAfterH = 0;      // 変更後の高さ

            // JPEG is the fallback. Any extension other than exactly ".jpg", ".png" or ".bmp" is
            // saved as JPEG whatever its name says.
            ImageFormat imgFT = ImageFormat.Jpeg;
            string strExt = clsCommonUtil.getFileExtension(file);
            if (strExt.Equals(".jpg"))
            {
                imgFT = ImageFormat.Jpeg;
            }
            else if (strExt.Equals(".png"))
            {
                imgFT = ImageFormat.Png;
            }
            else if (strExt.Equals(".bmp"))
            {
                imgFT = ImageFormat.Bmp;
            }

            // 表示コントロールのサイズでBitmapを取得
            using (Bitmap btBase = new Bitmap(iBeforW, iBeforH))
            {
                // The control renders itself at its current size. That size includes the resize
                // CapturePlot applies just before this call.
                c.DrawToBitmap(btBase, new Rectangle(0, 0, iBeforW, iBeforH));
                iAfterW = btBase.Width;
                iAfterH = btBase.Height;

                // 保存用ビットマップ作成
                using (Bitmap btSave = new Bitmap(iAfterW, iAfterH))
                {
                    int iOffset = 0;
                    using (Graphics gr = Graphics.FromImage(btSave))
                    {
                        gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        // The copy is drawn over a white fill, so transparent areas come out white
                        // rather than black or transparent in the saved file. iOffset is 0, so the
                        // image is placed unshifted.
                        gr.FillRectangle(Brushes.White, 0, 0, iAfterW, iAfterH);
                        gr.DrawImage(btBase, 0, iOffset, iBeforW, iBeforH);
                    }
                    // 画像にしてファイルに保存
                    btSave.Save(file, imgFT);
                }
            }
        }

        /// <summary>
        /// プロット画像取得
        /// </summary>
        /// <param name="sFile">保存ファイルパス</param>
        /// <param name="pSize">幅</param>
        /// <param name="iFontSize">フォントサイズ</param>
        /// <param name="retErr">エラーメッセージ保存先</param>
        /// <returns></returns>
        private bool CapturePlot(string sFile, Point pSize, int iFontSize, ref string retErr)
        {
            bool bRet = false;
            retErr = "";

            try
            {
                // 一時的に表示停止
                clsGuiUtil.BeginUpdate(chtMain);
                chtMain.AntiAliasing = AntiAliasingStyles.All;
                // Docking is removed so that the explicit Width and Height below are not
                // overridden by the parent layout. Docking is not restored afterwards.
                chtMain.Dock = DockStyle.None;
                // The size and fonts are changed only for the capture and restored below, also
                // when saving throws.
                int iTempW = chtMain.Size.Width;
                int iTempH = chtMain.Size.Height;
                chtMain.Width = pSize.X;
                chtMain.Height = pSize.Y;

                // フォントサイズ変更
                Font font = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", iFontSize, FontStyle.Regular);
                chtMain.ChartAreas[0].AxisY.LabelStyle.Font = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisX.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                chtMain.ChartAreas[0].AxisY.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
                try
                {
                    SaveControlImage(chtMain, sFile);
                }
                finally
                {
                    // 画面を戻して文字サイズ復元
                    chtMain.Width = iTempW;
                    chtMain.Height = iTempH;
                    chtMain.ChartAreas[0].AxisX.LabelStyle.Font = font;
                    chtMain.ChartAreas[0].AxisY.LabelStyle.Font = font;
                    chtMain.ChartAreas[0].AxisX.TitleFont = font;
                    chtMain.ChartAreas[0].AxisY.TitleFont = font;
                    chtMain.AntiAliasing = AntiAliasingStyles.None;
                    clsGuiUtil.EndUpdate(chtMain);
                }

                // True is reached only if SaveControlImage did not throw. An exception is rethrown
                // after the finally block and turned into the message in retErr.
                bRet = true;
            }
            catch (System.Exception ex)
            {
                bRet = false;
                retErr = ex.Message;
            }

            return bRet;
        }




        /// <summary>
        /// 自家製データを出力する
        /// </summary>
        private void OutputData()
        {
            bool bFlg = true;

            // データが読み込まれていなければ終わる
            if (null != m_cPointData && 0 < m_cPointData.arrData.Length)
            {
                bFlg = false;
            }

            if (bFlg)
            {
                // 中断
                clsCommonUtil.showMsg(sMessage: "No data.");
                return;
            }

            // ここから処理開始
            SetStatuslbl("Data outputting ...");

            bool bRet = true;
            string strErr = "";
            string strTime = "";
            string[] arrOutputheader = null;
            string sReply = "";
            string sFile = "";

            // 保存先指定
            string extendFile = "dat file(*.dat)|*.dat";
            string extendDefault = "dat";
            string strTitle = "Save average point pick data";
            // An empty path from the save dialog is treated as a cancel, which gives the
            // "Interrupted" message and status.
            sFile = clsGuiUtil.getSaveFile(extendFile, extendDefault, strTitle);

            if (sFile.Length > 0)
            {
                // The transmittance flag is refreshed from the current point data before the
                // header and data are written.
                m_bTransmittanceEnable = CheckTransmittanceEnable();
                // 実行日時
                strTime = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                // ヘッダーリスト取得
                arrOutputheader = GetOutputHeaderLine(m_cPointData, strTime);

                // 保存
                sReply = "";
                if (SaveOutputData(sFile, arrOutputheader, m_cPointData, ref strErr))
                {
                    // The last-output record changes only on a successful save. ComfirmOutputData
                    // shows it when asking whether to save.
                    m_stLastOutput = new stFileInfo(sFile, strTime);
                    sReply = "The output was completed.";
                }
                else
                {
                    // 出力失敗
                    sReply += strErr + "\r\n";
                    bRet = false;
                }
            }
            else
            {
                bRet = false;
                sReply = "The output was Interrupted.";
            }

            clsCommonUtil.showMsg(sReply);
            if (bRet)
            {
                SetStatusDone();
            }
            else
            {
                SetStatusInterrupt();
            }
        }

        /// <summary>
        /// 3次元データを出力する
        /// </summary>
        /// <param name="retErr">エラーメッセージ保存先</param>
        /// <returns></returns>
        private bool Output3dData(ref string retErr)
        {
            bool bRet = false;
            retErr = "";

            // ここから処理開始
            SetStatuslbl("Data outputting ...");

            bRet = true;
            string strTime = "";
            string[] arrOutputheader = null;
            string sReply = "";


            // 保存先指定
            string extendFile = "dat file(*.dat)|*.dat";
            string extendDefault = "dat";
            string strTitle = "Save 3d plot data";
            string sFile = clsGuiUtil.getSaveFile(extendFile, extendDefault, strTitle);


            if (sFile.Length > 0)
            {
                // 実行日時
                strTime = clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss");

                // ヘッダーリスト取得
                arrOutputheader = GetOutput3dHeaderLine(m_cPointData, strTime);

                // 保存
                sReply = "";
                if (!SaveOutput3dData(sFile, arrOutputheader, m_arrPlotData.ToArray(), ref sReply))
                {
                    // 出力失敗
                    retErr += "[data] " + sReply + "\r\n";
                    bRet = false;
                }
            }
            else
            {
                // 中断
                bRet = false;
                retErr += "[data] The output was Interrupted." + "\r\n";
            }

            if (bRet)
            {
                SetStatusDone();
            }
            else
            {
                SetStatusInterrupt();
            }

            return bRet;
        }

        private void fmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both timers are stopped before the save prompt, so they do not tick while the modal
            // question is open.
            tmDraw.Stop();
            tmMemory.Stop();

            // 出力処理
            ComfirmOutputData();

            SetStatuslbl("Form Closing ...");
        }

        /// <summary>
        /// リモートから出力確認
        /// </summary>
        private void RemoteDataOutput()
        {
            // The save prompt is marshalled onto the form's thread because it shows dialogs and
            // reads form state.
            this.Invoke(new RemoteTraceDelegate(ComfirmOutputData));
        }

        /// <summary>
        /// 処理確認
        /// </summary>
        private void ComfirmOutputData()
        {
            // The method asks nothing when there is no point data or when the first entry's
            // nearest-row data is null, which is what an empty plot produces.
            if (null == m_cPointData || 0 == m_cPointData.arrData.Length || null == m_cPointData.arrData[0].Data)
            {
                return;
            }

            string sOut = DEF_STR;
            string sFileName = DEF_STR;
            // A record without a date counts as never saved and shows "none". The file name line
            // is added only when a name exists.
            if (0 < m_stLastOutput.sDate.Length)
            {
                sOut = m_stLastOutput.sDate;
                if (0 < m_stLastOutput.sFileName.Length)
                {
                    sFileName = m_stLastOutput.sFileName;
                }
            }
            else
            {
                sOut = "none";
                sFileName = "";
            }

            string sMsg = "Do you want to save it?\r\n\r\n";
            sMsg += "- Last output: " + sOut + "\r\n";
            if (0 < sFileName.Length)
            {
                sMsg += "- FileName: " + sFileName + "\r\n";
            }

            if (DialogResult.Yes == clsCommonUtil.showMsg(sMessage: sMsg, emType: eMsgType.YesNo))
            {
                OutputData();
            }
        }

        /// <summary>
        /// リモートからフォームを終了
        /// </summary>
        private void CloseForm()
        {
            Close();
        }

        /// <summary>
        /// 監視開始
        /// </summary>
        private void MonitorStart()
        {
            // While monitoring, output buttons, drag-and-drop onto the file list and the
            // open/output menu items are disabled, so the data cannot be replaced or written while
            // it is being redrawn.
            m_bMonitorStop = false;
            btnOutput.Enabled = false;
            btn3dOutput.Enabled = false;
            dgvFileList.AllowDrop = false;

            m_bMonitor = true;

            // メニューの有効無効
            SetMenuEnable(false);
            SetTitleStatus("Monitor");

            // tmDraw_Tickタイマーを開始
            tmDraw_TimeStart();
        }

        /// <summary>
        /// 監視停止
        /// </summary>
        private void MonitorStop()
        {
            m_bMonitorStop = true;
            btnOutput.Enabled = true;
            btn3dOutput.Enabled = true;
            dgvFileList.AllowDrop = true;

            m_bMonitor = false;

            // 手入力の解除
            m_dEntryPoint = 0;

            // メニューの有効無効
            SetMenuEnable(true);
            SetTitleStatus("");
        }

        /// <summary>
        /// メニューの有効・無効切替
        /// </summary>
        /// <param name="bEnable"></param>
        private void SetMenuEnable(bool bEnable)
        {
            // ファイル
            int iIdx = fileToolStripMenuItem.DropDownItems.IndexOf(openToolStripMenuItem);
            if (0 <= iIdx)
            {
                fileToolStripMenuItem.DropDownItems[iIdx].Enabled = bEnable;
            }

            // 出力
            iIdx = fileToolStripMenuItem.DropDownItems.IndexOf(outputToolStripMenuItem);
            if (0 <= iIdx)
            {
                fileToolStripMenuItem.DropDownItems[iIdx].Enabled = bEnable;
            }
        }

        /// <summary>
        /// リモートからフォームを終了
        /// </summary>
        private void RemoteFormClose()
        {
            // Like the other Remote* helpers, this one uses Invoke, which blocks the caller until
            // the form's thread has run the delegate.
            this.Invoke(new RemoteTraceDelegate(CloseForm));
        }

        /// <summary>
        /// リモートからタイマー開始
        /// </summary>
        private void RemoteTimerStart()
        {
            this.Invoke(new RemoteTraceDelegate(MonitorStart));
        }

        /// <summary>
        /// リモートからタイマー終了
        /// </summary>
        private void RemoteTimerStop()
        {
            this.Invoke(new RemoteTraceDelegate(MonitorStop));
        }

        /// <summary>
        /// リモートから描画
        /// </summary>
        private void RemoteDrawData()
        {
            this.Invoke(new RemoteTraceDelegate(DrawData));
        }

        private void fmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            string fmp = "";
            fmp = "-->fmMain_FormClosed";
            Console.WriteLine(clsCommonUtil.getDate("yyyy/MM/dd", "HH:mm:ss.ffffff") + " " + fmp);

            // Shared references are released and every timer is disabled, so no tick runs against
            // the disposed grids or null point data.
            m_cPointData = null;
            if (null != CLS_SERVER)
            {
                CLS_SERVER = null;
            }

            tmDraw.Enabled = false;
            tmMemory.Enabled = false;
            tmMonitor.Enabled = false;

            if (null != dgvDebugSendData)
            {
                dgvDebugSendData.Dispose();
                dgvDebugSendData = null;
            }

            if (null != dgvColorTable)
            {
                dgvColorTable.Dispose();
                dgvColorTable = null;
            }

            if (null != dgvFileList)
            {
                dgvFileList.Dispose();
                dgvFileList = null;
            }

            // clsMonitoringDir.cs
            if (null != CLS_MONITOR)
            {
                CLS_MONITOR = null;
            }
        }

        private void fmMain_Shown(object sender, EventArgs e)
        {
            // Both overlay panels are hidden once the form is first shown.
            pnlAction_SetVisible(false);
            pnlAtention_SetVisible(false);
        }

        /// <summary>
        /// スロープパネル表示切替
        /// </summary>
        /// <param name="bVisible"></param>
        private void pnlSlope_SetVisible(bool bVisible)
        {
            // データがない場合はオフにする
            if (0 == m_arrPlotData.Count)
            {
                bVisible = false;
            }

            pnlSlope.Visible = bVisible;
            pnlSlope.Enabled = bVisible;
        }

        /// <summary>
        /// アクションパネル表示切替
        /// </summary>
        /// <param name="bVisible"></param>
        private void pnlAction_SetVisible(bool bVisible, string sMessage = "")
        {
            // 最初の設定
            string sMsg = "Drawing ...";

            // 指定するときはそれを
            if (0 < sMessage.Length)
            {
                sMsg = sMessage;
            }

            // 表示位置の調整
            lblActionMessage.Text = sMsg;
            // The label is centred within the panel using its width after the new text is set.
            // This happens even when the panel is being hidden.
            lblActionMessage.Left = (pnlAction.Width - lblActionMessage.Width) / 2;

            pnlAction.Visible = bVisible;
            // DoEvents lets the panel paint right away, before the long-running work that usually
            // follows.
            Application.DoEvents();
        }

        /// <summary>
        /// Atentionパネル表示切替
        /// </summary>
        /// <param name="bVisible">切り替えフラグ</param>
        /// <param name="sTitleMsg">タイトル文字</param>
        /// <param name="arrList">警告リスト</param>
        private void pnlAtention_SetVisible(bool bVisible, string sTitleMsg = "", string[] arrList = null)
        {
            // When _bNoShowAtention is set, the call does nothing, including hiding the panel.
            if (_bNoShowAtention)
            {
                return;
            }

            // 最初の設定
            string sMsg = "AtentionMessage";

            // 指定するときはそれを
            if (!string.IsNullOrEmpty(sTitleMsg))
            {
                sMsg = sTitleMsg;
            }

            // 設定を変更
            lblAtention.Text = sMsg;
            // 警告リストをクリアー
            clsGuiUtil.dgv_Clear(dgvAtentionItem);
            if (null != arrList)
            {
                // 警告リスト追加
                clsGuiUtil.BeginUpdate(dgvAtentionItem);

                for (int i = 0; i < arrList.Length; i++)
                {
                    // 1行追加
                    dgvAtentionItem.Rows.Add();
                    // 警告リスト追加
                    dgvAtentionItem.Rows[i].Cells[0].Value = arrList[i];
                }

                clsGuiUtil.EndUpdate(dgvAtentionItem);
            }

            // 閉じるボタンを有効化
            btnAtentionClose.Enabled = bVisible;

            // パネル表示
            pnlAtention.Visible = bVisible;
            Application.DoEvents();
        }
    }
}
