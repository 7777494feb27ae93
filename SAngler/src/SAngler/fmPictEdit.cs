/*
 * Lets the user edit a mask by painting over the image. The caller's mask is copied into an
 * editable [y][x] array, and the masked pixels are tinted gold on a copy of the bitmap. Holding
 * the left or right button while pressing or moving writes 1 or 0 into a square around the cursor
 * and repaints those pixels. Edits stay in m_arrEdit until OK hands them to the caller's mask
 * through CopyMaskData. The form owns both bitmap copies and disposes them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// Paint-a-mask dialog of the Mask tab (btnMskPaint): the image is shown at full size with the
    /// painted mask in gold; the left button paints mask pixels with a square brush, the right button
    /// erases them. OK writes the painted mask into the clsMaskData the caller passed in.
    /// </summary>
    public class fmPictEdit : Form
    {
        private readonly clsMaskData m_cMask;
        private readonly Bitmap m_bmpOriginal;
        private readonly Bitmap m_bmpShow;
        /// <summary>編集中のマスク [y][x]（1:マスク）。OK で呼び出し元へ</summary>
        private readonly int[][] m_arrEdit;
        private readonly PictureBox pbxMain = new PictureBox();
        private readonly NumericUpDown ntbBrush = new NumericUpDown();

        public fmPictEdit(clsLog cLog, clsConfigProcess cPrc, clsImgData cImg, clsImageDispIntensity cIntensity,
                          Bitmap bmpOriginal, int iWidth, int iHeight, clsMaskData cMask, bool bDebug)
        {
            m_cMask = cMask;
            // This untouched copy supplies the true colors when an erased pixel is restored.
            m_bmpOriginal = new Bitmap(bmpOriginal);
            m_bmpShow = new Bitmap(bmpOriginal);
            m_arrEdit = cMask.Clone().m_arrMaskData;
            // Both loops stop at the smaller of the bitmap and mask sizes, so a mask whose size
            // differs from the image is never indexed past its end.
            for (int y = 0; y < Math.Min(m_bmpShow.Height, m_arrEdit.Length); y++)
            {
                for (int x = 0; x < Math.Min(m_bmpShow.Width, m_arrEdit[y].Length); x++)
                {
                    if (m_arrEdit[y][x] > 0) m_bmpShow.SetPixel(x, y, Color.Gold);
                }
            }

            Text = "Mask paint";
            // The window is capped at 900x700. A larger image scrolls inside the AutoScroll panel.
            ClientSize = new Size(Math.Min(iWidth + 20, 900), Math.Min(iHeight + 60, 700));
            Panel pnlImg = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            pbxMain.SizeMode = PictureBoxSizeMode.AutoSize;
            pbxMain.Image = m_bmpShow;
            pbxMain.MouseDown += pbxMain_Mouse;
            pbxMain.MouseMove += pbxMain_Mouse;
            pnlImg.Controls.Add(pbxMain);

            FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            ntbBrush.Minimum = 1;
            ntbBrush.Maximum = 100;
            ntbBrush.Value = 5;
            ntbBrush.Width = 50;
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) => m_cMask.CopyMaskData(m_arrEdit);
            pnlBottom.Controls.AddRange(new Control[] {
                new Label { Text = "Brush [px] (left: paint, right: erase):", AutoSize = true, Margin = new Padding(3, 8, 3, 0) },
                ntbBrush, btnOk, btnCancel });
            Controls.Add(pnlImg);
            Controls.Add(pnlBottom);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>ブラシの範囲を塗る（左ボタン）・消す（右ボタン）</summary>
        private void pbxMain_Mouse(object sender, MouseEventArgs e)
        {
            // MouseMove with no button held, or with another button, changes nothing.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;
            int iValue = (e.Button == MouseButtons.Left) ? 1 : 0;
            // For example, brush 5 gives iHalf 2, so the square covers e.X-2..e.X+2, which is 5
            // px. Brush 4 also gives iHalf 2, so even sizes paint one pixel wider.
            int iHalf = (int)ntbBrush.Value / 2;
            for (int y = Math.Max(0, e.Y - iHalf); y <= e.Y + iHalf && y < m_arrEdit.Length && y < m_bmpShow.Height; y++)
            {
                for (int x = Math.Max(0, e.X - iHalf); x <= e.X + iHalf && x < m_arrEdit[y].Length && x < m_bmpShow.Width; x++)
                {
                    m_arrEdit[y][x] = iValue;
                    m_bmpShow.SetPixel(x, y, iValue > 0 ? Color.Gold : m_bmpOriginal.GetPixel(x, y));
                }
            }
            // SetPixel changes only the bitmap, so the control must be invalidated to repaint it.
            pbxMain.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_bmpOriginal.Dispose();
                m_bmpShow.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
