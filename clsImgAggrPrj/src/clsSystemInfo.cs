using System.Collections.Generic;
using System.Xml.Serialization;

namespace clsImgAggrPrj
{
    /// <summary>
    /// System config (system.xml): settings of the installation shared by the programs.
    /// </summary>
    [XmlRoot("system")]
    public class clsSystemInfo
    {
        /// <summary>Folder of the system logs ("" = no log)</summary>
        public string SysLogPath { get; set; } = "";
        /// <summary>1 = delete logs older than SysLogDelDays at start</summary>
        public int SysLogDelFlg { get; set; } = 0;
        /// <summary>Days a log is kept</summary>
        public int SysLogDelDays { get; set; } = 30;
        /// <summary>Debug level (a number &gt; 0 turns debug mode on)</summary>
        public string Debug { get; set; } = "";
        /// <summary>Threads of parallel processing (-1 = not set yet, 0 = no limit, 1 = single thread)</summary>
        public int MaxParallelism { get; set; } = -1;
        /// <summary>1 = keep the user config of the previous run</summary>
        public int PreviousSetting { get; set; } = 0;
        /// <summary>Groups of the user config kept (sum of emSettingType flags)</summary>
        public int PreviousSettingType { get; set; } = (int)emSettingType.Reset;
        /// <summary>Autorun interval [ms]</summary>
        public int AutoCycle { get; set; } = 5000;
        /// <summary>1 = write a log for each autorun process</summary>
        public int AutoProcessLog { get; set; } = 0;
        /// <summary>Linkage mode: interval of averaging [ms]</summary>
        public int LinkageAveInterval { get; set; } = 1000;
        /// <summary>Linkage mode: time out [ms]</summary>
        public int LinkageTimeout { get; set; } = 60000;
        /// <summary>Linkage mode: Guinier analysis program (0 = autorg, 1 = autorg_kek)</summary>
        public int LinkageAutorg { get; set; } = 0;
        /// <summary>Linkage mode: range of absorption ("min,max")</summary>
        public string LinkageAbsorbRange { get; set; } = "";
        /// <summary>Linkage mode: number of ranges the files are split into</summary>
        public int LinkageFileSplit { get; set; } = 1;
        /// <summary>Linkage mode: chart width [px]</summary>
        public int LinkageChartWidth { get; set; } = 800;
        /// <summary>Linkage mode: chart height [px]</summary>
        public int LinkageChartHeight { get; set; } = 600;
        /// <summary>Margin around the shown image [px]</summary>
        public int ImgMarginWidth { get; set; } = 10;
        /// <summary>Margin around the shown image [px]</summary>
        public int ImgMarginHeight { get; set; } = 10;
        /// <summary>&gt; 0 = divide the absolute intensity by the signal</summary>
        public int AbsDivideSig { get; set; } = 0;
        /// <summary>Most files shown in one analysis window</summary>
        public int AnalysisMaxPlot { get; set; } = 10;
        /// <summary>Fewest points of a Guinier fit</summary>
        public int GuinierMinPt { get; set; } = 10;
        /// <summary>Guinier view range (both 0 = default view)</summary>
        public double GuinierViewMin { get; set; } = 0;
        /// <summary>Guinier view range (both 0 = default view)</summary>
        public double GuinierViewMax { get; set; } = 0;
        /// <summary>autorg program</summary>
        public string AutorgExe { get; set; } = "";
        /// <summary>Smallest scale of the mask editor [%]</summary>
        public int MaskEditMinScale { get; set; } = 10;
        /// <summary>Pixel pitches offered: "n, -k, ..." = 1/1 .. 1/n without 1/k</summary>
        public string PixPitch { get; set; } = "5, -3";
        /// <summary>Tools menu of SAngler</summary>
        [XmlElement("CustomFunc")]
        public List<clsCustomFunc> CustomFunc { get; set; } = new List<clsCustomFunc>();
        /// <summary>Menus of PointPickViewer</summary>
        [XmlElement("PointPickViewerMenu")]
        public List<clsCustomMenu> PointPickViewerMenu { get; set; } = new List<clsCustomMenu>();
    }
}
