extern alias sangler;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using sangler::SAngler;
using Xunit;

namespace SAngler.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainWindowStartsAndReflectFormFillsTheTabsFromTheShippedSettings()
        {
            if (SAnglerHost.RanInChild()) { return; }
            using (fmMain fm = SAnglerHost.Start())
            {
                BindingFlags bf = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
                Assert.NotEmpty(((ComboBox)typeof(fmMain).GetField("cmbDetcName", bf).GetValue(fm)).Items);
                object uclSub2 = typeof(fmMain).GetField("uclSub2", bf).GetValue(fm);
                Assert.NotEmpty(((ComboBox)uclSub2.GetType().GetField("cmbFacility", bf).GetValue(uclSub2)).Items);
                Assert.Equal(9, ((TabControl)typeof(fmMain).GetField("tabMain", bf).GetValue(fm)).TabPages.Count);
            }
        }
    }
}
