using System;
using System.Text;

namespace clsImgAggrPrj
{
    /// <summary>
    /// R-AXIS 画像 (.osc/.stl) のヘッダのうち読込みに使う項目。数値はビッグエンディアン。
    /// </summary>
    public class clsRaxisImgHeader : ICloneable
    {
        /// <summary>装置名 (先頭 10 byte、例 "R-AXIS")</summary>
        public string Name { get; private set; } = "";
        /// <summary>版 (10 byte 目から 10 byte)</summary>
        public string Version { get; private set; } = "";
        /// <summary>横画素数 (768 byte 目)</summary>
        public int Width { get; private set; }
        /// <summary>縦画素数 (772 byte 目)</summary>
        public int Height { get; private set; }
        /// <summary>
        /// 出力比 (800 byte 目)。32767 を超える値は 値 / 出力比 + 32768 で格納されている。
        /// </summary>
        public float OutputRatio { get; private set; }

        public clsRaxisImgHeader Clone()
        {
            return (clsRaxisImgHeader)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// ファイル先頭の byte 列からヘッダ項目を読む。短すぎる配列は例外になる。
        /// </summary>
        public void SetHeader(byte[] byArr)
        {
            this.Name = Encoding.ASCII.GetString(byArr, 0, 10).TrimEnd('\0', ' ');
            this.Version = Encoding.ASCII.GetString(byArr, 10, 10).TrimEnd('\0', ' ');
            this.Width = (int)GetBigEndian(byArr, 768);
            this.Height = (int)GetBigEndian(byArr, 772);
            this.OutputRatio = BitConverter.ToSingle(BitConverter.GetBytes(GetBigEndian(byArr, 800)), 0);
        }

        private static uint GetBigEndian(byte[] byArr, int iPos)
        {
            return ((uint)byArr[iPos] << 24) | ((uint)byArr[iPos + 1] << 16) | ((uint)byArr[iPos + 2] << 8) | byArr[iPos + 3];
        }
    }
}
