// Stand-in for ConfigCustom.exe and AnalysisTool.exe, two programs of the product that SAngler starts from its
// menus (Options > ConfigCustom, Analysis > AnalysisTool, Tools > custom items) but that were not shipped.
// Built once as ConfigCustom.exe and copied as AnalysisTool.exe; the name it runs under is the program it stands
// in for. It only shows a window saying so, with the arguments it got.
using System;
using System.IO;
using System.Windows.Forms;

namespace ToolStandIn
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string sName = Path.GetFileName(Application.ExecutablePath);
            Form fm = new Form { Text = sName + " (stand-in)", Width = 480, Height = 240 };
            fm.Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill, Multiline = true, ReadOnly = true,
                Text = "Stand-in for " + sName + ", which was not shipped with SAngler.\r\n\r\nArguments (" + args.Length + "):\r\n"
                       + string.Join("\r\n", args)
            });
            Application.Run(fm);
        }
    }
}
