/*
 * Declares a private nested struct in uclPlot holding a boolean flag and two floating-point
 * points.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SAngler
{
    public partial class uclPlot : UserControl
    {
        private struct stChartAreaInfo
        {
            public bool bDefault;
            public PointF pfStart;
            public PointF pfLast;
        }
    }
}
