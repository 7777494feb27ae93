/*
 * Holds the properties every plot entry shares: plot mode, id, file name, output type, a plot flag
 * and a subtract class. Id starts at -1, FileName empty, OutputType None and PlotFlg false.
 */
using System;

// commom
using clsImgAggrPrj;

namespace PointPickViewer
{
    public class clsPlotBase
    {
        /// <summary>
        /// タイプ(自動集計用)
        /// </summary>
        #region Prop "Type"
        private emPlotMode m_emPlotMode;
        public emPlotMode PlotMode
        {
            get { return m_emPlotMode; }
            set { m_emPlotMode = value; }
        }
        #endregion

        private int m_iId = -1;
        public int Id
        {
            get { return m_iId; }
            set { m_iId = value; }
        }

        private string m_sFileName = "";
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        private emOutputType m_emOutType = emOutputType.None;
        public emOutputType OutputType
        {
            get { return m_emOutType; }
            set { m_emOutType = value; }
        }

        private Boolean m_bPlotFlg = false;
        public bool PlotFlg
        {
            get { return m_bPlotFlg; }
            set { m_bPlotFlg = value; }
        }

        private emSubtractType m_emSubType;
        public emSubtractType SubType
        {
            get { return m_emSubType; }
            set { m_emSubType = value; }
        }

        public clsPlotBase()
        {
        }

        /// <summary>
        /// Copies the six shared properties one by one; cSource must not be null, and subclasses
        /// copy their own fields themselves.
        /// </summary>
        public clsPlotBase(clsPlotBase cSource)
        {
            this.Id = cSource.Id;
            this.PlotFlg = cSource.PlotFlg;
            this.FileName = cSource.FileName;
            this.OutputType = cSource.OutputType;
            this.PlotMode = cSource.PlotMode;
            this.SubType = cSource.SubType;
        }
    }
}
