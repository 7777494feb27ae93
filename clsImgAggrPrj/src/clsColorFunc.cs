/*
 * Builds and serves a palette. createColorTable fills ColorTable from a mode and up to four stop
 * colors, then resets the display order to the identity. getColorInfo maps a display position
 * through m_arrColorIndex to a table entry. The HSV helpers use integer hue in degrees, with
 * saturation and value on a 0–255 scale, and serve the Rainbow and HSB modes. ColorTable and
 * m_arrColorIndex are replaced together only in createColorTable.
 */
using System;
using System.Collections.Generic;

namespace clsImgAggrPrj
{
    /// <summary>
    /// カラーテーブル。ColorTable の長さが色の数 (画像表示では強度の段階数) になる。
    /// 表示上の i 番目の色は ColorTable[m_arrColorIndex[i]]。
    /// </summary>
    public class clsColorFunc
    {
        /// <summary>色の実体</summary>
        public clsColorInfo[] ColorTable { get; set; } = new clsColorInfo[0];
        /// <summary>表示順 → ColorTable の位置</summary>
        public int[] m_arrColorIndex = new int[0];
        /// <summary>色選択画面で選ばれた表示順の位置</summary>
        public int m_iSelectIndex = -1;

        /// <summary>色数</summary>
        public int ColorCount { get { return m_arrColorIndex.Length; } }

        /// <summary>表示順 iIndex の色を返す</summary>
        public clsColorInfo getColorInfo(int iIndex)
        {
            // iIndex must be below ColorCount, and the stored index below the ColorTable length.
            return ColorTable[m_arrColorIndex[iIndex]];
        }

        /// <summary>
        /// カラーテーブル作成。iCount 色を作り、表示順を 0～iCount-1 に戻す。
        /// Rainbow: c1 の色相から色相を等間隔に一周する。JET: JET配色 (c1 は不透明度のみ使う)。
        /// NCube / HSB360fromTargetColor: 指定色 c1～c4 (null は除く) の間を RGB / HSB で補間する。
        /// 最初の指定色が先頭、最後の指定色が末尾に来る。iStart が 0 より大きいときは 2 番目の指定色を
        /// 位置 iStart に置き、残りを iStart～末尾に等間隔に置く (0 のときは全体に等間隔)。
        /// 例: 150 色, iStart 130, 白・灰・赤 → 0 が白, 130 が灰, 149 が赤。
        /// </summary>
        /// <param name="bReverse">並びを逆にする</param>
        /// <param name="bAlpha">不透明度も補間する (false のときは c1 の不透明度)</param>
        public void createColorTable(int iCount, int iStart, clsColorInfo c1, clsColorInfo c2 = null, clsColorInfo c3 = null, clsColorInfo c4 = null,
            emColorTableMode emMode = emColorTableMode.Rainbow, bool bReverse = false, bool bAlpha = false)
        {
            List<clsColorInfo> arrStop = new List<clsColorInfo>();
            foreach (clsColorInfo c in new clsColorInfo[] { c1, c2, c3, c4 })
            {
                if (c != null) arrStop.Add(c);
            }
            int n = arrStop.Count;
            // iLast is at least 1, so t and the stop positions never divide by zero; with a single
            // color, t is 0.
            int iLast = Math.Max(iCount - 1, 1);
            double[] arrPos = new double[n];
            for (int k = 1; k < n; k++)
            {
                // The first stop is always at 0. With iStart 0, three stops over 150 colors sit at
                // 0, 74.5 and 149. With only two stops and iStart above 0, the second stop sits at
                // iStart and later colors repeat it.
                arrPos[k] = (iStart > 0) ? iStart + (n > 2 ? (k - 1) * (double)(iLast - iStart) / (n - 2) : 0) : k * (double)iLast / (n - 1);
            }

            clsColorInfo[] arrTable = new clsColorInfo[Math.Max(iCount, 0)];
            // c1 is needed in every mode: its HSV seeds Rainbow, and its alpha is used unless
            // bAlpha is set.
            clsHSV hsvBase = convRgbToHsv(c1);
            for (int i = 0; i < arrTable.Length; i++)
            {
                double t = (double)i / iLast;
                if (emMode == emColorTableMode.Rainbow)
                {
                    // Integer division sets the hue step; for example, 7 colors shift the hue by
                    // 0, 51, 102, … degrees from the base.
                    arrTable[i] = convHsvtoRgb(new clsHSV((hsvBase.H + i * 360 / Math.Max(iCount, 1)) % 360, hsvBase.S, hsvBase.V));
                }
                else if (emMode == emColorTableMode.JET)
                {
                    // Each channel is a shifted, clamped tent; for example, t = 0.5 gives (128,
                    // 255, 128).
                    arrTable[i] = new clsColorInfo(255, JetValue(4 * t - 3), JetValue(4 * t - 2), JetValue(4 * t - 1));
                }
                else
                {
                    // 区間 k (arrPos[k]～arrPos[k+1]) の中での位置 f
                    int k = 0;
                    while (k < n - 2 && i > arrPos[k + 1]) k++;
                    // With a single stop, both ends of the segment are that stop.
                    clsColorInfo a = arrStop[k];
                    clsColorInfo b = arrStop[Math.Min(k + 1, n - 1)];
                    // f is clamped to 1, so colors past the last stop repeat it. A single stop or
                    // a zero-length segment gives f = 0.
                    double f = (n < 2 || arrPos[k + 1] <= arrPos[k]) ? 0 : Math.Min((i - arrPos[k]) / (arrPos[k + 1] - arrPos[k]), 1);
                    if (emMode == emColorTableMode.NCube)
                    {
                        arrTable[i] = new clsColorInfo(255, Lerp(a.R, b.R, f), Lerp(a.G, b.G, f), Lerp(a.B, b.B, f));
                    }
                    else
                    {
                        clsHSV ha = convRgbToHsv(a);
                        clsHSV hb = convRgbToHsv(b);
                        // 色相は近い方向に回る
                        int iDiff = ((hb.H - ha.H) % 360 + 540) % 360 - 180;
                        arrTable[i] = convHsvtoRgb(new clsHSV((Lerp(ha.H, ha.H + iDiff, f) + 360) % 360, Lerp(ha.S, hb.S, f), Lerp(ha.V, hb.V, f)));
                    }
                    arrTable[i].Alpha = bAlpha ? Lerp(a.Alpha, b.Alpha, f) : c1.Alpha;
                    // Skips the c1-alpha line below, which applies only to Rainbow and JET.
                    continue;
                }
                arrTable[i].Alpha = c1.Alpha;
            }
            // Reversal happens before the identity index is built, so display order follows the
            // reversed table.
            if (bReverse) Array.Reverse(arrTable);

            ColorTable = arrTable;
            m_arrColorIndex = new int[arrTable.Length];
            for (int i = 0; i < m_arrColorIndex.Length; i++) m_arrColorIndex[i] = i;
        }

