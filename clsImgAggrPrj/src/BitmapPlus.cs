using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace clsImgAggrPrj
{
	/// <summary>
	/// Bitmapを高速にアクセスするためのクラス.
	/// with BeginAccess ~ EndAccess.
	/// </summary>
    public class BitmapPlus
    {
        // 元になるビットマップ
        private Bitmap _bmp;
        // イメージの情報
        private BitmapData _img;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="original">元になるビットマップ.</param>
        public BitmapPlus(Bitmap original)
        {
			// 元になるビットマップ
            _bmp = original;
        }

		/// <summary>
		/// デストラクタ.
		/// </summary>
        ~BitmapPlus()
        {
			// リソースを開放
            if (_bmp != null)
            {
                // The wrapped bitmap is disposed on finalization, so passing it to the constructor
                // hands over ownership.
                _bmp.Dispose();
                _bmp = null;
            }

            if (_img != null)
            {
                _img = null;
            }
        }

		/// <summary>
		/// アクセス開始.
		/// </summary>
		public void BeginAccess()
		{
			// イメージの情報をロックする
			_img = _bmp.LockBits(new Rectangle(0, 0, _bmp.Width, _bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
		}

		/// <summary>
		/// アクセス終了.
		/// </summary>
		public void EndAccess()
		{
			// イメージ情報のロックを解除
			if (_img != null)
			{
				// Each BeginAccess needs a matching EndAccess. Until UnlockBits runs, changes made
				// through Scan0 are not written back to the bitmap.
				_bmp.UnlockBits(_img);
				_img = null;
			}
		}

		/// <summary>
		/// 画素値を取得.
		/// </summary>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		/// <returns>色.</returns>
		public Color GetPixel(int x, int y)
		{
			// もし開始されてなかったら
			if (_img == null)
			{
				// 普通ので画素値を取得
				return _bmp.GetPixel(x, y);
			}
			
			// ポインタ位置を計算
			IntPtr ptr = _img.Scan0;
			// Pixels are locked at 24 bits, 3 bytes each, and rows are Stride bytes apart because
			// each row is padded to 4 bytes: width 3 gives stride 12, so pixel (2,1) is at
			// 6+12=18. Coordinates are not range-checked.
			int offset = (x * 3 + _img.Stride * y);

			// BGRの順で返ってくる
            byte b = Marshal.ReadByte(ptr, offset);
            byte g = Marshal.ReadByte(ptr, offset + 1);
            byte r = Marshal.ReadByte(ptr, offset + 2);
            // The alpha is always 255; the locked SetPixel path likewise ignores col.A.
            return Color.FromArgb(r,g,b);
		}

		/// <summary>
		/// 画素値を設定.
		/// </summary>
		/// <param name="x">X.</param>
		/// <param name="y">Y.</param>
		/// <param name="col">色.</param>
        public void SetPixel(int x, int y, Color col)
        {
			// もし開始されてなかったら
			if (_img == null)
			{
				// 普通ので画素値を設定
				_bmp.SetPixel(x, y, col);
				return;
			}

			// ポインタ位置を計算
			IntPtr ptr = _img.Scan0;
			int offset = (x * 3 + _img.Stride * y);

			// BGRの順で書き込む
            Marshal.WriteByte(ptr, offset, col.B); // blue
            Marshal.WriteByte(ptr, offset + 1, col.G); // green
			Marshal.WriteByte(ptr, offset + 2, col.R); // red
        }
    }
}
