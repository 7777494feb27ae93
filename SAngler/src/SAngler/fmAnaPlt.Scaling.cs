/*
 * Keeps the per-file concentration and scale factor in step between m_arrAnalysisList and the
 * dgPltFileList grid, and rebuilds each file's scaled display data from its original data. Grid
 * rows and list entries are matched by ID or assumed to share an index. Scale factors are set from
 * concentration, reset to one, or fitted against a standard plot by peak value or by averaging
 * point ratios over a range, and each of these ends in UpdateFactor. The remaining helpers run
 * file and folder dialogs, save an enlarged chart image with an optional table bitmap, and
 * validate mouse-drag zoom rectangles stored in MS_CAP_1 and MS_CAP_2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using clsImgAggrPrj;
using System.Windows.Forms.DataVisualization.Charting;

namespace SAngler
{
	/// <summary>
	/// 解析プロットフォーム
	/// </summary>
	public partial class fmAnaPlt : Form
	{
		#region グリッドへのデータ追加

		/// <summary>
		/// 解析情報(m_arrAnalysisList) → 画面表示情報(UpdateAnaShowData)
		/// </summary>
		/// <param name="retAna"></param>
		private void UpdateAnaShowData(ref clsAnalysisInfo retAna)
		{
			// Running extremes of log10(I) and ln(I) over the positive intensities; NaN marks "not
			// yet set", and the first positive point seeds both the maximum and the minimum when
			// checkDoubleValueEnable reports them unset.
			double dMaxDouLogVal = double.NaN;
			double dMinDouLogVal = double.NaN;
			double dMaxLogVal = double.NaN;
			double dMinLogVal = double.NaN;

			//データ更新
			for (int i = 0; i < retAna.cShowData.arrData.Count; i++)
			{
				// stOrg is edited as a local copy and written back at the same index at the end of
				// each pass.
				stAnalysisData stOrg = retAna.cShowData.arrData[i];	//画面表示情報クラスデータ
				//データ作成
				stOrg.dLogI = double.NaN;
				// Log fields start as NaN so that points whose scaled intensity is not positive
				// carry NaN rather than values left from an earlier factor.
				stOrg.dLogSigma = double.NaN;
				stOrg.dLnI = double.NaN;
				stOrg.dLnSigma = double.NaN;
				//データの影響度補正
				stOrg.dI = retAna.cOrgData.arrData[i].dI * retAna.cShowData.dFactor;
				stOrg.dSigma = retAna.cOrgData.arrData[i].dSigma * retAna.cShowData.dFactor;
				stOrg.dIQ2 = retAna.cOrgData.arrData[i].dIQ2 * retAna.cShowData.dFactor;
				stOrg.dIQ2Sigma = retAna.cOrgData.arrData[i].dIQ2Sigma * retAna.cShowData.dFactor;

				//対数
				if (stOrg.dI > 0)
				{
					// For example, I = 100 gives a log10 of 2 and an ln of about 4.605.
					stOrg.dLogI = Math.Log10(stOrg.dI);
					stOrg.dLnI = Math.Log(stOrg.dI);
					//常用対数の最大値・最小値
					if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMaxLogVal))
					{
						dMaxLogVal = stOrg.dLogI;
					}
					if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMinLogVal))
					{
						dMinLogVal = stOrg.dLogI;
					}
					if (dMaxLogVal < stOrg.dLogI)
					{
						dMaxLogVal = stOrg.dLogI;
					}
					if (dMinLogVal > stOrg.dLogI)
					{
						dMinLogVal = stOrg.dLogI;
					}
					//自然対数の最大値・最小値
					if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMaxDouLogVal))
					{
						dMaxDouLogVal = stOrg.dLnI;
					}
					if (!clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dMinDouLogVal))
					{
						dMinDouLogVal = stOrg.dLnI;
					}
					if (dMaxDouLogVal < stOrg.dLnI)
					{
						dMaxDouLogVal = stOrg.dLnI;
					}
					if (dMinDouLogVal > stOrg.dLnI)
					{
						dMinDouLogVal = stOrg.dLnI;
					}
				}
				//σ対数
				if (stOrg.dSigma > 0 && stOrg.dI > 0)
				{
					stOrg.dLogSigma = stOrg.dSigma / (stOrg.dI * Math.Log(10.0));
					stOrg.dLnSigma = stOrg.dSigma / stOrg.dI;
				}
				//更新
				retAna.cShowData.arrData.RemoveAt(i);
				// Removing and reinserting at i leaves the count unchanged, so the loop index
				// stays valid.
				retAna.cShowData.arrData.Insert(i, stOrg);
			}
		}

		/// <summary>
		/// m_arrAnalysisList → dgPltFileList
		/// </summary>
		private void SetArrAnalysisListToDG()
		{
			//画像解析ファイルリストデータグリッドビュー内処理
			for (int i = 0; i < dgPltFileList.Rows.Count; i++)
			{
				// Reads the grid back into the list row by row: enabled flag, concentration and
				// factor. A parsed factor also rebuilds that entry's display data.
				clsAnalysisInfo retAna = null;
				string sId = dgPltFileList[(int)emDgPltFileColumn.ID, i].Value.ToString();
				// An empty ID ends the whole pass, so rows after it are not read.
				if (sId.Length == 0)
				{
					return;
				}
				//項目設定更新
				for (int j = 0; j < m_arrAnalysisList.Count; j++)
				{
					// Linear search by ID; the first entry with the same sId is used.
					if (sId.Equals(m_arrAnalysisList[j].sId))
					{
						retAna = m_arrAnalysisList[j];
						break;
					}
				}
				// A row with no matching list entry also ends the whole pass. Otherwise the check
				// cell must hold a bool, because it is cast directly.
				if (retAna == null)
				{
					return;
				}
				//項目設定
				retAna.bEnable = (bool)dgPltFileList[(int)emDgPltFileColumn.Chk, i].Value;
				//項目設定：濃度
				double val = 0D;
				// Text that does not parse leaves the previous concentration in place; parsing
				// uses the current culture.
				if (double.TryParse(dgPltFileList[(int)emDgPltFileColumn.Conc, i].Value.ToString(), out val))
				{
					retAna.cShowData.dConc = val;
				}
				//項目設定：影響度補正
				val = 0d;
				// The display data is only rebuilt when the factor parses, so an unparsable factor
				// keeps the old factor and the old display values.
				if (double.TryParse(dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value.ToString(), out val))
				{
					retAna.cShowData.dFactor = val;
					//解析情報(m_arrAnalysisList) → 画面表示情報(UpdateAnaShowData)
					UpdateAnaShowData(ref retAna);

				}
				//項目更新
				m_arrAnalysisList.RemoveAt(i);
				// The entry is written back at grid row index i, not at the list position j where
				// it was found, so grid row i is assumed to hold list entry i.
				m_arrAnalysisList.Insert(i, retAna);
			}
		}

		/// <summary>
		/// m_arrAnalysisList → dgPltFileList(表示)
		/// </summary>
		private void SetArrAnalysisListToMem()
		{
			//リスト分ループ
			for (int i = 0; i < m_arrAnalysisList.Count; i++)
			{
				// Writes each list entry's flag, concentration and factor into the grid row with
				// the same ID, then rebuilds its display data.
				clsAnalysisInfo retAna = m_arrAnalysisList[i];
				//リストグリッドからデータ探す
				for (int j = 0; j < dgPltFileList.Rows.Count; j++)
				{
					string sId = dgPltFileList[(int)emDgPltFileColumn.ID, j].Value.ToString();
					// An empty ID ends the method entirely, so later list entries are neither
					// shown nor have their display data rebuilt.
					if (sId.Length == 0)
					{
						return;
					}
					// On a match, both numbers are formatted with the format string from
					// getFormatToString(CLS_OUTPUT.DigitConcFactor).
					if (sId.Equals(retAna.sId))
					{
						//項目設定
						dgPltFileList[(int)emDgPltFileColumn.Chk, j].Value = retAna.bEnable;
						//プロット画像解析ファイルリスト内濃度
						dgPltFileList[(int)emDgPltFileColumn.Conc, j].Value = retAna.cShowData.dConc.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
						//プロット画像解析ファイルリスト内影響度
						dgPltFileList[(int)emDgPltFileColumn.Factor, j].Value = retAna.cShowData.dFactor.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
						break;
					}
				}
				//表示データ更新
				UpdateAnaShowData(ref retAna);
				//項目更新
				m_arrAnalysisList.RemoveAt(i);
				// The display data is rebuilt for every entry, even one with no matching grid row.
				m_arrAnalysisList.Insert(i, retAna);
			}
		}

		/// <summary>
		/// 濃度を取得
		/// </summary>
		private void SetConcArrGuiResultData()
		{
			// m_arrAnaGuiResult must have at least as many entries as m_arrAnalysisList, in the
			// same order.
			for (int i = 0; i < m_arrAnalysisList.Count; i++)
			{
				m_arrAnaGuiResult[i].Conc = m_arrAnalysisList[i].cShowData.dConc;
				if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_arrAnaGuiResult[i].I0))
				{
					// Per-concentration value: I0 = 12 with Conc = 4 gives 3. A zero concentration
					// gives infinity, or NaN when I0 is also zero, rather than an exception.
					m_arrAnaGuiResult[i].I0PerC = m_arrAnaGuiResult[i].I0 / m_arrAnaGuiResult[i].Conc;
				}
				if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(m_arrAnaGuiResult[i].DI0))
				{
					m_arrAnaGuiResult[i].DI0PerC = m_arrAnaGuiResult[i].DI0 / m_arrAnaGuiResult[i].Conc;
				}
			}
		}

		#endregion

		#region ファイル参照

		/// <summary>
		/// ファイル選択
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="path"></param>
		/// <param name="multi"></param>
		/// <param name="retFiles"></param>
		/// <returns></returns>
		private bool SelectFile(string filter, string path, bool multi, ref string[] retFiles)
		{
			// Returns true only when the user presses OK. retFiles is left unchanged on cancel.
			// Any exception is shown through showMsg, and the method then returns false.
			OpenFileDialog ofd = new OpenFileDialog();
			bool bRet = false;
			try
			{
				//ダイアログを表示する
				ofd.Filter = filter;
				ofd.Title = "select the file.";
				ofd.Multiselect = multi;
				// An empty path keeps the dialog's default folder. A null path throws here, and
				// the catch below reports it.
				if (path.Length > 0)
				{
					ofd.InitialDirectory = path;
				}
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;

				//OKボタンがクリックされたとき、選択されたファイル名を表示する
				if (ofd.ShowDialog() == DialogResult.OK)
				{
					bRet = true;
					// FileNames holds every selected path, or a one-element array when Multiselect
					// is off.
					retFiles = ofd.FileNames;
				}
			}
			catch (Exception ex)
			{
				clsImgAggrPrj.clsCommonUtil.showMsg(ex.Message, 0);
			}
			finally
			{
				// The dialog is disposed in finally, so it is released on success, cancel or
				// exception alike.
				if (ofd != null)
				{
					ofd.Dispose();
					ofd = null;
					GC.Collect();
				}
			}
			return bRet;
		}

		/// <summary>
		/// フォルダ選択
		/// </summary>
		/// <param name="title"></param>
		/// <param name="defDir"></param>
		/// <param name="retPath"></param>
		/// <returns></returns>
		private bool SelectFolder(string title, string defDir, ref string retPath)
		{
			// retPath is cleared first, so the caller gets an empty string on cancel along with a
			// false result.
			retPath = "";
			bool bRet = false;
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = defDir;
			fbd.Description = title;
			fbd.ShowNewFolderButton = true;

			if (fbd.ShowDialog() == DialogResult.OK)
			{
				retPath = fbd.SelectedPath;
				bRet = true;
			}
			fbd.Dispose();
			fbd = null;
			GC.Collect();
			return bRet;
		}

		#endregion

		#region キャプチャ

		/// <summary>
		/// キャプチャ画像を作成
		/// </summary>
		/// <returns></returns>
		private Bitmap CreatCaptureInfo()
		{
			// Shows the hidden grid, fills it with dgPltHideList_Set, sizes it to its contents,
			// renders it to a new bitmap and hides it again. The caller owns the returned bitmap
			// and must dispose it.
			Bitmap bmp = null;
			//BeginUpdate
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(dgPltHideList);

			dgPltHideList.Visible = true;
			dgPltHideList.Enabled = true;
			//データキャプチャ処理
			dgPltHideList_Set();
			clsImgAggrPrj.clsGuiUtil.dgv_ClearSelection(dgPltHideList);
			int width = 0;
			int height = 0;
			//width
			for (int i = 0; i < dgPltHideList.Columns.Count; i++)
			{
				// The width sums only visible columns; the height is the header plus every row.
				if (dgPltHideList.Columns[i].Visible)
				{
					width += dgPltHideList.Columns[i].Width;
				}
			}
			//height
			height = dgPltHideList.ColumnHeadersHeight;
			for (int i = 0; i < dgPltHideList.Rows.Count; i++)
			{
				height += dgPltHideList.Rows[i].Height;
			}

			// A fixed padding of 3 px in width and 2 px in height is applied to both the control
			// and the bitmap, so the two sizes match.
			width += 3;
			height += 2;

			dgPltHideList.Width = width;
			dgPltHideList.Height = height;

			bmp = new Bitmap(width, height);
			// The full control area is drawn into the bitmap from its top-left corner.
			dgPltHideList.DrawToBitmap(bmp, new Rectangle(0, 0, width, height));
			dgPltHideList.Visible = false;
			dgPltHideList.Enabled = false;
			//EndUpdate
			clsImgAggrPrj.clsGuiUtil.EndUpdate(dgPltHideList);
			return bmp;
		}

		/// <summary>
		/// プロットの画像キャプチャ
		/// </summary>
		/// <param name="sFile"></param>
		/// <param name="bInfo"></param>
		/// <param name="iSpace"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="retErr"></param>
		/// <returns></returns>
		private bool CapturePlot(string sFile, bool bInfo, int iSpace, int width, int height, ref string retErr)
		{
			// Temporarily resizes the chart to width × height with 24-point axis fonts and
			// anti-aliasing, and saves it through SaveControlImage with the optional table bitmap
			// and spacing iSpace. It then restores the chart. Returns false with the exception
			// message in retErr on failure.
			bool bRet = false;
			retErr = "";
			Bitmap bmpSub = null;
			try
			{
				// The end log line below is only written when the capture succeeds.
				CLS_LOG.WriteOneLine("-->> Output capture image Start.", true);
				//データクラス作成
				if (bInfo)
				{
					// The table bitmap is built only when bInfo is set; otherwise null is passed
					// to SaveControlImage.
					bmpSub = CreatCaptureInfo();
				}
				//BeginUpdate
				clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
				//アンチエイリアシング有効設定
				chtMain.AntiAliasing = AntiAliasingStyles.All;
				//Dock解除
				chtMain.Dock = DockStyle.None;
				//微調整
				int OldWidth = chtMain.Width;
				int OldHeight = chtMain.Height;
				chtMain.Width = width;
				chtMain.Height = height;
				//フォントサイズ調整
				Font OldFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
				// Only the X label font is saved beforehand, and all four axis fonts are set back
				// to that one value afterwards. The new 24-point font instance is shared by all
				// four properties.
				chtMain.ChartAreas[0].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Regular);
				chtMain.ChartAreas[0].AxisY.LabelStyle.Font = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
				chtMain.ChartAreas[0].AxisX.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
				chtMain.ChartAreas[0].AxisY.TitleFont = chtMain.ChartAreas[0].AxisX.LabelStyle.Font;
				//画像キャプチャ
				try
				{
					// The inner finally puts the chart back even if saving throws. The exception
					// then reaches the outer catch and ends up in retErr.
					CLS_OUTPUT.SaveControlImage(chtMain, bmpSub, iSpace, sFile);
				}
				finally
				{
					//サイズ戻し
					chtMain.Width = OldWidth;
					// Size and fonts are restored to the values read before the capture, while
					// anti-aliasing and docking below are set to the fixed values None and Fill.
					chtMain.Height = OldHeight;
					//フォントサイズ戻し
					chtMain.ChartAreas[0].AxisX.LabelStyle.Font = OldFont;
					chtMain.ChartAreas[0].AxisY.LabelStyle.Font = OldFont;
					chtMain.ChartAreas[0].AxisX.TitleFont = OldFont;
					chtMain.ChartAreas[0].AxisY.TitleFont = OldFont;
					//アンチエイリアシング有効設定戻し
					chtMain.AntiAliasing = AntiAliasingStyles.None;
					//Dock戻し
					chtMain.Dock = DockStyle.Fill;
					//EndUpdate
					clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
				}
				CLS_LOG.WriteOneLine("<<-- Output capture image End.", true);
				bRet = true;
			}
			catch (Exception ex)
			{
				bRet = false;
				retErr = ex.Message;
			}
			finally
			{
				// The table bitmap is disposed whether or not the capture succeeded.
				if (bmpSub != null)
				{
					bmpSub.Dispose();
					bmpSub = null;
					GC.Collect();
				}
			}
			return bRet;
		}

		/// <summary>
		/// マウス拡大の表示エリアを取得
		/// </summary>
		/// <param name="start"></param>
		/// <param name="last"></param>
		/// <returns></returns>
		private void GetScaleShowArea(Point start, Point last, ref Point retPos, ref int retWidth, ref int retHeight)
		{
			// Normalises two drag corners into a top-left point and a positive size. For example,
			// start (50,80) and last (20,100) give position (20,80), width 30 and height 20.
			retWidth = 0;
			retHeight = 0;
			//開始位置を左上にする
			int iX = start.X;
			int iY = start.Y;
			if (start.X > last.X)
			{
				iX = last.X;
			}
			if (start.Y > last.Y)
			{
				iY = last.Y;
			}
			//サイズの調整
			retWidth = Math.Abs(last.X - start.X);
			// Equal coordinates give a zero width or height; that case is not rejected here.
			retHeight = Math.Abs(last.Y - start.Y);
			retPos = new Point(iX, iY);
		}

		#endregion

		#region プロットスケーリング

		/// <summary>
		/// マウス拡大位置をリセット
		/// </summary>
		private void ResetMsCapVal()
		{
			// Both capture points return to (0,0). CheckScaleParamMsCap then rejects the pair,
			// because their X values are equal.
			MS_CAP_1 = new PointF();
			MS_CAP_2 = new PointF();
		}

		/// <summary>
		/// グラフのスケールをチェック
		/// </summary>
		/// <param name="minX"></param>
		/// <param name="minY"></param>
		/// <param name="maxX"></param>
		/// <param name="maxY"></param>
		/// <returns></returns>
		private bool CheckChartScale(double minX, double minY, double maxX, double maxY)
		{
			// Returns false whenever the zoom limit flag is off. Otherwise it returns true only if
			// both spans are positive and larger than 1e-6.
			bool bRet = false;
			if (m_bChtZoomLimit == false)
			{
				return bRet;
			}
			double XDownVal = maxX - minX;
			double YDownVal = maxY - minY;
			if (XDownVal > 0 && YDownVal > 0)
			{
				// Log10 of each span is compared with -6. A span of 0.00001 gives -5 and passes,
				// while 1e-7 gives -7 and fails. Both spans are tested, so the swapped names do
				// not change the result.
				double Ygain = Math.Log10(XDownVal);
				double Xgain = Math.Log10(YDownVal);
				if (Ygain > -6d && Xgain > -6d)
				{
					bRet = true;
				}
			}
			return bRet;
		}

		/// <summary>
		/// プロット表示エリアパラメータ設定
		/// </summary>
		private void SetPnlMsCapParam()
		{
			// Shows the current display range in the scale labels, using default ToString
			// formatting.
			double MinX = PLT_SHOW_VAL_MIN.X;
			double MinY = PLT_SHOW_VAL_MIN.Y;
			double MaxX = PLT_SHOW_VAL_MAX.X;
			double MaxY = PLT_SHOW_VAL_MAX.Y;
			lblScaleMinX.Text = MinX.ToString();
			lblScaleMinY.Text = MinY.ToString();
			lblScaleMaxX.Text = MaxX.ToString();
			lblScaleMaxY.Text = MaxY.ToString();
		}

		/// <summary>
		/// プロット表示エリアパラメータ設定
		/// </summary>
		private void SetPnlMsCapNowParam()
		{
			// Shows the normalised drag range only when CheckScaleParamMsCap accepts it. On
			// rejection the labels stay unchanged and the error text is discarded.
			PointF ptStart = new PointF();
			PointF ptLast = new PointF();
			string sErr = "";
			//マウス選択のスケール情報取得
			if (CheckScaleParamMsCap(ref ptStart, ref ptLast, ref sErr))
			{
				lblScaleMinX.Text = ptStart.X.ToString();
				lblScaleMinY.Text = ptStart.Y.ToString();
				lblScaleMaxX.Text = ptLast.X.ToString();
				lblScaleMaxY.Text = ptLast.Y.ToString();
				this.Refresh();
			}
		}

		/// <summary>
		/// プロットエリア内か(pixel)
		/// </summary>
		/// <param name="location"></param>
		/// <returns></returns>
		public bool CheckPlotArea(Point location)
		{
			//表示座標から取得した実データ座標を確認
			if (location.X > PLT_AREA_PX_LT.X
			|| location.X < PLT_AREA_PX_ST.X)
			{
				// PLT_AREA_PX_ST is the minimum and PLT_AREA_PX_LT the maximum pixel corner. The
				// bounds are inclusive, so a point on the edge counts as inside.
				return false;
			}
			if (location.Y > PLT_AREA_PX_LT.Y
			|| location.Y < PLT_AREA_PX_ST.Y)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 初期スケール設定・表示に戻す
		/// </summary>
		private void SetChartZoomReset()
		{
			//BeginUpdate
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
			//ファイルリスト内スケール情報再取得し、グラフに反映
			Set_PLT_SHOW_VAL(false, PLT_ALL_VAL_MIN.X, PLT_ALL_VAL_MIN.Y);
			// The shown range is set from the overall extents, once with the overall minimum and
			// once with the overall maximum.
			Set_PLT_SHOW_VAL(true, PLT_ALL_VAL_MAX.X, PLT_ALL_VAL_MAX.Y);
			//グラフ枠の作成
			SetScaleArea();
			// After the frame is rebuilt, the zoom state is cleared and the zoom limit is turned
			// back on, so CheckChartScale accepts drags again.
			PLOT_ZOOM = false;
			//ズーム制限有効
			m_bChtZoomLimit = true;
			//EndUpdate
			clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
		}

		#endregion

		#region 呼び出し可能

		/// <summary>
		/// ギニエ解析を実行ボタンのチェック
		/// </summary>
		/// <returns></returns>
		private bool CheckGuinierAnalysis(ref string retErr)
		{
			// A selection index of -1 means no dat file is selected; that is the only case
			// rejected here.
			bool bRet = true;
			retErr = "";
			if (m_iFileListSelectIndex == -1)
			{
				retErr = "Please select the dat file.";
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// マウスアクションで選択したスケール範囲を取得
		/// </summary>
		/// <returns></returns>
		private bool CheckScaleParamMsCap(ref PointF retSt, ref PointF retLt, ref string retErr)
		{
			// Orders the two capture points into a minimum and a maximum corner. For example,
			// MS_CAP_1 (5,2) and MS_CAP_2 (1,8) give (1,2)–(5,8). Equal X or equal Y returns false
			// with an empty retErr, which lets a caller tell a silent reject from the size error.
			retErr = "";
			double MinX = MS_CAP_1.X;
			double MinY = MS_CAP_1.Y;
			double MaxX = MS_CAP_2.X;
			double MaxY = MS_CAP_2.Y;
			//開始位置を基に設定
			if (MS_CAP_1.X > MS_CAP_2.X)
			{
				MinX = MS_CAP_2.X;
				MaxX = MS_CAP_1.X;
			}
			else if (MS_CAP_1.X == MS_CAP_2.X)
			{
				return false;
			}
			if (MS_CAP_1.Y > MS_CAP_2.Y)
			{
				MinY = MS_CAP_2.Y;
				MaxY = MS_CAP_1.Y;
			}
			else if (MS_CAP_1.Y == MS_CAP_2.Y)
			{
				return false;
			}
			//表示可能サイズか確認
			if (!CheckChartScale(MinX, MinY, MaxX, MaxY))
			{
				retErr = "Was over the size that can be displayed.";
				return false;
			}
			//始点終点セット
			retSt = new PointF((float)MinX, (float)MinY);
			retLt = new PointF((float)MaxX, (float)MaxY);
			return true;
		}

		/// <summary>
		/// dgAnaFileList全データのチェック状態の変更
		/// </summary>
		/// <param name="bChecked"></param>
		private void SetdgAnaFileListAllChecked(bool bChecked)
		{
			//リスト確認、0ならアップデートせずに戻る
			if (m_arrAnalysisList.Count == 0)
			{
				return;
			}
			// With entries present, every entry gets the same flag. The grid is rebuilt from the
			// list, and the plot and frame are redrawn inside Begin/EndUpdate while the status
			// panel is shown.
			for (int i = 0; i < m_arrAnalysisList.Count; i++)
			{
				m_arrAnalysisList[i].bEnable = bChecked;
			}
			//プロットファイル一覧に反映
			dgPltFileList_Set();
			//ステータス表示 表示
			pnlAction_Show(true, 0);
			//BeginUpdate
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
			//解析結果の反映
			DrawPlot();
			//グラフ枠の作成
			SetScaleArea();
			//EndUpdate
			clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
			//ステータス表示 非表示
			pnlAction_Show(false, 0);
			//再描画
			this.Refresh();
		}

		/// <summary>
		/// 濃度値から係数を取得
		/// </summary>
		private void SetFactorToConc()
		{
			//濃度の逆数を係数としてリストとグリッドに設定
			for (int i = 0; i < m_arrAnalysisList.Count; i++)
			{
				// Factor = 1/concentration, which normalises each curve to concentration 1. For
				// example, a concentration of 4 gives 0.25, and a concentration of 0 gives
				// infinity. Grid row i must hold list entry i.
				double dRet = 0D;
				dRet = 1D / m_arrAnalysisList[i].cShowData.dConc;
				//濃度１としての値を取得
				m_arrAnalysisList[i].cShowData.dFactor = dRet;
				dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = dRet.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
			}
			// UpdateFactor first pushes list values into the grid and rebuilds the display data
			// through SetArrAnalysisListToMem, then redraws with UpdatePlot inside
			// Begin/EndUpdate.
			UpdateFactor();
		}

		/// <summary>
		/// ピーク値またはレンジから係数を取得
		/// </summary>
		/// <param name="retErr"></param>
		private bool SetFactorToScale(ref string retErr)
		{
			// The standard row comes from GetStdIdxToDgPltFileList. Fit mode 0 scales by peak
			// value and mode 1 by range average. Any other mode leaves the result false and gives
			// only the generic message. On failure, retErr holds that message followed by the
			// specific reason when there is one.
			retErr = "";
			bool bRet = false;
			string sErr = "";
			int iStdIdx = GetStdIdxToDgPltFileList();
			string sMode = "";
			if (iStdIdx >= 0 && iStdIdx < m_arrAnalysisList.Count)
			{
				sMode = "Scale: ";
				if (m_cSettingInfo.iSclFitMode == 0)
				{
					sMode += "peak fit";
				}
				else if (m_cSettingInfo.iSclFitMode == 1)
				{
					sMode += "range fit";
				}
				CLS_LOG.WriteOneLine("-->> " + sMode + " Start.", true);
				if (m_cSettingInfo.iSclFitMode == 0)
				{
					bRet = SetFactorToPeakVal(iStdIdx, m_cSettingInfo.cSclRange, ref sErr);
				}
				else if (m_cSettingInfo.iSclFitMode == 1)
				{
					bRet = SetFactorToRange(iStdIdx, m_cSettingInfo.cSclRange, ref sErr);
				}
				if (bRet)
				{
					// The plot is refreshed only when the fit succeeds; on failure, factors
					// already written stay in place without a redraw.
					UpdateFactor();
				}
				CLS_LOG.WriteOneLine("<<-- " + sMode + " End.", true);
			}
			else if (iStdIdx < 0)
			{
				sErr = "- The standard plot is not set.";
			}
			else if (iStdIdx >= m_arrAnalysisList.Count)
			{
				sErr = "- The standard plot is invalid.";
			}
			if (!bRet)
			{
				retErr = "Cannot get the reference value.\r\n";
				if (sErr.Length > 0)
				{
					retErr += sErr;
				}
			}
			return bRet;
		}

		/// <summary>
		/// グラフ毎のピーク値を取得(ピーク検出モード用)
		/// </summary>
		/// <param name="cAna"></param>
		/// <param name="emCls"></param>
		/// <param name="cRange"></param>
		private double GetPeakValueToRange(clsAnalysisInfo cAna, emAnaPltMode emCls, clsDblRange cRange)
		{
			double dRet = double.NaN;
			emMaxMinType emWhat = emMaxMinType.None;
			clsDblRange cTmpRange = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cTmpRangeEx = new clsDblRange(double.NaN, double.NaN);
			switch (emCls)
			{
				case emAnaPltMode.Log:
					emWhat = emMaxMinType.I;
					break;
				case emAnaPltMode.Kratky:
					emWhat = emMaxMinType.IQ2;
					break;
				case emAnaPltMode.Guinier:
					emWhat = emMaxMinType.I;
					break;
			}
			if (emWhat.Equals(emMaxMinType.None))
			{
				return dRet;
			}

			switch (emCls)
			{
				case emAnaPltMode.Log:
				case emAnaPltMode.Kratky:
					//マイナスも含めて絶対値が大きいものも含めて
					if (!cAna.cOrgData.GetMaxMinToRangeX(cRange, emWhat, ref cTmpRangeEx, ref cTmpRange))
					{
						break;
					}
					// cTmpRange holds the value extent, so Max is the largest value in the range.
					dRet = cTmpRange.Max;
					break;
				case emAnaPltMode.Guinier:
					//ギニエのみrangeから
					if (cAna.cOrgData.GetMaxMinToRangeXSq(cRange, emWhat, ref cTmpRangeEx, ref cTmpRange))
					{
						dRet = cTmpRange.Max;
					}
					break;
			}
			return dRet;
		}

		/// <summary>
		/// グラフ毎のピーク位置を取得(ピーク検出モード用)
		/// </summary>
		/// <param name="cAna"></param>
		/// <param name="emCls"></param>
		/// <param name="cRange"></param>
		/// <param name="retPeak"></param>
		private void GetPeakLocToRange(clsAnalysisInfo cAna, emAnaPltMode emCls, clsDblRange cRange, ref PointF retPeak)
		{
			// Returns the peak as X = cTmpRangeEx.Max and Y = cTmpRange.Max. It returns the empty
			// point (0,0) when the mode is unhandled or the search finds nothing.
			retPeak = new PointF();
			emMaxMinType emWhat = emMaxMinType.None;
			clsDblRange cTmpRange = new clsDblRange(double.NaN, double.NaN);
			clsDblRange cTmpRangeEx = new clsDblRange(double.NaN, double.NaN);
			switch (emCls)
			{
				case emAnaPltMode.Log:
					emWhat = emMaxMinType.I;
					break;
				case emAnaPltMode.Kratky:
					emWhat = emMaxMinType.IQ2;
					break;
				case emAnaPltMode.Guinier:
					emWhat = emMaxMinType.I;
					break;
			}
			if (emWhat.Equals(emMaxMinType.None))
			{
				return;
			}
			switch (emCls)
			{
				case emAnaPltMode.Log:
				case emAnaPltMode.Kratky:
					//マイナスも含めて絶対値が大きいものも含めて
					if (!cAna.cOrgData.GetMaxMinToRangeX(cRange, emWhat, ref cTmpRangeEx, ref cTmpRange))
					{
						break;
					}
					retPeak.X = (float)cTmpRangeEx.Max;
					retPeak.Y = (float)cTmpRange.Max;
					break;
				case emAnaPltMode.Guinier:
					//ギニエのみrangeから
					if (cAna.cOrgData.GetMaxMinToRangeXSq(cRange, emWhat, ref cTmpRangeEx, ref cTmpRange))
					{
						retPeak.X = (float)cTmpRangeEx.Max;
						retPeak.Y = (float)cTmpRange.Max;
					}
					break;
			}
		}

		/// <summary>
		/// 標準値を元にX値最も近いデータを取得
		/// </summary>
		/// <param name="arrStd"></param>
		/// <param name="arrData"></param>
		/// <param name="emCls"></param>
		private stAnalysisData GetStDataToValX(stAnalysisData arrStd, stAnalysisData[] arrData, emAnaPltMode emCls)
		{
			// Picks the data point whose X is closest to the standard point's X: dFirst for Log
			// and Kratky, dFirstSq for Guinier. On ties the earlier point wins, and an empty array
			// returns a default value.
			stAnalysisData retData = new stAnalysisData();
			double dVal = 0D;
			switch (emCls)
			{
				case emAnaPltMode.Log:
				case emAnaPltMode.Kratky:
					dVal = arrStd.dFirst;
					break;
				case emAnaPltMode.Guinier:
					dVal = arrStd.dFirstSq;
					break;
			}
			//X値最も近いデータを取得
			double dDef = 0D;
			double dMin = double.MaxValue;
			for (int i = 0; i < arrData.Length; i++)
			{
				double dData = 0D;
				switch (emCls)
				{
					case emAnaPltMode.Log:
					case emAnaPltMode.Kratky:
						dData = arrData[i].dFirst;
						break;
					case emAnaPltMode.Guinier:
						dData = arrData[i].dFirstSq;
						break;
				}
				// For example, a standard X of 0.05 against data Xs of 0.04, 0.055 and 0.07 picks
				// 0.055, with a difference of 0.005.
				dDef = Math.Abs(dData - dVal);
				if (dDef < dMin)
				{
					retData = arrData[i];
					dMin = dDef;
				}
			}
			return retData;
		}

		/// <summary>
		/// カーブの誤差倍率
		/// </summary>
		/// <param name="stStd"></param>
		/// <param name="stData"></param>
		/// <param name="emCls"></param>
		/// <param name="retVal"></param>
		/// <returns></returns>
		private bool GetMagnificationValue(stAnalysisData stStd, stAnalysisData stData, emAnaPltMode emCls, ref double retVal)
		{
			bool bRet = false;
			retVal = 0D;
			double dVal = 0D;
			double dData = 0D;
			switch (emCls)
			{
				case emAnaPltMode.Log:
				case emAnaPltMode.Guinier:
					dVal = stStd.dI;
					dData = stData.dI;
					break;
				case emAnaPltMode.Kratky:
					dVal = stStd.dIQ2;
					dData = stData.dIQ2;
					break;
			}
			if (dVal <= 0 || dData <= 0)
			{
				bRet = false;
				retVal = 0D;
			}
			else
			{
				bRet = true;
				retVal = dVal / dData;
			}
			return bRet;
		}

		/// <summary>
		/// グラフ毎のファクター値を取得(レンジ検出モード用)
		/// </summary>
		/// <param name="arrStd"></param>
		/// <param name="arrData"></param>
		/// <param name="emCls"></param>
		private double GetFactorToRange(stAnalysisData[] arrStd, stAnalysisData[] arrData, emAnaPltMode emCls)
		{
			// Averages the usable ratios over all standard points. For example, ratios of 2 and 4
			// give 3. If no ratio is usable, dSum stays 0, the division is skipped and 0 is
			// returned.
			double dRet = 0D;
			double dSum = 0D;
			int modI = 0;
			for (int i = 0; i < arrStd.Length; i++)
			{
				stAnalysisData stData = GetStDataToValX(arrStd[i], arrData, emCls);
				double dVal = 0D;
				if (!GetMagnificationValue(arrStd[i], stData, emCls, ref dVal))
				{
					continue;
				}
				dSum += dVal;
				modI += 1;
			}
			if (dSum > 0)
			{
				dRet = dSum / modI;
			}
			return dRet;
		}

		/// <summary>
		/// ファクターを更新（レンジ検出モード用）
		/// </summary>
		/// <param name="iStdIdx"></param>
		/// <param name="cRange"></param>
		/// <param name="retErr"></param>
		/// <returns></returns>
		private bool SetFactorToRange(int iStdIdx, clsDblRange cRange, ref string retErr)
		{
			// Collects the standard's points inside cRange, then gives each entry with points in
			// the same range the mean nearest-point ratio as its factor. Entries without points
			// keep their old factor. Each entry's own emClass is used here, and a result of 0 is
			// still written.
			retErr = "";
			bool bRet = false;
			clsAnalysisInfo cAna = m_arrAnalysisList[iStdIdx];
			//レンジの範囲内の点
			List<stAnalysisData> cStdList = new List<stAnalysisData>();
			try
			{
				//レンジ情報から標準値配列
				if (!cAna.cOrgData.GetArrDataToRange(cRange, ref cStdList))
				{
					return bRet;
				}
				// An empty standard range makes the method return false without changing any
				// factor.
				if (cStdList.Count == 0)
				{
					return bRet;
				}
				for (int i = 0; i < m_arrAnalysisList.Count; i++)
				{
					//レンジ内配列確認
					List<stAnalysisData> cRawList = new List<stAnalysisData>();
					if (!m_arrAnalysisList[i].cOrgData.GetArrDataToRange(cRange, ref cRawList)
						|| cRawList.Count == 0
					)
					{
						continue;
					}
					//ファクター値取得
					double dRet = GetFactorToRange(cStdList.ToArray(), cRawList.ToArray(), m_arrAnalysisList[i].emClass);
					// For the standard itself, each point's nearest point is itself, so it gets
					// factor 1 when its values are positive.
					m_arrAnalysisList[i].cShowData.dFactor = dRet;
					dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = dRet.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
				}
				bRet = true;
			}
			catch (Exception ex)
			{
				retErr = "- " + ex.Message;
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// ファクターを更新（ピークエリア用）
		/// </summary>
		/// <param name="iStdIdx"></param>
		/// <param name="cRange"></param>
		/// <param name="retErr"></param>
		/// <returns></returns>
		private bool SetFactorToPeakLoc(int iStdIdx, clsDblRange cRange, ref string retErr)
		{
			// Finds the standard's peak position, narrows the range to that single X, and scales
			// every entry so that its peak value there matches the standard's peak height. The
			// point (0,0) counts as "no peak" and returns false without an error text.
			retErr = "";
			bool bRet = false;
			clsAnalysisInfo cAna = m_arrAnalysisList[iStdIdx];
			//ピーク位置取得
			PointF ptPeak = new PointF();
			try
			{
				GetPeakLocToRange(cAna, m_cAnaFrmData.emClass, cRange, ref ptPeak);
				if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable((double)ptPeak.Y) && !ptPeak.IsEmpty)
				{
					// The range now has zero width, at the standard's peak X.
					cRange = new clsDblRange((double)ptPeak.X, (double)ptPeak.X);
					//ターゲットレンジでループ
					for (int i = 0; i < m_arrAnalysisList.Count; i++)
					{
						//ピーク値
						double dRet = 0D;
						// Both branches do the same thing; for any other mode the factor is left
						// unchanged.
						switch (m_cAnaFrmData.emClass)
						{
							case emAnaPltMode.Log:
							case emAnaPltMode.Kratky:
								dRet = GetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
								if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dRet))
								{
									double dFactor = ptPeak.Y / dRet;
									m_arrAnalysisList[i].cShowData.dFactor = dFactor;
									dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = dFactor.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
								}
								break;
							case emAnaPltMode.Guinier:
								dRet = GetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
								if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dRet))
								{
									double dFactor = ptPeak.Y / dRet;
									m_arrAnalysisList[i].cShowData.dFactor = dFactor;
									dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = dFactor.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
								}
								break;
						}
					}
					bRet = true;
				}
			}
			catch (Exception ex)
			{
				retErr = "- " + ex.Message;
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// ファクターを更新（ピーク値用）
		/// </summary>
		/// <param name="iStdIdx"></param>
		/// <param name="cRange"></param>
		/// <param name="retErr"></param>
		/// <returns></returns>
		private bool SetFactorToPeakVal(int iStdIdx, clsDblRange cRange, ref string retErr)
		{
			// Factor = standard peak / entry peak within cRange. For example, a standard peak of
			// 50 and an entry peak of 25 give 2, and the standard itself gets 1. Entries whose
			// peak is not valid keep their old factor. The result is false only if the standard
			// has no valid peak or an exception occurs.
			retErr = "";
			bool bRet = false;
			clsAnalysisInfo cAna = m_arrAnalysisList[iStdIdx];
			//ピーク値
			double dPeakVal = double.NaN;
			try
			{
				dPeakVal = GetPeakValueToRange(cAna, m_cAnaFrmData.emClass, cRange);
				if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dPeakVal))
				{
					for (int i = 0; i < m_arrAnalysisList.Count; i++)
					{
						//ピーク値
						double dRet = GetPeakValueToRange(m_arrAnalysisList[i], m_cAnaFrmData.emClass, cRange);
						if (clsImgAggrPrj.clsCommonUtil.checkDoubleValueEnable(dRet))
						{
							double dFactor = dPeakVal / dRet;
							m_arrAnalysisList[i].cShowData.dFactor = dFactor;
							dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = dFactor.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
						}
					}
					bRet = true;
				}
			}
			catch (Exception ex)
			{
				retErr = "- " + ex.Message;
				bRet = false;
			}
			return bRet;
		}

		/// <summary>
		/// ファクターをリセット 1.0 
		/// </summary>
		private void ResetFactorValue()
		{
			for (int i = 0; i < m_arrAnalysisList.Count; i++)
			{
				m_arrAnalysisList[i].cShowData.dFactor = 1d;
				// The grid too: redrawing reads the factors back from it, as for the other factors.
				dgPltFileList[(int)emDgPltFileColumn.Factor, i].Value = 1d.ToString(clsImgAggrPrj.clsCommonUtil.getFormatToString(CLS_OUTPUT.DigitConcFactor));
			}
			// The reset goes through the same UpdateFactor path as the fitted factors.
			UpdateFactor();
		}

		/// <summary>
		/// ファクターの更新
		/// </summary>
		private void UpdateFactor()
		{
			//変更があったので、ファイルリストに反映
			SetArrAnalysisListToMem();
			//BeginUpdate
			clsImgAggrPrj.clsGuiUtil.BeginUpdate(chtMain);
			//描画処理
			UpdatePlot();
			//EndUpdate
			clsImgAggrPrj.clsGuiUtil.EndUpdate(chtMain);
		}

		/// <summary>
		/// 設定画面を表示
		/// </summary>
		/// <param name="emSet"></param>
		private void ShowSettingForm(emSettingMode emSet)
		{
			//解析項目が一つもない場合は戻る
			if (!CheckDataCount())
			{
				// Nothing is shown unless CheckDataCount passes.
				return;
			}

			clsSettingInfo cSetting = SetDefSettingInfo();
			//既に初期設定が行われていたら、その情報から
			if (m_cSettingInfo != null)
			{
				// If settings already exist, the dialog receives a clone rather than
				// m_cSettingInfo itself, and changes are applied only through ProcessSetting after
				// OK.
				cSetting = m_cSettingInfo.Clone();
			}

			//X軸ラベル切替
			string sChartLabelX = "";
			// The X label in double-log mode is "Log" plus the label; otherwise it is the label
			// followed by its unit.
			if (m_bDoubleLog)
			{
				//double_log
				sChartLabelX = "Log" + m_sChartLabelX;
			}
			else
			{
				//LOG
				sChartLabelX = m_sChartLabelX + m_sChartLabelXUnit;
			}

			//設定画面生成
			fmAnaPltSettings cForm = new fmAnaPltSettings(this, emSet, cSetting, m_arrDataRange, sChartLabelX, m_bDoubleLog, m_bDebug);
			DialogResult emRet = cForm.ShowDialog(this);    // 設定画面（fmAnaPltSettings）を表示
			// The dialog is disposed before ProcessSetting runs, so only emSet and shared state
			// carry the result forward.
			cForm.Dispose();
			//OKボタン
			if (emRet == DialogResult.OK)
			{
				//設定OK
				ProcessSetting(emSet);
			}
			GC.Collect();
		}

		#endregion


	}
}