        /// <summary>RGB → HSV</summary>
        public clsHSV convRgbToHsv(clsColorInfo cRgb)
        {
            int iMax = Math.Max(cRgb.R, Math.Max(cRgb.G, cRgb.B));
            int iMin = Math.Min(cRgb.R, Math.Min(cRgb.G, cRgb.B));
            double dH = 0;
            if (iMax > iMin)
            {
                double d = iMax - iMin;
                // When red is the maximum and blue exceeds green, the hue comes out negative and
                // is wrapped by the +360 below.
                if (iMax == cRgb.R) dH = 60 * (cRgb.G - cRgb.B) / d;
                else if (iMax == cRgb.G) dH = 60 * (cRgb.B - cRgb.R) / d + 120;
                else dH = 60 * (cRgb.R - cRgb.G) / d + 240;
            }
            int iS = (iMax == 0) ? 0 : (int)Math.Round((iMax - iMin) * 255.0 / iMax);
            return new clsHSV(((int)Math.Round(dH) + 360) % 360, iS, iMax);
        }

        /// <summary>HSV → RGB (不透明)</summary>
        public clsColorInfo convHsvtoRgb(clsHSV cHsv)
        {
            // Negative hues are wrapped into 0–360, then split into six 60° sectors. For example,
            // H 90, S 255, V 255 gives hi 1, f 0.5 and RGB (128, 255, 0).
            double dH = (((cHsv.H % 360) + 360) % 360) / 60.0;
            double dS = cHsv.S / 255.0;
            double v = cHsv.V;
            int hi = (int)Math.Floor(dH);
            double f = dH - hi;
            int p = (int)Math.Round(v * (1 - dS));
            int q = (int)Math.Round(v * (1 - f * dS));
            int t = (int)Math.Round(v * (1 - (1 - f) * dS));
            int iV = (int)Math.Round(v);
            switch (hi)
            {
                case 0: return new clsColorInfo(255, iV, t, p);
                case 1: return new clsColorInfo(255, q, iV, p);
                case 2: return new clsColorInfo(255, p, iV, t);
                case 3: return new clsColorInfo(255, p, q, iV);
                case 4: return new clsColorInfo(255, t, p, iV);
                default: return new clsColorInfo(255, iV, p, q);
            }
        }

        private static int Lerp(int a, int b, double f)
        {
            // Math.Round rounds midpoints to the even integer, so 127.5 becomes 128.
            return (int)Math.Round(a + (b - a) * f);
        }

        private static int JetValue(double x)
        {
            // Full 255 while |x| ≤ 0.5, falling linearly to 0 at |x| = 1.5.
            return (int)Math.Round(255 * Math.Max(0, Math.Min(1, 1.5 - Math.Abs(x))));
        }
    }
}
