/*
 * Edits a working copy of the color table in a dialog. The grid lists the entries. A hue strip, a
 * saturation/value square and the numeric boxes all edit one current color, held twice as
 * m_cMsCapRgb and m_cMsCapHsv; every setter refreshes the other form and then redraws. Add and
 * Edit change only m_arrTempTable and m_arrTempIndex. OK copies both lists back to CLS_COLORTABLE,
 * and Cancel drops them. The constructor must run InitializeComponent, copy the lists, then fInit
 * and fLoad, while m_bInit holds off SelectionChanged handling until loading ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ImgAggrPrj_2.Properties;

namespace ImgAggrPrj_2
{
    /// <summary>
    /// 描画色設定クラス
    /// </summary>
	public partial class fmColorPallet : Form
    {
		/// <summary>
		/// Win32 SendMessage, called here only by BeginControlUpdate and EndControlUpdate to send
		/// WM_SETREDRAW.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

		#region 定数/変数
		/// <summary>
		/// Shown in lblColorId until a color is selected.
		/// </summary>
		private const string DEF_STR = "---";
		/// <summary>
		/// Applied as the form width by the constructor.
		/// </summary>
		private const int FORM_WIDTH_FULL = 640;
		private const int FORM_WIDTH_SIMPLE = 240;

		/// <summary>
		/// End point of the hue gradient, so pbxHue, which is 360 wide, gets one pixel per hue
		/// degree.
		/// </summary>
		private const int COLOR_MAX_HUE = 360;
		private const int COLOR_MAX_SV = 256;

		/// <summary>
		/// WM_SETREDRAW: a wParam of 0 suspends painting of the window and 1 resumes it.
		/// </summary>
		const int WM_SETREDRAW = 0xB;

		//---
		//[ライブラリ]
		private clsCommon CLS_COMMON = new clsCommon ();

		//[ライブラリ]
		private clsColorFunc CLS_COLORTABLE = null;

		//[システム]
		private clsLog CLS_LOG = null;

		//[システム]
		private clsSetup CLS_SETUP = null;

		/// <summary>
		/// Cached hue gradient. Each marker redraw copies it instead of repainting the gradient.
		/// </summary>
		private Bitmap m_bmpOrgHue = null;
		/// <summary>
		/// Saturation/value background for the current hue, rebuilt by fCreateOrgSVBmp whenever the
		/// hue changes.
		/// </summary>
		private Bitmap m_bmpOrgSaturationValue = null;

		//---
		private bool m_bInit = true;
		/// <summary>
		/// Controls whether the mouse-position labels are shown. fInit reads it once, so setting
		/// Debug after construction does not change them.
		/// </summary>
		private bool m_bDebug = false;
		/// <summary>
		/// Grid row chosen by the caller. It is selected at load and after Add or Edit, and
		/// SelectionChanged compares against it to turn lblColorId red. A value of -1 means no
		/// preselection.
		/// </summary>
		private int m_iDefIndex = -1;

		#region Debug
		/// <summary>
		/// Drag flags. While one is true, the other picture box's handlers return at once, so only
		/// one picker can be dragged at a time.
		/// </summary>
		private bool m_bMsCapHue = false;
		private bool m_bMsCapSV = false;
		/// <summary>
		/// Last clamped position from either picker; it is only written.
		/// </summary>
		private Point m_posLastMsPos = new Point(0, 0);
		#endregion

		//--------------------
		List<clsColorInfo> m_arrTempTable = null;
		/// <summary>
		/// Maps grid row i to m_arrTempTable[m_arrTempIndex[i]]. Add appends to both lists, so a
		/// new row points at the new entry.
		/// </summary>
		List<int> m_arrTempIndex = null;

		/// <summary>
		/// Current color being edited. m_cMsCapHsv below is its HSV form, and each setter
		/// recomputes one from the other.
		/// </summary>
		clsColorInfo m_cMsCapRgb = new clsColorInfo(0xff, 0, 0, 0);
		clsHSV m_cMsCapHsv = new clsHSV(0, 0, 0);
		#endregion

		#region プロパティ
		/// <summary>
		/// Gets or sets m_bDebug.
		/// </summary>
		public bool Debug
		{
			set
			{
				m_bDebug = value;
			}
			get
			{
				return m_bDebug;
			}
		}
		#endregion
		
		/// <summary>
		/// Builds the dialog around the shared color object. When iSelect is -1, nothing is
		/// preselected, and the width is always FORM_WIDTH_FULL.
		/// </summary>
		public fmColorPallet(clsLog cLog, clsSetup cSet, clsColorFunc cColor, bool bSimple = true, int iSelect = -1, bool debug = false)
        {
            InitializeComponent();
			
			CLS_LOG = cLog;
			CLS_SETUP = cSet;
			CLS_COLORTABLE = cColor;
			
			// Copies the lists, so Add and Edit, which change list contents, leave
			// CLS_COLORTABLE's lists unchanged until OK.
			m_arrTempTable = new List<clsColorInfo>(CLS_COLORTABLE.m_arrColorTable);
			m_arrTempIndex = new List<int>(CLS_COLORTABLE.m_arrColorIndex);

			m_bDebug = debug;
			m_iDefIndex = iSelect;

			int iWidth = FORM_WIDTH_FULL;
			this.Width = iWidth;

			this.StartPosition = FormStartPosition.CenterParent;
			
			// Order matters: fInit zeroes the boxes and sets ranges, then fLoad fills the grid and
			// the current color.
			fInit();
			fLoad();
        }

		#region イベント
		/// <summary>
		/// FormClosing
		/// </summary>
		private void fmColorPallet_FormClosing(object sender, FormClosingEventArgs e)
		{
			
		}
		
		/// <summary>
		/// FormClosed
		/// </summary>
		private void fmColorPallet_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Drops references to shared objects so the closed form holds none of them.
			CLS_COLORTABLE = null;
			
			CLS_LOG = null;
			CLS_COMMON = null;
			CLS_SETUP = null;
			
            m_arrTempIndex = null;
			m_arrTempTable = null;

			#region Bitmapの破棄
			// Disposes the cached backgrounds and each picture box image, because each was created
			// with new Bitmap in this class.
			if (m_bmpOrgHue != null)
			{
				m_bmpOrgHue.Dispose();
				m_bmpOrgHue = null;
			}

			if (m_bmpOrgSaturationValue != null)
			{
				m_bmpOrgSaturationValue.Dispose();
				m_bmpOrgSaturationValue = null;
			}

			if (pbxColor.Image != null)
			{
				pbxColor.Image.Dispose();
				pbxColor.Image = null;
			}

			if (pbxHue.Image != null)
			{
				pbxHue.Image.Dispose();
				pbxHue.Image = null;
			}

			if (pbxSV.Image != null)
			{
				pbxSV.Image.Dispose();
				pbxSV.Image = null;
			}

			// The grid's swatch bitmaps belong to its cells; the grid itself is disposed here.
			if (dgColorTable != null)
			{
				dgColorTable.Dispose();
			}
			#endregion

			// Forces a collection after the bitmaps are released.
			GC.Collect();
		}
		#endregion

		#region 関数
		/// <summary>
		/// [Windows API] 表示を更新しない
		/// </summary>
		static public void BeginControlUpdate(Control control)
		{
			// wParam 0 stops the control from repainting until EndControlUpdate.
			SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, System.IntPtr.Zero, System.IntPtr.Zero);
		}

		/// <summary>
		/// [Windows API] 表示を更新を解除する解除する
		/// </summary>
		static public void EndControlUpdate(Control control)
		{
			//--- ウインドウを描画状態にする
			SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, new System.IntPtr(1), System.IntPtr.Zero);
			// Repaints once, because paints requested while redraw was off were skipped.
			control.Invalidate();
		}

		#region 初期設定
		/// <summary>
		/// コントロールの初期設定
		/// </summary>
		private void fInit()
		{
			// Sets tab order first, then ranges and values for each box.
			fSetTabIndex();

			// Alpha, R, G and B take 0 to 255 in whole steps.
			ntbParamAlpha.Minimum = 0;
			ntbParamAlpha.Maximum = 255;
			ntbParamAlpha.Increment = 1;
			ntbParamAlpha.DecimalPlaces = 0;
			ntbParamAlpha.Value = 0;

			ntbParamR.Minimum = 0;
			ntbParamR.Maximum = 255;
			ntbParamR.Increment = 1;
			ntbParamR.DecimalPlaces = 0;
			ntbParamR.Value = 0;

			ntbParamG.Minimum = 0;
			ntbParamG.Maximum = 255;
			ntbParamG.Increment = 1;
			ntbParamG.DecimalPlaces = 0;
			ntbParamG.Value = 0;

			ntbParamB.Minimum = 0;
			ntbParamB.Maximum = 255;
			ntbParamB.Increment = 1;
			ntbParamB.DecimalPlaces = 0;
			ntbParamB.Value = 0;

			// Hue takes 0 to 359, the same range fSetHueMousePosition clamps to.
			ntbParamH.Minimum = 0;
			ntbParamH.Maximum = 359;
			ntbParamH.Increment = 1;
			ntbParamH.DecimalPlaces = 0;
			ntbParamH.Value = 0;

			ntbParamS.Minimum = 0;
			ntbParamS.Maximum = 255;
			ntbParamS.Increment = 1;
			ntbParamS.DecimalPlaces = 0;
			ntbParamS.Value = 0;

			ntbParamV.Minimum = 0;
			ntbParamV.Maximum = 255;
			ntbParamV.Increment = 1;
			ntbParamV.DecimalPlaces = 0;
			ntbParamV.Value = 0;

			lblColorId.Text = DEF_STR;

			// Alpha is display-only and changes only through fShowColorInfo or
			// ntbHsvInfo_ChangeColor.
			ntbParamAlpha.Enabled = false;

			// Position labels appear only in debug mode.
			lblHeadHue.Visible = m_bDebug;
			lblMsPosHue.Visible = m_bDebug;
			lblHeadSV.Visible = m_bDebug;
			lblMsPosSV.Visible = m_bDebug;
		}
		
		/// <summary>
		/// コントロール タブ順の設定
		/// </summary>
		private void fSetTabIndex()
		{
            // TabIndex is relative to the parent, so numbering restarts at 0 inside each group
            // box.
            int idx = 0;
            dgColorTable.TabIndex = idx++;
            grpColorEdit.TabIndex = idx++;
            btnCancel.TabIndex = idx++;
            btnOk.TabIndex = idx++;

            idx = 0;
            grpRgb.TabIndex = idx++;
            grpHsv.TabIndex = idx++;
			btnEdit.TabIndex = idx++;
            btnAdd.TabIndex = idx++;

            idx = 0;
            ntbParamAlpha.TabIndex = idx++;
            ntbParamR.TabIndex = idx++;
            ntbParamG.TabIndex = idx++;
            ntbParamB.TabIndex = idx++;

            idx = 0;
            ntbParamH.TabIndex = idx++;
            ntbParamS.TabIndex = idx++;
            ntbParamV.TabIndex = idx++;
		}
		#endregion

		#region fmColorPallet()から呼ばれる関数
		/// <summary>
		/// Fills the grid and, when a row was preselected, loads its color into every editor.
		/// </summary>
		private void fLoad()
		{
			dgColorTable_Set();

			if (m_iDefIndex >= 0)
			{
				fShowColorInfo(m_iDefIndex);

				// m_iDefIndex must be below the row count, because the Rows indexer throws
				// otherwise. Selecting the row raises SelectionChanged, which returns early
				// because m_bInit is still true.
				var row = dgColorTable.Rows[m_iDefIndex];
				row.Selected = true;

				lblColorId.Text = m_iDefIndex.ToString("000");
				// Hue must be set before saturation/value, because fSetHueMousePosition rebuilds
				// the SV background for the new hue that fSetSVMousePosition then marks.
				fSetHueMousePosition(m_cMsCapHsv.H, 0);
				fSetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
			}
			
			// From here on, selection changes drive the editors.
			m_bInit = false;
		}
		#endregion

		/// <summary>
		/// 色情報の表示
		/// </summary>
		private void fShowColorInfo(int iColorIdx)
		{
			// iColorIdx is a grid row, mapped through m_arrTempIndex to the table entry.
			m_cMsCapRgb = m_arrTempTable[m_arrTempIndex[iColorIdx]];
			m_cMsCapHsv = CLS_COLORTABLE.convRgbToHsv(m_cMsCapRgb);

			// Alpha is copied from the entry; the RGB and HSV boxes are filled from the two
			// current color fields.
			ntbParamAlpha.Value = m_cMsCapRgb.Alpha;
			ntbRGB_SetValue();
			ntbHSV_SetValue();
		}

		#region Hueの描画
		/// <summary>
		/// Hue参照のバックグラウンドの作成
		/// </summary>
		private void fCreateOrgHueBmp()
		{
			// Drops any old background before creating a new one the size of pbxHue.
			if (m_bmpOrgHue != null)
			{
				m_bmpOrgHue.Dispose();
				m_bmpOrgHue = null;
			}
			
			//---
			m_bmpOrgHue = new Bitmap(pbxHue.Width, pbxHue.Height);

			Graphics g = Graphics.FromImage(m_bmpOrgHue);
			// The brush runs from x=0 to x=360, so gradient position equals hue degrees.
			LinearGradientBrush b = new LinearGradientBrush(new Point(0, 0),
																new Point(COLOR_MAX_HUE, 0),
																Color.FromArgb(255, 255, 0, 0),
																Color.FromArgb(255, 255, 0, 0));
			ColorBlend oCBlend = new ColorBlend();
			oCBlend.Colors = new Color[] {Color.FromArgb(255,255,0,0),		//赤
											Color.FromArgb(255,255,255,0),	//黄色
											Color.FromArgb(255,0,255,0),	//緑
											Color.FromArgb(255,0,255,255),	//水色
											Color.FromArgb(255,0,0,255),	//青
											Color.FromArgb(255,255,0,255),	//マゼンタ
											Color.FromArgb(255,255,0,0)	};	//赤
			// Stops at sixths put the primaries and secondaries 60 degrees apart: x=120 is
			// position 0.333, which is green.
			oCBlend.Positions = new float[]{ 0.00f, 0.16666667f, 0.33333334f,0.5f,0.6666667f,0.8333333f, 1.0f};
			b.InterpolationColors = oCBlend;
			
			// Paints a band 23 pixels high starting at y=4, leaving the top and bottom margins
			// empty.
			Rectangle r = new Rectangle(0, 4, pbxHue.Width, 23);
			g.FillRectangle(b, r);

			//--------------------
			b.Dispose();
			b = null;
			g.Dispose();
			g = null;
		}

		/// <summary>
		/// Hueのサンプル作成
		/// </summary>
		private void fDrawHueSample()
		{
			// Builds the strip image with the marker at the current hue.
			if (pbxHue.Image != null)
			{
				pbxHue.Image.Dispose();
				pbxHue.Image = null;
			}
			
			// The gradient is created only on first use and reused afterwards.
			if (m_bmpOrgHue == null)
			{
				fCreateOrgHueBmp();
			}
            //---
            Bitmap bmp = new Bitmap(m_bmpOrgHue);

            using (var g = Graphics.FromImage(bmp))
            {
                // A 3px white line under a 1px black line at x = H keeps the marker visible on any
                // hue.
                Pen p = new Pen(Color.White, 3);
                g.DrawLine(p, m_cMsCapHsv.H, 0, m_cMsCapHsv.H, pbxHue.Height);

                p = new Pen(Color.Black, 1);
                g.DrawLine(p, m_cMsCapHsv.H, 0, m_cMsCapHsv.H, pbxHue.Height);

                p.Dispose();
                p = null;
            }
            //---
			if (pbxHue.Image != null)
			{
				pbxHue.Image.Dispose();
				pbxHue.Image = null;
			}
			
            // The picture box now owns bmp, which is disposed on the next redraw or on close.
            pbxHue.Image = (System.Drawing.Image)bmp;
		}
		#endregion

		#region SaturationValueの描画
		/// <summary>
		/// SV参照のバックグラウンドの作成
		/// </summary>
		private void fCreateOrgSVBmp()
		{
			if (m_bmpOrgSaturationValue != null)
			{
				m_bmpOrgSaturationValue.Dispose();
				m_bmpOrgSaturationValue = null;
			}
			
			//---
			m_bmpOrgSaturationValue = new Bitmap(pbxSV.Width, pbxSV.Height);

			// Pure form of the current hue, with saturation and value both at 255.
			clsHSV hsvHue = new clsHSV(m_cMsCapHsv.H, 255, 255);
			clsColorInfo rgbHue = CLS_COLORTABLE.convHsvtoRgb(hsvHue);

			Graphics g = Graphics.FromImage(m_bmpOrgSaturationValue);

			// The first pass is vertical, white at the top to the pure hue at the bottom, so y
			// follows saturation.
			LinearGradientBrush b = new LinearGradientBrush(g.VisibleClipBounds,
															Color.FromArgb(255, 255, 255, 255),
															Color.FromArgb(255, rgbHue.R, rgbHue.G, rgbHue.B),
															LinearGradientMode.Vertical);
			g.FillRectangle(b, g.VisibleClipBounds);
			b.Dispose();
			b = null;

			// The second pass is horizontal, opaque black at the left fading to transparent at the
			// right, so x follows value.
			b = new LinearGradientBrush(g.VisibleClipBounds,
															Color.FromArgb(255, 0, 0, 0),
															Color.FromArgb(0, 0, 0, 0),
															LinearGradientMode.Horizontal);
			g.FillRectangle(b, g.VisibleClipBounds);

			//--------------------
			b.Dispose();
			b = null;
			g.Dispose();
			g = null;
		}
		
		/// <summary>
		/// Color編集のサンプル作成
		/// </summary>
		private void fCreateColorSmpl()
		{
			// Paints the swatch from m_cMsCapHsv, not m_cMsCapRgb. Alpha is left out, so the
			// swatch is opaque.
			if (pbxColor.Image != null)
			{
				pbxColor.Image.Dispose();
				pbxColor.Image = null;
			}
			
			//---
			clsColorInfo rgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);
			Bitmap bmp = new Bitmap(pbxColor.Width, pbxColor.Height);
			Graphics g = Graphics.FromImage(bmp);
			SolidBrush b = new SolidBrush(Color.FromArgb(rgb.R, rgb.G, rgb.B));
			g.FillRectangle(b, g.VisibleClipBounds);

			//--------------------
			if (pbxColor.Image != null)
			{
				pbxColor.Image.Dispose();
				pbxColor.Image = null;
			}
			
			pbxColor.Image = bmp;

			b.Dispose();
			b = null;
			g.Dispose();
			g = null;
		}

		/// <summary>
		/// SV選択のサンプル作成
		/// </summary>
		private void fDrawSaturationValueSample()
		{
			// Does nothing until fCreateOrgSVBmp has built the background.
			if (m_bmpOrgSaturationValue != null)
			{
				//--------------------
				if (pbxSV.Image != null)
				{
					pbxSV.Image.Dispose();
					pbxSV.Image = null;
				}
				
                //--------------------
                int x = 0;
                int y = 0;

                // Offsets the cursor image by 4, or by 6 at the 255 edge. For example, V=100 gives
                // 96 and V=255 gives 249.
                if (m_cMsCapHsv.V == 255)
                {
                    y = m_cMsCapHsv.V - 6;
                }else
                {
                    y = m_cMsCapHsv.V - 4;
                }

                if (m_cMsCapHsv.S == 255)
                {
                    x = m_cMsCapHsv.S - 6;
                }else
                {
                    x = m_cMsCapHsv.S - 4;
                }

                //---
				Bitmap bmp = new Bitmap(m_bmpOrgSaturationValue);
				using (var g = Graphics.FromImage(bmp))
				{
					// The point is built as (y, x), so the value-derived y is horizontal and the
					// saturation-derived x is vertical, matching the background layout.
					Point po = new Point(y, x);
					// Draws the cursor resource over a copy of the background, so the background
					// stays clean.
					g.DrawImage(Resources.cur_color, po);
				}
				
				//--------------------
				if (pbxSV.Image != null)
				{
					pbxSV.Image.Dispose();
					pbxSV.Image = null;
				}
				
				pbxSV.Image = bmp;
			}
		}
		#endregion
		
		/// <summary>
		/// Reads the RGB boxes, converts them with alpha fixed at 0xff, and writes the HSV boxes.
		/// </summary>
		private void ntbRgbInfo_ChangeColor()
		{
			int iR = (int)ntbParamR.Value;
			int iG = (int)ntbParamG.Value;
			int iB = (int)ntbParamB.Value;
			clsColorInfo cRgb = new clsColorInfo(0xff, iR, iG, iB);
			clsHSV cHsv = CLS_COLORTABLE.convRgbToHsv(cRgb);

			ntbParamH.Value = cHsv.H;
			ntbParamS.Value = cHsv.S;
			ntbParamV.Value = cHsv.V;
		}
		
		/// <summary>
		/// Reads the HSV boxes, converts them, and writes alpha and RGB from the result.
		/// </summary>
		private void ntbHsvInfo_ChangeColor()
		{
			int iH = (int)ntbParamH.Value;
			int iS = (int)ntbParamS.Value;
			int iV = (int)ntbParamV.Value;
			clsHSV cHsv = new clsHSV(iH, iS, iV);
			clsColorInfo cRgb = CLS_COLORTABLE.convHsvtoRgb(cHsv);
			
			ntbParamAlpha.Value = cRgb.Alpha;
			ntbParamR.Value = cRgb.R;
			ntbParamG.Value = cRgb.G;
			ntbParamB.Value = cRgb.B;
		}
		
		/// <summary>
		/// 色情報変更時のイベント
		/// </summary>
		private void ntbColorInfo_ChangedValue(object sender, EventArgs e)
		{
			// Ignores value changes made while the form is loading.
			if (m_bInit)
			{
				return;
			}

			NumericUpDown ntb = (NumericUpDown)sender;

			switch (ntb.Name)
			{
				// Sorts boxes by control name into the RGB or HSV direction; other names fall to
				// default and do nothing.
				case "ntbParamA":
				case "ntbParamR":
				case "ntbParamG":
				case "ntbParamB":
					ntbRgbInfo_ChangeColor();
					break;

				case "ntbParamH":
				case "ntbParamS":
				case "ntbParamV":
					ntbHsvInfo_ChangeColor();
					break;

				default:
					break;
			}
		}
		
		/// <summary>
		/// ビットマップ配列の色取得
		/// </summary>
		private Bitmap fGetSampleBmp(int color)
		{
			// White is used when color is -1.
			Color cBkCol = Color.White;

			//--------------------
			if (color != -1)
			{
				clsColorInfo cCol = new clsColorInfo(0xff, 0,0,0);
				// color is a grid row, mapped through m_arrTempIndex.
				cCol = m_arrTempTable[m_arrTempIndex[color]];

				cBkCol = Color.FromArgb(cCol.Alpha, cCol.R, cCol.G, cCol.B);
			}

			//---
			Bitmap Img = new Bitmap(15, 10);
			using (var g = Graphics.FromImage(Img))
			{
				SolidBrush Wb = new SolidBrush(Color.White);
				SolidBrush Sb = new SolidBrush(cBkCol);
				g.FillRectangle(Wb, 0, 0, 15, 10);
				g.FillRectangle(Sb, 1, 1, 13, 8);

				//--- COLORパレットのメモリの解放
				Sb.Dispose();
				Sb = null;

				Wb.Dispose();
				Wb = null;
			}

			return Img;
		}
		#endregion

		#region マウス関連処理
		/// <summary>
		/// Hue選択位置の表示
		/// </summary>
		private void fSetHueMousePosition(int x, int y)
		{
			//--------------------
			if (x > 359)
			{
				// Clamps to the hue range: x=400 becomes 359 and x=-5 becomes 0.
				x = 359;
			}
			else if (x < 0)
			{
				x = 0;
			}

			// y does not change the hue and is only recorded and shown in the label.
			m_posLastMsPos = new Point(x, y);

			//---
			m_cMsCapHsv.H = x;

			//---
			m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);

			//--------------------
			lblMsPosHue.Text = "[" + x.ToString() + ", " + y.ToString() + "]";

            // Order: hue marker, SV background for the new hue, SV cursor, swatch, then both box
            // groups.
            fDrawHueSample();
			fCreateOrgSVBmp();
            fDrawSaturationValueSample();
            fCreateColorSmpl();

			ntbRGB_SetValue();
			ntbHSV_SetValue();

		}
		
		/// <summary>
		/// SV選択位置の表示
		/// </summary>
		private void fSetSVMousePosition(int x, int y)
		{
			//--------------------
			if (x > 255)
			{
				// Clamps both axes to 0..255, the size of pbxSV.
				x = 255;
			}else if (x < 0)
			{
				x = 0;
			}
			
			if (y > 255)
			{
				y = 255;
			}else if (y < 0)
			{
				y = 0;
			}
			
			m_posLastMsPos = new Point(x, y);

			//---
			m_cMsCapHsv.V = x;
			// The horizontal axis is value and the vertical axis is saturation, matching the
			// background drawn in fCreateOrgSVBmp.
			m_cMsCapHsv.S = y;

			//---
			m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);

			//--------------------
            fDrawSaturationValueSample();
			fCreateColorSmpl();

			// The label shows saturation first, then value.
			lblMsPosSV.Text = "[" + y.ToString() + ", " + x.ToString() + "]";

			ntbRGB_SetValue();
			ntbHSV_SetValue();

		}
		#endregion

		#region GridView

		/// <summary>
		/// テーブル情報と異なる場合、文字色を赤で表示する
		/// </summary>
		private Color fGetForeColorDGCellItem(int iValue, int iIndex, emDG_ColorTableInfo emCol)
		{
			// Compares a cell value with the committed table in CLS_COLORTABLE, not the working
			// copy, and returns red when they differ.
			Color cColor = Color.Black;
			// Rows past the committed index length exist only through Add and are always red.
			if (iIndex >= CLS_COLORTABLE.m_arrColorIndex.Length)
			{
				//うそ情報の場合
				cColor = Color.Red;
				return cColor;
			}
			
			//---
			int iDefInfo = 0;
			clsColorInfo theColor = CLS_COLORTABLE.m_arrColorTable[CLS_COLORTABLE.m_arrColorIndex[iIndex]];

			switch (emCol)
			{
				case emDG_ColorTableInfo.Id:
					// The Id case compares the row number passed in with the committed index at
					// that row. Row 3 showing 3 is black only if m_arrColorIndex[3] is 3.
					iDefInfo = CLS_COLORTABLE.m_arrColorIndex[iIndex];
					break;

				case emDG_ColorTableInfo.R:
					iDefInfo = theColor.R;
					break;

				case emDG_ColorTableInfo.G:
					iDefInfo = theColor.G;
					break;

				case emDG_ColorTableInfo.B:
					iDefInfo = theColor.B;
					break;

				default:
					break;
			}
			
			//---
			if (iValue != iDefInfo)
			{
				cColor = Color.Red;
			}

			return cColor;
		}
		#endregion

		#region コントロール関連処理
		/// <summary>
		/// コントロール 操作開始時
		/// </summary>
		private void control_Enter(object sender, EventArgs e)
		{
			// Highlights the box that has focus.
			Control obj = (Control)sender;
			
			obj.BackColor = Color.LemonChiffon;
			obj.Select();
		}
		
		/// <summary>
		/// コントロール 操作完了時
		/// </summary>
		private void control_Leave(object sender, EventArgs e)
		{
			// Restores the normal background when focus leaves.
			Control obj = (Control)sender;

			obj.BackColor = SystemColors.Window;
		}

		/// <summary>
		/// NumericUpDown コントロール 操作完了時
		/// </summary>
		private void ntb_Leave(object sender, EventArgs e)
		{
			// If the user cleared the text, puts back the last accepted Value before leaving.
			NumericUpDown ntb = (NumericUpDown)sender;
			if (ntb != null)
			{
				if (ntb.Text.Trim().Length == 0)
				{
					ntb.Text = ntb.Value.ToString();
				}
			}else
			{
				return;
			}

			control_Leave(sender, e);
		}
		#endregion

		#region ボタン動作処理
		/// <summary>
		/// [OK]ボタン処理
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			#region 処理整理
			// showMsg is called with 3 and answered Yes or other; anything other than Yes cancels
			// the commit.
			string strMsg = "Regist color table data?";
			var ret = CLS_COMMON.showMsg(strMsg, 3);
			if (ret != DialogResult.Yes)
			{
				return;
			}
			
            // Commits the working table and index list to the shared object.
            CLS_COLORTABLE.m_arrColorTable = new List<clsColorInfo>(m_arrTempTable);
            CLS_COLORTABLE.m_arrColorIndex = m_arrTempIndex.ToArray();

			if (dgColorTable.SelectedRows.Count > 0)
			{
				// Stores the selected grid row, if any, as the shared selection.
				CLS_COLORTABLE.m_iSelectIndex = dgColorTable.SelectedRows[0].Index;
			}
			#endregion

			// Sets OK for the caller before closing.
			DialogResult = DialogResult.OK;
            Close();

		}

		/// <summary>
		/// [Cancel]ボタン処理
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Closes without copying, so the working lists are discarded.
			Close();
		}

		/// <summary>
		/// [Add]ボタン処理
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Reads the index before appending, so it equals the new entry's position; with 8
			// entries the new index is 8.
			m_arrTempIndex.Add(m_arrTempTable.Count);
			m_arrTempTable.Add(m_cMsCapRgb);

			dgColorTable_Set();

			// dgColorTable_Set clears the selection, so the caller's row is selected again.
			if (m_iDefIndex >= 0 && m_iDefIndex < dgColorTable.Rows.Count)
			{
				var row = dgColorTable.Rows[m_iDefIndex];
				row.Selected = true;
			}
		}
		
		/// <summary>
		/// [Edit]ボタン処理
		/// </summary>
		private void btnEdit_Click(object sender, EventArgs e)
		{
			// Needs a selected row to edit.
			if (dgColorTable.SelectedRows.Count == 0)
			{
				return;
			}
			
			//---
			int iTempIndex = dgColorTable.SelectedRows[0].Index;
			// Reads the ID and old R, G and B from the row's cells (columns 0, 3, 4, 5) for the
			// confirmation text.
			string strId = dgColorTable.Rows[iTempIndex].Cells[0].Value.ToString();
			
			//--------------------
            int iBeforeR = 0;
			int iBeforeG = 0;
			int iBeforeB = 0;

			int.TryParse(dgColorTable.Rows[iTempIndex].Cells[3].Value.ToString(), out iBeforeR);
			int.TryParse(dgColorTable.Rows[iTempIndex].Cells[4].Value.ToString(), out iBeforeG);
			int.TryParse(dgColorTable.Rows[iTempIndex].Cells[5].Value.ToString(), out iBeforeB);

			#region 処理整理
			string strMsg = "Change color table data?\r\n\r\n";
			strMsg += "[ID: " + strId + "]\r\n";
			strMsg += "Before: " + "R=" + iBeforeR.ToString() + " " + "G=" + iBeforeG.ToString() + " " + "B=" + iBeforeB.ToString() + "\r\n";
			strMsg += "After: " + "R=" + m_cMsCapRgb.R.ToString() + " " + "G=" + m_cMsCapRgb.G.ToString() + " " + "B=" + m_cMsCapRgb.B.ToString();
			var ret = CLS_COMMON.showMsg(strMsg, 3);
			if (ret != DialogResult.Yes)
			{
				return;
			}

			//---
			int idx = m_arrTempIndex[iTempIndex];
			m_arrTempTable.RemoveAt(idx);
			m_arrTempTable.Insert(idx, m_cMsCapRgb);

			dgColorTable_Set();

			if (m_iDefIndex >= 0 && m_iDefIndex < dgColorTable.Rows.Count)
			{
				var row = dgColorTable.Rows[m_iDefIndex];
				row.Selected = true;
			}
			#endregion

		}
		#endregion

		#region DGの描画処理
		/// <summary>
		/// Removes rows from the last to the first, so the indices still to visit stay valid; each
		/// row's swatch is disposed first.
		/// </summary>
		private void dgColorTable_Clear()
		{
			if (dgColorTable.Rows.Count > 0)
			{
				for (var idx = dgColorTable.Rows.Count - 1; idx >= 0;  idx--)
				{
					try
					{
						dgColorTable_ColorImgDispose(idx);
						dgColorTable.Rows.RemoveAt(idx);
					}catch (Exception ex)
					{
						Console.WriteLine(ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Column 2 holds the swatch bitmap created by fGetSampleBmp.
		/// </summary>
		private void dgColorTable_ColorImgDispose(int iIdx)
		{
			Bitmap bmp = (Bitmap)dgColorTable.Rows[iIdx].Cells[2].Value;
			if (bmp != null)
			{
				bmp.Dispose();
				bmp = null;
			}
			dgColorTable.Rows[iIdx].Cells[2].Value = null;
		}
		
		/// <summary>
		/// グリッドを設定
		/// </summary>
		private void dgColorTable_Set()
		{
			// Redraw is off while all rows are rebuilt.
			BeginControlUpdate(dgColorTable);	//--- ちらつき防止

			dgColorTable_Clear();

			// One row for each index entry, in index order.
			for (var idx = 0; idx < m_arrTempIndex.Count; idx++)
			{
				clsColorInfo tempCol = m_arrTempTable[m_arrTempIndex[idx]];

				#region 色情報を表示するグリッドへ表示
				try
				{
					dgColorTable.Rows.Add();
				}catch (Exception ex)
				{
					Console.WriteLine("[" + idx.ToString() + "] " + ex.Message);
				}
				
				#region ID
				// The row number is passed as the value, so the Id check compares it with the
				// committed index.
				dgColorTable.Rows[idx].Cells[0].Style.ForeColor = fGetForeColorDGCellItem(idx, idx, emDG_ColorTableInfo.Id);
				dgColorTable.Rows[idx].Cells[0].Value = idx.ToString("000");

				// Hidden column holding the row number that SelectionChanged parses.
				dgColorTable.Rows[idx].Cells[1].Value = idx.ToString();
				#endregion

				#region 色
				dgColorTable.Rows[idx].Cells[2].Value = fGetSampleBmp(idx);
				#endregion

				#region R
				dgColorTable.Rows[idx].Cells[3].Style.ForeColor = fGetForeColorDGCellItem(tempCol.R, idx, emDG_ColorTableInfo.R);
				dgColorTable.Rows[idx].Cells[3].Value = tempCol.R.ToString();
				#endregion

				#region G
				dgColorTable.Rows[idx].Cells[4].Style.ForeColor = fGetForeColorDGCellItem(tempCol.G, idx, emDG_ColorTableInfo.G);
				dgColorTable.Rows[idx].Cells[4].Value = tempCol.G.ToString();
				#endregion

				#region B
				dgColorTable.Rows[idx].Cells[5].Style.ForeColor = fGetForeColorDGCellItem(tempCol.B, idx, emDG_ColorTableInfo.B);
				dgColorTable.Rows[idx].Cells[5].Value = tempCol.B.ToString();
				#endregion
				#endregion
			}
			
			// Clears the selection before and again after redraw resumes.
			dgColorTable.ClearSelection();

			EndControlUpdate(dgColorTable);

			dgColorTable.ClearSelection();
		}
		#endregion

		#region SelectionChanged Event
		/// <summary>
		/// 選択している行が変更されたときの処理
		/// </summary>
		private void dgColorTable_SelectionChanged(object sender, EventArgs e)
		{
			// Nothing is done without a selection or during load.
			if (dgColorTable.SelectedRows.Count == 0)
			{
                return;
			}

			if (m_bInit)
			{
				return;
			}

			int iSelectIndex = 0;
			int iIndex = dgColorTable.SelectedRows[0].Index;

			// Parses the hidden column. lblColorId is red when this row is not the caller's
			// preselected one.
			if (int.TryParse(dgColorTable.Rows[iIndex].Cells[1].Value.ToString(), out iSelectIndex))
			{
				Color cColor = SystemColors.WindowText;
				if (m_iDefIndex != iSelectIndex)
				{
					cColor = Color.Red;
				}

				lblColorId.ForeColor = cColor;
				lblColorId.Text = iSelectIndex.ToString("000");
				fShowColorInfo(iSelectIndex);
				// Same hue-then-SV order as fLoad, so the SV background matches the new hue.
				fSetHueMousePosition(m_cMsCapHsv.H, 0);
				fSetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
			}

		}
		#endregion
		
		#region ある Event
		/// <summary>
		/// Takes the HSV boxes as the current color, then rebuilds RGB and every picture.
		/// </summary>
		private void ntbHSV_Leave(object sender, EventArgs e)
		{
			ntb_Leave(sender, e);

			m_cMsCapHsv.H = (int)ntbParamH.Value;
			m_cMsCapHsv.S = (int)ntbParamS.Value;
			m_cMsCapHsv.V = (int)ntbParamV.Value;
			m_cMsCapRgb = CLS_COLORTABLE.convHsvtoRgb(m_cMsCapHsv);
			
			ntbRGB_SetValue();

			fSetHueMousePosition(m_cMsCapHsv.H, 0);
			fSetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
		}
		
		/// <summary>
		/// Writes the boxes from m_cMsCapHsv. No ValueChanged handler is attached in the designer,
		/// so this does not loop back.
		/// </summary>
		private void ntbHSV_SetValue()
		{
			ntbParamH.Value = m_cMsCapHsv.H;
			ntbParamS.Value = m_cMsCapHsv.S;
			ntbParamV.Value = m_cMsCapHsv.V;
		}
		
		/// <summary>
		/// Writes the RGB boxes from m_cMsCapRgb; alpha is left unchanged.
		/// </summary>
		private void ntbRGB_SetValue()
		{
			ntbParamR.Value = m_cMsCapRgb.R;
			ntbParamG.Value = m_cMsCapRgb.G;
			ntbParamB.Value = m_cMsCapRgb.B;
		}

		/// <summary>
		/// Takes the RGB boxes as the current color, converts to HSV and redraws the pickers.
		/// </summary>
		private void ntbRGB_Leave(object sender, EventArgs e)
		{
			ntb_Leave(sender, e);

			m_cMsCapRgb.R = (int)ntbParamR.Value;
			m_cMsCapRgb.G = (int)ntbParamG.Value;
			m_cMsCapRgb.B = (int)ntbParamB.Value;
			m_cMsCapHsv = CLS_COLORTABLE.convRgbToHsv(m_cMsCapRgb);

			ntbHSV_SetValue();

			fSetHueMousePosition(m_cMsCapHsv.H, 0);
			fSetSVMousePosition(m_cMsCapHsv.V, m_cMsCapHsv.S);
		}
		#endregion

		#region Hue Event
		/// <summary>
		/// MS_DOWN処理
		/// </summary>
		private void pbxHue_MouseDown(object sender, MouseEventArgs e)
		{
			// A drag starts only with the left button and only when no drag is running.
			if (m_bMsCapSV)
			{
				return;
			}
			
			if (m_bMsCapHue)
			{
				return;
			}

			//--------------------
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			fSetHueMousePosition(e.X, e.Y);
			m_bMsCapHue = true;
		}
		
		/// <summary>
		/// MouseCaptureChanged処理
		/// </summary>
		private void pbxHue_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (m_bMsCapSV)
			{
				return;
			}

			// Checks the form's Capture, not the picture box's, before clearing the hue drag flag.
			if (this.Capture == false && m_bMsCapHue == true)
			{
				m_bMsCapHue = false;
			}
		}

		/// <summary>
		/// MouseEnter処理
		/// </summary>
		private void pbxHue_MouseEnter(object sender, EventArgs e)
		{
			if (m_bMsCapSV)
			{
				return;
			}

			// Gives pbxHue focus on hover unless an SV drag is running.
			pbxHue.Focus();
		}

		/// <summary>
		/// MS_Move処理
		/// </summary>
		private void pbxHue_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bMsCapSV)
			{
				return;
			}

			if (m_bMsCapHue)
			{
				// Updates the hue only while a hue drag is running; positions outside the strip
				// clamp.
				fSetHueMousePosition(e.X, e.Y);
			}
		}

		/// <summary>
		/// MS_UP処理
		/// </summary>
		private void pbxHue_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_bMsCapSV)
			{
				return;
			}

			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// Releasing the left button ends the hue drag.
			m_bMsCapHue = false;
		}
		#endregion

		#region SaturationValue Event

		/// <summary>
		/// MouseCaptureChanged処理
		/// </summary>
		private void pbxSV_MouseCaptureChanged(object sender, EventArgs e)
		{
			// Clears the SV drag flag when the form has lost capture, unless a hue drag is
			// running.
			if (m_bMsCapHue)
			{
				return;
			}

			if (this.Capture == false && m_bMsCapSV == true)
			{
				m_bMsCapSV = false;
			}
		}
		
		/// <summary>
		/// MS_DOWN処理
		/// </summary>
		private void pbxSV_MouseDown(object sender, MouseEventArgs e)
		{
			// Same guards as the hue picker, with the roles swapped.
			if (m_bMsCapHue)
			{
				return;
			}
			
			if (m_bMsCapSV)
			{
				return;
			}

			//--------------------
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			fSetSVMousePosition(e.X, e.Y);
			m_bMsCapSV = true;
		}
		
		/// <summary>
		/// MouseEnter処理
		/// </summary>
		private void pbxSV_MouseEnter(object sender, EventArgs e)
		{
			if (m_bMsCapHue)
			{
				return;
			}

			// Gives pbxSV focus on hover unless a hue drag is running.
			pbxSV.Focus();
        }
		
		/// <summary>
		/// MS_Move処理
		/// </summary>
		private void pbxSV_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_bMsCapHue)
			{
				return;
			}

			if (m_bMsCapSV)
			{
				// Dragging outside the square clamps to its edges.
				fSetSVMousePosition(e.X, e.Y);
			}
		}
		
		/// <summary>
		/// MS_UP処理
		/// </summary>
		private void pbxSV_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_bMsCapHue)
			{
				return;
			}

			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// Releasing the left button ends the SV drag.
			m_bMsCapSV = false;
		}
		#endregion

		//------------------------------------------------------------------------------------------
	}
}
