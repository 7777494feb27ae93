/*
 * Takes a series of doubles, keeps a copy, and derives from it the mean, the population standard
 * deviation, neighbour differences, products of consecutive differences, each value's relative
 * deviation from the mean, and rounded class bounds around the data range. SetData drives all of
 * this. It sets Average first, because StdDev and the deviation ratios read it, then fills the
 * difference arrays, then sets MaxClass and MinClass. The query methods only read these arrays, so
 * they see nothing until SetData has run with a non-empty array. GetClassUnit and GetApproxValue
 * work on their arguments alone and need no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// 区分ごとのデータ数を保持する構造体.
    /// </summary>
    public struct stDataItem
    {
        /// <summary>
        /// データ（区分値）.
        /// </summary>
        public double Data;
        /// <summary>
        /// データ数.
        /// </summary>
        public int Num;

        public stDataItem(double dData = 0, int iNum = 0)
        {
            this.Data = dData;
            this.Num = iNum;
        }
    }
    /// <summary>
    /// ヒストグラムの集計を管理するクラス.
    /// </summary>
    public class clsHistogram
    {
        /// <summary>
        /// Private copy of the last non-empty input; it is null until then, which DataCount,
        /// GetDataIndex and the Set methods check for.
        /// </summary>
        private double[] _arrData;
        /// <summary>
        /// データの減算値.
        /// </summary>
        public double[] Sub { get; private set; }
        /// <summary>
        /// 2つの減算値の乗算値.
        /// </summary>
        public double[] SubMulti { get; private set; }
        /// <summary>
        /// 振れ幅(全体).
        /// </summary>
        public double[] Fluctuation { get; private set; }
        /// <summary>
        /// 正常値(平均値).
        /// </summary>
        public double Average { get; private set; }
        /// <summary>
        /// 標準偏差.
        /// </summary>
        public double StdDev { get; private set; }
        /// <summary>
        /// 区分最大値.
        /// </summary>
        public double MaxClass { get; private set; }
        /// <summary>
        /// 区分最小値.
        /// </summary>
        public double MinClass { get; private set; }
        /// <summary>
        /// データ最大値.
        /// </summary>
        public double MaxData { get; private set; }
        /// <summary>
        /// データ最小値.
        /// </summary>
        public double MinData { get; private set; }
        /// <summary>
        /// データ数.
        /// </summary>
        public int DataCount
        {
            get
            {
                int iRet = 0;
                // Reports 0 before any data has been set.
                if (_arrData != null)
                {
                    iRet = _arrData.Length;
                }
                return iRet;
            }
        }
        /// <summary>区分数.</summary>
        public int ClassCount
        {
            get
            {
                return 0;
            }
        }

        public clsHistogram()
        {

        }
        ~clsHistogram()
        {
            _arrData = null;
            Sub = null;
            SubMulti = null;
            Fluctuation = null;
        }

        /// <summary>
        /// データを消去する.
        /// </summary>
        public void ClearData()
        {

        }

        /// <summary>
        /// 区分を取得する.
        /// </summary>
        /// <param name="dMax">最大値.</param>
        /// <param name="dMin">最小値.</param>
        /// <param name="iSeparate">分割数.</param>
        /// <returns></returns>
        private double[] GetClass(double dMax, double dMin, int iSeparate)
        {
            // Evenly spaced lower bounds starting at dMin: dMax 10, dMin 0 and 5 parts give 0, 2,
            // 4, 6, 8, and dMax itself is never included.
            double[] dClass = new double[iSeparate];

            double dUnit = (dMax - dMin) / iSeparate;
            for (int i = 0; i < iSeparate; i++)
            {
                dClass[i] = dMin + (dUnit * i);
            }
            return dClass;
        }

        /// <summary>
        /// データを集計する.
        /// </summary>
        /// <param name="arrData"></param>
        public void SetData(double[] arrData)
        {
            // An empty array returns at once and keeps every earlier result; a null array throws
            // here.
            if (arrData.Length != 0)
            {
                // The copy means later changes to the caller's array do not alter the stored data.
                _arrData = new double[arrData.Length];
                System.Array.Copy(arrData, _arrData, arrData.Length);

                // 正常値(平均値)を算出する
                Average = SetAverage();

                // 2つの減算値の乗算値を算出する
                StdDev = SetStdDev();

                SetDataState();

                #region 区分最大値,区分最小値を算出
                double dClassUnit = 0;
                double dClassMax = 0;
                double dClassMin = 0;

                // These are taken from the raw data, so GetMaxMin always receives dMax >= dMin;
                // for data from 2 to 37 the class bounds become 40 and 0.
                MaxData = arrData.Max();
                MinData = arrData.Min();
                GetMaxMin(MaxData, MinData, ref dClassMax, ref dClassMin, ref dClassUnit);
                MaxClass = dClassMax;
                MinClass = dClassMin;
                #endregion
            }
        }

        /// <summary>
        /// 指定した位置のデータを取得する.
        /// </summary>
        /// <param name="iIndex">データの位置.</param>
        /// <returns>データ.</returns>
        public double GetData(int iIndex)
        {
            // Throws for an index outside 0 to DataCount-1 and before any data has been set.
            return _arrData[iIndex];
        }

        /// <summary>
        /// 指定した値と一致するデータの位置を取得する.
        /// </summary>
        /// <param name="dData">検索する値.</param>
        /// <returns>一致したデータの位置.</returns>
        public int[] GetDataIndex(double dData)
        {
            List<int> lstIndex = new List<int>();

            if (_arrData != null)
            {
                for (int i = 0; i < _arrData.Length; i++)
                {
                    // The comparison is exact, so a computed 0.1 + 0.2 does not match a stored
                    // 0.3; no match gives an empty array.
                    if (dData == _arrData[i])
                    {
                        lstIndex.Add(i);
                    }
                }
            }

            return lstIndex.ToArray();
        }

        /// <summary>
        /// 振れ幅がしきい値を超えるデータ数を取得する.
        /// </summary>
        /// <param name="dThreshold">しきい値.</param>
        /// <returns>データ数.</returns>
        public int GetCountFluctuation(double dThreshold)
        {
            int iRet = 0;

            if (Fluctuation != null)
            {
                for (int i = 0; i < Fluctuation.Length; i++)
                {
                    // Strictly greater: a ratio equal to the threshold is not counted, and before
                    // any data the result is 0.
                    if (dThreshold < Fluctuation[i])
                    {
                        iRet++;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// 減算値の乗算値が負となる(山・谷となる)位置を取得する.
        /// </summary>
        /// <returns>位置の配列.</returns>
        public int[] GetSubMultiPeakIndex()
        {
            List<int> lstIndex = new List<int>();

            // Needs a prior SetData with non-empty data, because SubMulti is null until then.
            for (int i = 0; i < SubMulti.Length; i++)
            {
                if (SubMulti[i] < 0)
                {
                    lstIndex.Add(i);
                }
            }

            return lstIndex.ToArray();
        }

        /// <summary>
        /// 平均値を設定する.
        /// </summary>
        /// <returns>平均値.</returns>
        private double SetAverage()
        {
            double dRet = 0;

            double dCount = 0;
            double dSum = 0;

            for (int i = 0; i < _arrData.Length; i++)
            {
                dSum += _arrData[i];
                dCount++;
            }
            // dCount is 0 only for an empty array, which SetData never passes here.
            if (dCount > 0)
            {
                dRet = dSum / dCount;
            }

            return dRet;
        }
        /// <summary>
        /// 標準偏差を求める.
        /// </summary>
        /// <returns>標準偏差.</returns>
        private double SetStdDev()
        {
            double dRet = 0;

            double dCount = 0;
            double dSum = 0;
            for (int i = 0; i < _arrData.Length; i++)
            {
                double dV2 = Math.Pow(_arrData[i] - Average, 2);
                dSum += dV2;
                dCount++;
            }
            if (dCount > 0)
            {
                // This is the population variance and its square root. Example: data 1 and 3
                // give average 2, variance 1 and a result of 1.
                dRet = dSum / dCount;
                dRet = Math.Sqrt(dRet);
            }


            return dRet;
        }
        /// <summary>
        /// データからの状態解析を行う.
        /// </summary>
        private void SetDataState()
        {
            if (_arrData != null)
            {
                if (0 < _arrData.Length)
                {
                    // データの減算を行う
                    SetSub();

                    // データの減算値の乗算値を算出する
                    SetSubMulti();

                    // 振れ幅(全体)を算出する
                    SetFluctuation();
                }
            }
        }

        /// <summary>
        /// データの減算値を設定する.
        /// </summary>
        private void SetSub()
        {
            if (_arrData != null)
            {
                if (0 < _arrData.Length)
                {
                    Sub = new double[_arrData.Length];
                    // The first slot wraps round and holds the last value minus the first; every
                    // other slot holds a value minus its predecessor. Data 1, 4, 2 give 1, 3, -2.
                    Sub[0] = (_arrData[_arrData.Length - 1] - _arrData[0]);
                    for (int i = 1; i < _arrData.Length; i++)
                    {
                        Sub[i] = (_arrData[i] - _arrData[i - 1]);
                    }
                }
            }
        }
        /// <summary>
        /// データの減算値の乗算値を設定する.
        /// </summary>
        private void SetSubMulti()
        {
            if (Sub != null)
            {
                if (0 < Sub.Length)
                {
                    SubMulti = new double[Sub.Length];
                    // Each slot multiplies a difference by the one before it, and the first again
                    // wraps to the last: Sub 1, 3, -2 gives -2, 3, -6. A negative product marks a
                    // change of direction, so GetSubMultiPeakIndex returns 0 and 2 here.
                    SubMulti[0] = (Sub[Sub.Length - 1] * Sub[0]);
                    for (int i = 1; i < Sub.Length; i++)
                    {
                        SubMulti[i] = (Sub[i] * Sub[i - 1]);
                    }
                }
            }
        }
        /// <summary>
        /// 振れ幅(全体)を設定する.
        /// </summary>
        private void SetFluctuation()
        {
            if (_arrData != null)
            {
                if (0 < _arrData.Length)
                {
                    Fluctuation = new double[_arrData.Length];
                    for (int i = 0; i < _arrData.Length; i++)
                    {
                        // Distance from the mean as a fraction of the mean. Data 1, 4, 2 have mean
                        // 7/3, which gives about 0.571, 0.714 and 0.143, so
                        // GetCountFluctuation(0.5) returns 2. A zero mean yields infinity or NaN,
                        // and a negative mean yields negative ratios.
                        Fluctuation[i] = Math.Abs(_arrData[i] - Average) / Average;
                    }
                }
            }
        }

        /// <summary>
        /// 自動で区分計算時の区画単位を設定する.
        /// </summary>
        /// <param name="dMax">最大値.</param>
        /// <param name="dMin">最小値.</param>
        /// <returns></returns>
        public double GetClassUnit(double dMax, double dMin)
        {
            double dRet = 0;

            // Example: dMax 37 and dMin 2 give a range of 35 with log10 about 1.54. The unit
            // starts at 10 (3 classes), then drops to 1 (35 classes), then to 0.1 (350 classes),
            // which ends the loop and returns 0.1. A zero range returns 0.
            double dConvRange = dMax - dMin;
            bool bMinus = false;
            if (dConvRange < 0)
            {
                bMinus = true;
                dConvRange = -dConvRange;
            }
            double dClassUnit = 0;
            double dW2 = 0;
            if (dConvRange > 0)
            {
                double dLog = Math.Log10(dConvRange);
                if (bMinus)
                {
                    // Starting from the ceiling when dMax < dMin only adds one more pass of the
                    // loop below, so the result depends on the size of the range alone.
                    dW2 = Math.Ceiling(dLog);
                }
                else
                {
                    dW2 = Math.Floor(dLog);
                }
                dClassUnit = Math.Pow(10, dW2);
            }

            if (dConvRange > 0)
            {
                // The unit drops by a factor of 10 until the truncated class count reaches at
                // least 50.
                int iClassCount = (int)(dConvRange / dClassUnit);
                while (iClassCount < 50)
                {
                    dClassUnit = Math.Pow(10, dW2 = (dW2 - 1));
                    iClassCount = (int)(dConvRange / dClassUnit);
                }
            }

            dRet = dClassUnit;

            return dRet;
        }

        /// <summary>
        /// データ最大値と最小値から区分最大値と区分最小値と区分単位を取得する.
        /// </summary>
        /// <param name="dMax">最大値.</param>
        /// <param name="dMin">最小値.</param>
        /// <param name="retMax">区分最大値.</param>
        /// <param name="retMin">区分最小値.</param>
        /// <param name="retClassUnit">区分単位.</param>
        private void GetMaxMin(double dMax, double dMin, ref double retMax, ref double retMin, ref double retClassUnit)
        {
            // A zero range returns the inputs unchanged and a unit of 0.
            retMax = dMax;
            retMin = dMin;
            retClassUnit = 0;

            double dConvRange = dMax - dMin;
            bool bMinus = false;
            if (dConvRange < 0)
            {
                bMinus = true;
                dConvRange = -dConvRange;
            }

            if (dConvRange > 0)
            {
                double dLog = Math.Log10(dConvRange);
                double dW2 = 0;
                if (bMinus)
                {
                    dW2 = Math.Ceiling(dLog);
                }
                else
                {
                    dW2 = Math.Floor(dLog);
                }
                retClassUnit = Math.Pow(10, dW2);

                // 逆数算出
                double dInvW2 = Math.Pow(10, -(dW2));

                // 区分最大値設定
                double dTempMax = dMax * dInvW2;
                // The max is rounded up and the min rounded down to whole units of 10^floor(log10
                // range). Max 37 and min 2 give unit 10, class max 40 and class min 0; max 37 with
                // min -37 gives a class min of -40.
                retMax = Math.Ceiling(dTempMax);
                retMax = retMax * retClassUnit;

                // 区分最小値設定
                dTempMax = (dMin * dInvW2);
                retMin = Math.Floor(dTempMax);
                retMin = retMin * retClassUnit;
            }
        }

        /// <summary>
        /// 測定値を指定した条件で値を近似させる.
        /// </summary>
        /// <param name="dValue">近似させる値.</param>
        /// <param name="bFloor">true:切り下げ、false:切り上げ。</param>
        /// <returns></returns>
        public double GetApproxValue(double dValue, bool bFloor = false)
        {
            double dRet = 0;

            bool bMinus = false;
            // Zero has no logarithm and is returned as 0.
            if (dValue != 0)
            {
                if (dValue < 0)
                {
                    bMinus = true;
                    // For negatives the rounding direction is flipped and the magnitude is
                    // rounded, so the result moves the same way on the number line: -372 rounds up
                    // to -300 and down to -400.
                    bFloor = !bFloor;
                    dValue = -dValue;
                }
                double dLog10 = Math.Log10(dValue);
                double dW2 = 0;
                if (bMinus)
                {
                    dW2 = Math.Floor(dLog10);
                }
                else
                {
                    dW2 = Math.Floor(dLog10);
                }

                // 逆数算出
                double dInvW2 = Math.Pow(10, -(dW2));

                double dApprDataW2 = (dValue * dInvW2);
                if (bFloor)
                {
                    dRet = Math.Floor(dApprDataW2);
                }
                else
                {
                    dRet = Math.Ceiling(dApprDataW2);
                }
                // One significant digit is kept: 372 becomes 400 with bFloor false and 300 with
                // bFloor true, and 0.0372 rounded up becomes 0.04.
                dRet = dRet * Math.Pow(10, dW2);
                if (bMinus)
                {
                    dRet = -dRet;
                }
            }

            return dRet;
        }
    }
}
