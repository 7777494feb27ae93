/*
 * Adds to the partial user control two private int-based enums that give names to zero-based
 * positions: eight column positions, and five entries followed by a closing Count.
 */
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SAngler
{
  public partial class uclSub2Control : UserControl
  {
    private enum emEditCategoryColIndex : int
    {
      Category,
      Files,
      Count,
      CounterFile,
      Corrected,
      Corrected2,
      Result,
      Trance
    }

    private enum emEditCategoryDgvIndex : int
    {
      Dark,
      Air,
      Cell,
      Background,
      Sample,
      /// <summary>
      /// Count is 5, the number of members before it, because the values count up from zero at
      /// Dark.
      /// </summary>
      Count
    }
  }
}
