/*
 * Holds the settings of a processing flow, a record of one averaged output with its source file
 * names and values, and a bitmap wrapper for pixel access. The wrapper reads and writes pixels
 * directly in locked memory between BeginAccess and EndAccess, and falls back to the Bitmap's own
 * GetPixel and SetPixel when no lock is held.
 */
using System;
using System.Windows.Forms;

using System.Drawing ;
using System.Collections.Generic;

namespace ImgAggrPrj_2
{
    /// <summary>この処理(処理フロー)の設定値を保持するclass</summary>
    public class clsAveragingProcess
    {
        /// <summary>操作単位の取得⇒1:2D, 2:3D</summary>
        public int iUnit;
        /// <summary>操作処理のリスト</summary>
        public List<string> arr_Process;
        /// <summary>いつかやるプロセスファイル名</summary>
        public string sName = "";
    }

    /// <summary>積算ファイル情報のデータを保持するclass</summary>
    public class clsAveDatFile : ICloneable
    {
        /// <summary>積算した結果のデータファイル名</summary>
        public string sOutputName = "";
        /// <summary>積算したデータファイルのarray(ファイル側)</summary>
        public List<string> arrDatFile = new List<string>();
        /// <summary>積算したデータファイルのarray(数値側)</summary>
        public List<clsImgAggrPrj.clsDatDataParamEx> arrData = new List<clsImgAggrPrj.clsDatDataParamEx>();

        /// <summary>Cloneメソッドを実行する(clsAveDatFileクラスの内容をメモリ上にClone化する)
        /// <para> clsAveDatFileクラスの内容をClone化したインスタンスを返す </para>
        /// <example>
        /// List<clsAveDatFile> CLS_AVE_DAT_FILE
        /// CLS_AVE_DAT_FILE = objList.Clone()
        /// </example>
        /// </summary>
        public clsAveDatFile Clone()
        {
            clsAveDatFile temp = new clsAveDatFile();
            temp.sOutputName = sOutputName;
            // New lists are built, so adding to or removing from the clone's lists leaves the
            // original's lists unchanged; the elements themselves are not cloned one by one.
            temp.arrDatFile = new List<string>(arrDatFile);
            temp.arrData = new List<clsImgAggrPrj.clsDatDataParamEx>(arrData);
            return temp;
        }
        // <summary> ICloneableインタフェースで継承したメソッドを定義。内部は上記Cloneメソッドと同じです </summary>
        object ICloneable.Clone()
        { return Clone(); }

        /// <summary>classのクリア</summary>
        public void Clear()
        {
            // The lists are emptied in place, so a clone made earlier keeps its own lists intact.
            sOutputName = "";
            arrDatFile.Clear() ;
            arrData.Clear() ;
        }
    }


    /// <summary>
    /// Bitmapを拡張し、高速化を図ったclass
    /// </summary>
    public class BitmapPlus
    {
        private System.Drawing.Bitmap _bmp;
        /// <summary>
        /// Holds the lock only between BeginAccess and EndAccess; while it is null, pixel access
        /// takes the slower Bitmap path.
        /// </summary>
        private System.Drawing.Imaging.BitmapData _img;

        // コンストラクタ
        public BitmapPlus(System.Drawing.Bitmap original)
        {
            _bmp = original;
        }

        // Bitmapのロック
        public void BeginAccess()
        {
            // The lock is always taken as Format24bppRgb, whatever the bitmap's format, so the
            // offset arithmetic below can assume 3 bytes per pixel stored in blue, green, red
            // order.
            _img = _bmp.LockBits(new System.Drawing.Rectangle(0, 0,
                _bmp.Width, _bmp.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        }

        // BitmapのロックをBitmapにセットする
        public void EndAccess()
        {
            // With no lock held, EndAccess does nothing, and clearing the field afterwards
            // switches access back to the Bitmap methods.
            if (_img != null)
            {
                _bmp.UnlockBits(_img);
                _img = null;
            }
        }

        // Bitmapから色を返す
        public System.Drawing.Color GetPixel(int x, int y)
        {
            // ロックを利用しない
            if (_img == null)
            {
                return _bmp.GetPixel(x, y);
            }

            // ピクセルの取得
            IntPtr pScan0 = _img.Scan0;
            // Rows are padded to Stride bytes; for example, a width of 10 gives 30 bytes per row
            // and a stride of 32, so x=2, y=1 lands at offset 6 + 32 = 38.
            int loc = x * 3 + _img.Stride * y;
            byte b = System.Runtime.InteropServices.Marshal.ReadByte(pScan0, loc);
            byte g = System.Runtime.InteropServices.Marshal.ReadByte(pScan0, loc + 1);
            byte r = System.Runtime.InteropServices.Marshal.ReadByte(pScan0, loc + 2);

            // The returned colour is always fully opaque, because FromArgb with three values sets
            // alpha to 255.
            return System.Drawing.Color.FromArgb(r, g, b);
        }

        // Bitmapに色をセット
        public void SetPixel(int x, int y, System.Drawing.Color col)
        {
            // ロックを利用しない
            if (_img == null)
            {
                _bmp.SetPixel(x, y, col);
                return;
            }

            // ピクセルの取得
            IntPtr pScan0 = _img.Scan0;
            // Bytes are written blue first to match the 24bpp layout, and the alpha of col is
            // dropped.
            int loc = x * 3 + _img.Stride * y;

            // ピクセルのセット
            System.Runtime.InteropServices.Marshal.WriteByte(pScan0, loc, col.B);
            System.Runtime.InteropServices.Marshal.WriteByte(pScan0, loc + 1, col.G);
            System.Runtime.InteropServices.Marshal.WriteByte(pScan0, loc + 2, col.R);
        }
    }

}
