/*
 * Stores a straight line as slope and intercept, together with an enable flag and two end points;
 * Clone copies every field into a new instance and Clear sets all of them back to zero and false.
 */
using System;

namespace ImgAggrPrj_2
{
    public class clsGuinierLine : ICloneable
    {
        public bool bEnable;
        public double dSlope;
        public double dIntercept;

        /// <summary>
        /// PointF is a value type, so each assignment copies the point and two lines never share an
        /// end point.
        /// </summary>
        public System.Drawing.PointF cFromPos     = new System.Drawing.PointF();
        public System.Drawing.PointF cToPot       = new System.Drawing.PointF();


        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        public clsGuinierLine Clone()
        {
            clsGuinierLine retObj = new clsGuinierLine()
            {
                bEnable     = this.bEnable,
                dSlope      = this.dSlope,
                dIntercept  = this.dIntercept,

                cFromPos    = new System.Drawing.PointF(this.cFromPos.X, this.cFromPos.Y),
                cToPot      = new System.Drawing.PointF(this.cToPot.X, this.cToPot.Y)
            };

            return retObj;
        }

        /// <summary>
        /// 複製オブジェクトを作成する
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Clear()
        {
            this.bEnable    = false;
            this.dSlope     = 0.0;
            this.dIntercept = 0.0;
            // new PointF() is (0, 0), the same value the field initializer gives.
            this.cFromPos   = new System.Drawing.PointF();
            this.cToPot     = new System.Drawing.PointF();
        }

    }
}
