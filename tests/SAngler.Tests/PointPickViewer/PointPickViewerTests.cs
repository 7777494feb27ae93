/*
 * Drives the PointPickViewer main form through reflection. Each test gets a fresh temp folder and
 * writes synthetic .dat files whose intensity is 100·k·e^(−q). It feeds them to fmMain by calling
 * the form's private drop, click, menu and remote handlers directly, then reads private fields and
 * controls back to check plotting, picking, saving, export, monitoring and tool launching. Start
 * must run before any helper that touches m_fm. Dispose frees the form, restores the working
 * directory and deletes the folder. Remote and PumpUntil keep the Windows Forms message loop
 * turning, so the form's timers and cross-thread calls can complete while the test waits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;
using PointPickViewer;
using RemoteTrance;
using RemoteTranceObject;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>
    /// PointPickViewer's jobs, each run through fmMain as the program joins them. Dialogs (file
    /// choosers, message boxes) are left out: the tests call the handler behind them.
    /// </summary>
    public class PointPickViewerTests : IDisposable
    {
        /// <summary>
        /// Covers instance members of either visibility, so Get and Call reach private fields and
        /// event handlers; static members are not found with these flags.
        /// </summary>
        private const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// A GUID in the folder name keeps the files of each test apart, since xUnit builds a new
        /// class instance for every test.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "saxs_test_ppv_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any form exists, so Start and Dispose can put back the working directory
        /// that fmMain changes.
        /// </summary>
        private readonly string m_sCwd = Environment.CurrentDirectory;
        /// <summary>
        /// Null until Start; Dispose checks both null and IsDisposed because Job 9 closes the form
        /// itself through its menu.
        /// </summary>
        private fmMain m_fm;

        public PointPickViewerTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            if (m_fm != null && !m_fm.IsDisposed)
            {
                m_fm.Dispose();
            }
            // Restored before the delete so the process is not left with a working directory
            // pointing into a folder about to vanish.
            Environment.CurrentDirectory = m_sCwd;
            // Recursive delete also removes subfolders made by tests, such as "out" and "mon".
            Directory.Delete(m_sDir, true);
        }

        private static T Get<T>(object o, string sName)
        {
            // An unknown field name makes GetField return null and the GetValue call throw, and a
            // wrong T throws on the cast; either way the test fails at the lookup.
            return (T)o.GetType().GetField(sName, BF).GetValue(o);
        }

        private static object Call(object o, string sName, params object[] args)
        {
            // When the caller passes an object[] variable it becomes the params array itself, so
            // values a method writes back to ref or out parameters land in that same array; Jobs 5
            // and 6 read the error text from slot 3 this way.
            return o.GetType().GetMethod(sName, BF).Invoke(o, args);
        }

        private fmMain Start(params string[] args)
        {
            // The arguments are the launcher-style "Key=Value" strings used in Jobs 7 to 9; an
            // empty call starts the form with no options.
            m_fm = new fmMain(args);
            // fmMain moves the working directory to its own folder.
            Environment.CurrentDirectory = m_sCwd;
            return m_fm;
        }

        /// <summary>I at q for file k (q = 0.1 .. 1.0).</summary>
        private static double I(double q, int k)
        {
            // Example: I(0.3, 2) = 200·e^(−0.3) ≈ 148.16; every file is file 1 scaled by k, so
            // picked values grow linearly with the file number.
            return 100.0 * k * Math.Exp(-q);
        }

        /// <summary>A .dat file as SAngler writes it: header, then TAB-separated x, I, SE.</summary>
        private string Dat(string sName, int k, params string[] arrHeader)
        {
            StringBuilder sb = new StringBuilder();
            // Header lines are written verbatim, one per line, before the data rows.
            foreach (string s in arrHeader)
            {
                sb.Append(s).Append("\n");
            }
            // Always exactly ten rows, q = 0.1 to 1.0, with a constant standard error of 0.5.
            for (int i = 1; i <= 10; i++)
            {
                // Dividing i by 10.0 rather than adding 0.1 each step yields the same doubles as
                // the literals 0.3, 0.5 and so on that the asserts compare against.
                double q = i / 10.0;
                sb.AppendFormat("{0}\t{1}\t{2}\n", q, I(q, k), 0.5);
            }
            string sFile = Path.Combine(m_sDir, sName);
            File.WriteAllText(sFile, sb.ToString());
            return sFile;
        }

        private string Img(string sName, int k)
        {
            // The unit comes from the "1st. Column" line; the reading-rules test shows ImgAverage
            // files take their unit from there.
            return Dat(sName, k, "# Type: ImgAverage", "# 1st. Column: Q [1/nm]", "##", "# Number of DATA: 10");
        }

        private string Sub(string sName, int k, double dT)
        {
            // T_sample is the value Job 2 and Job 3 read back as each file's transmittance, and
            // the class line sets the subtract type.
            return Dat(sName, k, "# Type: Subtract", "# Class: Subtract_3", "# X axis OutputType: Q [1/nm]",
                "# T_sample: " + dT, "##");
        }

        private void Drop(params string[] arrFile)
        {
            // The drop is built by hand and the grid's DragDrop handler is called with a null
            // sender; no real drag-and-drop takes place.
            DataObject obj = new DataObject(DataFormats.FileDrop, arrFile);
            Call(m_fm, "dgvFileList_DragDrop", null, new DragEventArgs(obj, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
        }

        private void Pick(double dPoint)
        {
            // Assigning Value throws if the point lies outside the control's Minimum–Maximum
            // range, so the points used must fit that range.
            Get<NumericUpDown>(m_fm, "ntbPoint").Value = (decimal)dPoint;
            Get<Button>(m_fm, "btnSetPoint").PerformClick();
        }

        /// <summary>A remote command arrives on a worker thread, as from the IPC channel; the form keeps pumping.</summary>
        private void Remote(emRemoteTraceCommand emCmd, double dPoint, params string[] arrFile)
        {
            // The command travels as a plain int, the same form the IPC server hands to its
            // OnTrance event.
            clsFileInfo.clsFileInfoEventArg e = new clsFileInfo.clsFileInfoEventArg((int)emCmd, arrFile, dPoint);
            // The handler runs off the UI thread. The loop below pumps messages until that thread
            // ends, so any call the handler marshals onto the form can run instead of waiting on a
            // blocked UI thread.
            Thread th = new Thread(() => Call(m_fm, "clsFileInfo_OnTrance", e));
            th.Start();
            while (th.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void PumpUntil(Func<bool> fnDone)
        {
            // The deadline is 20 s of wall-clock time, checked after each 20 ms pump.
            DateTime dtEnd = DateTime.Now.AddSeconds(20);
            while (!fnDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is tested once more so a result reached on the last pass still passes,
            // while a real timeout fails with "timed out".
            Assert.True(fnDone(), "timed out");
        }

        private List<clsPlotData> PlotData
        {
            // Read fresh on each access so the tests see whatever list the form currently holds,
            // even if it replaced the list.
            get { return Get<List<clsPlotData>>(m_fm, "m_arrPlotData"); }
        }

        private clsPlotPointData PointData
        {
            get { return Get<clsPlotPointData>(m_fm, "m_cPointData"); }
        }

        // Job 1
        [Fact]
        public void DroppedFilesAreSortedNumberedAndDrawnAsOneSeriesEach()
        {
            Start();
            // Dropped as a10, a2, a1 with k = 3, 2, 1: the asserts expect numeric order a1, a2,
            // a10 (not text order, which would put a10 second) and Ids 1 to 3 given after sorting.
            Drop(Img("a10.dat", 3), Img("a2.dat", 2), Img("a1.dat", 1));

            Assert.Equal(new[] { "a1.dat", "a2.dat", "a10.dat" }, PlotData.Select(d => Path.GetFileName(d.FileName)));
            Assert.Equal(new[] { 1, 2, 3 }, PlotData.Select(d => d.Id));
            Assert.Equal(3, Get<DataGridView>(m_fm, "dgvFileList").Rows.Count);
            // The title spans the first and last Id, each padded to four digits.
            Assert.Equal("0001 - 0003", Get<Label>(m_fm, "lblMainTitle").Text);
            Assert.Equal("Q [1/nm]", Get<Label>(m_fm, "lblOutputType").Text);
            Chart cht = Get<Chart>(m_fm, "chtMain");
            Assert.Equal(3, cht.Series.Count);
            // Drawn from the highest index down: the first series is file 3; a leading NaN point, then x = 1.0 .. 0.1.
            Series s = cht.Series[0];
            // The count is 11: the leading NaN point plus the ten data rows.
            Assert.Equal(11, s.Points.Count);
            Assert.Equal(1.0, s.Points[1].XValue, 9);
            // For file 3 at x = 1.0 the value is 300·e^(−1) ≈ 110.36.
            Assert.Equal(I(1.0, 3), s.Points[1].YValues[0], 6);
        }

        // Job 2
        [Fact]
        public void PickTakesTheNearestRowOfEveryFileAndTheTransmittance()
        {
            Start();
            Drop(Sub("s1.dat", 1, 0.8), Sub("s2.dat", 2, 0.85), Sub("s3.dat", 3, 0.9));
            // The point 0.34 is 0.04 from q = 0.3 and 0.06 from q = 0.4, so each file's 0.3 row is
            // expected.
            Pick(0.34);

            Assert.Equal(new[] { 0.3, 0.3, 0.3 }, PointData.arrData.Select(p => p.Data.Col1));
            Chart cht = Get<Chart>(m_fm, "chtPointPick");
            Series sPick = cht.Series[cht.Series.IndexOf("PointPick")];
            // Pick points are placed at x = file Id, one per file.
            Assert.Equal(new double[] { 1, 2, 3 }, sPick.Points.Select(p => p.XValue));
            for (int k = 1; k <= 3; k++)
            {
                Assert.Equal(I(0.3, k), sPick.Points[k - 1].YValues[0], 6);
            }
            Series sT = cht.Series[cht.Series.IndexOf("Transmittance")];
            Assert.Equal(AxisType.Secondary, sT.YAxisType);
            // These are the T_sample values from the Subtract headers, plotted on the secondary y
            // axis in file order.
            Assert.Equal(new[] { 0.8, 0.85, 0.9 }, sT.Points.Select(p => p.YValues[0]));
            Assert.True(Get<CheckBox>(m_fm, "ckbSwitchTransmittance").Enabled);
        }

        // Job 3
        [Fact]
        public void ClickOnAPickPointShowsThatFilesDetails()
        {
            Start();
            Drop(Sub("s1.dat", 1, 0.8), Sub("s2.dat", 2, 0.85), Sub("s3.dat", 3, 0.9));
            Pick(0.5);
            Chart cht = Get<Chart>(m_fm, "chtPointPick");
            ChartArea area = cht.ChartAreas[0];
            // The pixel position of file 2's pick point, so the click lands on it and not on a
            // neighbouring point.
            int x = (int)area.AxisX.ValueToPixelPosition(2);
            int y = (int)area.AxisY.ValueToPixelPosition(I(0.5, 2));

            Call(m_fm, "chtPointPick_MouseClick", cht, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

            Assert.Equal("0002:", Get<Label>(m_fm, "lblFileId").Text);
            Assert.Equal(Path.Combine(m_sDir, "s2.dat"), Get<Label>(m_fm, "lblFile").Text);
            // Parsed back from the label text and compared to nine places, since the label holds a
            // formatted number.
            Assert.Equal(I(0.5, 2), double.Parse(Get<Label>(m_fm, "lblI").Text), 9);
            // The transmittance label shows five decimals: 0.85 becomes "0.85000".
            Assert.Equal("0.85000", Get<Label>(m_fm, "lblTransmittance").Text);
            // Row index 1 is file 2, because rows follow the sorted Id order.
            Assert.True(Get<DataGridView>(m_fm, "dgvFileList").Rows[1].Selected);
            Assert.Equal(new double[] { 2 }, cht.Series[cht.Series.IndexOf("ActivePointPick")].Points.Select(p => p.XValue));
        }

        // Job 4
        [Fact]
        public void XRangeLogAxisAndRotationChangeTheMainChart()
        {
            Start();
            Drop(Img("a1.dat", 1), Img("a2.dat", 2));
            // The settings panel is opened before the range is entered, as a user would do; Set
            // then applies the range.
            Get<Button>(m_fm, "btnOpenSetting").PerformClick();
            Get<NumericUpDown>(m_fm, "ntbRangeStart").Value = 0.3m;
            Get<NumericUpDown>(m_fm, "ntbRangeLast").Value = 0.7m;
            Get<Button>(m_fm, "btnSetSetting").PerformClick();
            Get<CheckBox>(m_fm, "ckbLogY").Checked = true;

            Assert.Equal("0.30000 - 0.70000", Get<Label>(m_fm, "lblRangeX").Text);
            Series s = Get<Chart>(m_fm, "chtMain").Series[0];
            double[] arrX = s.Points.Skip(1).Select(p => p.XValue).ToArray();
            // Only x from 0.3 to 0.7 remain, drawn highest first after the leading NaN point.
            // Rounding to nine places absorbs binary error in the stored x values.
            Assert.Equal(new[] { 0.7, 0.6, 0.5, 0.4, 0.3 }, arrX.Select(v => Math.Round(v, 9)));
            // Checking ckbLogY stores log10 of the intensity: file 2 at 0.7 gives
            // log10(200·e^(−0.7)) ≈ 2.00.
            Assert.Equal(Math.Log10(I(0.7, 2)), s.Points[1].YValues[0], 9);

            Button btnUp = Get<Button>(m_fm, "btnUp");
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            // A press and release on the up button is one rotation step; the chart's inclination
            // then reads 7.
            Call(m_fm, "btnSlope_MouseDown", btnUp, e);
            Call(m_fm, "btnSlope_MouseUp", btnUp, e);
            Assert.Equal(7, Get<Chart>(m_fm, "chtMain").ChartAreas[0].Area3DStyle.Inclination);
        }

        // Job 5
        [Fact]
        public void PointPickDataIsSavedWithIdIntensityAndTransmittance()
        {
            Start();
            Drop(Sub("s1.dat", 1, 0.8), Sub("s2.dat", 2, 0.85));
            Pick(0.34);
            string sOut = Path.Combine(m_sDir, "out", "pick.dat");
            // The output subfolder is created first, so the save itself does not have to create
            // it.
            Directory.CreateDirectory(Path.GetDirectoryName(sOut));

            string[] arrHeader = (string[])Call(m_fm, "GetOutputHeaderLine", PointData, "2024/01/02 03:04:05");
            // Slot 3 starts empty and holds the error text after the call, which becomes the
            // assert's failure message.
            object[] args = { sOut, arrHeader, PointData, "" };
            Assert.True((bool)Call(m_fm, "SaveOutputData", args), (string)args[3]);

            // Read back as Shift-JIS, the encoding the lines are compared in.
            string[] arrLine = File.ReadAllLines(sOut, Encoding.GetEncoding("shift_jis"));
            // The header records the requested point and, in brackets, the matched row; each data
            // line holds a four-digit Id, the intensity at that row, and the transmittance to five
            // decimals.
            Assert.Equal(new[]
            {
                "# Date: 2024/01/02 03:04:05",
                "# PointPickViewer Version: 1.0.24",
                "# Type: Point pick DATA",
                "# Output type: Q [1/nm]",
                "# Picking point: 0.3400000 (0.3)",
                "# File: [0001] " + Path.Combine(m_sDir, "s1.dat"),
                "# File: [0002] " + Path.Combine(m_sDir, "s2.dat"),
                "##",
                "# Number of DATA: 2",
                "# FileID\tI\tTransmittance",
                "0001\t" + I(0.3, 1) + "\t0.80000",
                "0002\t" + I(0.3, 2) + "\t0.85000",
            }, arrLine);
        }

        // Job 6
        [Fact]
        public void ThreeDExportWritesTheDataMatrixAndTheChartImage()
        {
            Start();
            Drop(Img("a1.dat", 1), Img("a2.dat", 2));
            Pick(0.5);
            string sDat = Path.Combine(m_sDir, "3d.dat");
            string sPng = Path.Combine(m_sDir, "3d.png");

            // Both files are plain ImgAverage data, so this export needs no transmittance.
            string[] arrHeader = (string[])Call(m_fm, "GetOutput3dHeaderLine", PointData, "2024/01/02 03:04:05");
            object[] args = { sDat, arrHeader, PlotData.ToArray(), "" };
            Assert.True((bool)Call(m_fm, "SaveOutput3dData", args), (string)args[3]);
            string[] arrLine = File.ReadAllLines(sDat);
            Assert.Contains("# Number of DATA: 10", arrLine);
            Assert.Contains("# Q [1/nm]\t0001\t0002", arrLine);
            // The line after the column header holds x, then each file's intensity at that x, in
            // Id order.
            Assert.Equal("0.1\t" + I(0.1, 1) + "\t" + I(0.1, 2), arrLine[Array.IndexOf(arrLine, "# Q [1/nm]\t0001\t0002") + 1]);

            Chart cht = Get<Chart>(m_fm, "chtMain");
            Size szBefore = cht.Size;
            // Slots: file path, image size in pixels, a numeric setting passed as it stands, and
            // the error text written back.
            object[] cap = { sPng, new Point(400, 300), 12, "" };
            Assert.True((bool)Call(m_fm, "CapturePlot", cap), (string)cap[3]);
            using (Image img = Image.FromFile(sPng))
            {
                Assert.Equal(new Size(400, 300), img.Size);
            }
            // Capturing at another size must leave the on-screen chart at its earlier size.
            Assert.Equal(szBefore, cht.Size);
        }

        // Job 7
        [Fact]
        public void RemoteCommandsAsSAnglerSendsThemLoadDrawAndStop()
        {
            // SAngler's launcher: Debug=True/False and Interval in milliseconds.
            Start("External=False", "Interval=1000", "Debug=True");
            // "Debug=True" from the launcher switches the form to debug mode, which the title
            // shows.
            Assert.Contains("DEBUG", m_fm.Text);
            string[] arrFile = { Sub("s1.dat", 1, 0.8), Sub("s2.dat", 2, 0.85) };

            Remote(emRemoteTraceCommand.TRACE_DATA, 0.34, arrFile);
            // The title carries "[Monitor]" as soon as the command is handled, before anything is
            // drawn.
            Assert.Contains("[Monitor]", m_fm.Text);
            // Drawn at the next tick of the one-second timer.
            PumpUntil(() => PlotData.Count == 2);
            // Col2 is the intensity at the matched row; 0.34 again selects q = 0.3.
            Assert.Equal(I(0.3, 1), PointData.arrData[0].Data.Col2, 9);
            Assert.Equal(I(0.3, 2), PointData.arrData[1].Data.Col2, 9);

            Remote(emRemoteTraceCommand.MonitorStop, 0);
            // Stop clears the monitor mark and makes output available again.
            Assert.DoesNotContain("[Monitor]", m_fm.Text);
            Assert.True(Get<Button>(m_fm, "btnOutput").Enabled);
        }

        // Job 8
        [Fact]
        public void MonitoringLoadsNewFilesOfTheFolderEveryInterval()
        {
            string sMon = Path.Combine(m_sDir, "mon");
            Directory.CreateDirectory(sMon);
            // One file exists before monitoring starts, so the first pass must load it without a
            // drop.
            File.Copy(Img("a1.dat", 1), Path.Combine(sMon, "a1.dat"));
            Start("MonitorPath=" + sMon, "Extension=.dat", "Interval=1000");

            Remote(emRemoteTraceCommand.MonitorStart, 0);
            PumpUntil(() => PlotData.Count == 1);
            // Copied only after the first load, so the second count shows a later tick picking up
            // a new file.
            File.Copy(Img("a2.dat", 2), Path.Combine(sMon, "a2.dat"));
            PumpUntil(() => PlotData.Count == 2);

            // Files keep the order in which they were loaded.
            Assert.Equal(new[] { "a1.dat", "a2.dat" }, PlotData.Select(d => Path.GetFileName(d.FileName)));
            Remote(emRemoteTraceCommand.MonitorStop, 0);
        }

        // Job 9
        [Fact]
        public void ConfiguredToolStartsOnceDebugModeAndClose()
        {
            // The menu config defines one custom entry, "Sleeper", which runs "sleep 30": a
            // process that stays alive long enough to test the second click.
            File.WriteAllText(Path.Combine(m_sDir, "system.xml"),
                "<system><PointPickViewerMenu><MenuName>Tools</MenuName>" +
                "<CustomFunc><Menu>Sleeper</Menu><Exe>sleep</Exe><Args>30</Args></CustomFunc>" +
                "</PointPickViewerMenu></system>");
            // "Debug=1" turns on debug mode as "Debug=True" does, and enables the debug group box.
            Start("Debug=1");
            Assert.Contains("DEBUG", m_fm.Text);
            Assert.True(Get<GroupBox>(m_fm, "grpDebug").Enabled);

            clsConfigProcess cConf = new clsConfigProcess();
            Assert.True(cConf.loadSystem(m_sDir), cConf.ErrMsg);
            // The form's config is replaced by one loaded from the test folder, and the menu is
            // rebuilt from it.
            m_fm.GetType().GetField("CLS_CONFPRC", BF).SetValue(m_fm, cConf);
            Call(m_fm, "InitControlMenu");
            ToolStripMenuItem[] arrItem = Get<ToolStripMenuItem[]>(m_fm, "MenuItem");
            Assert.Equal("Sleeper", arrItem[0].Text);

            Call(m_fm, "MenuItem_Click", arrItem[0], EventArgs.Empty);
            object info = Get<Array>(m_fm, "m_arrMenuItem").GetValue(0);
            // The entry's Pid is read through reflection because the type of the menu entry record
            // is not public.
            int iPid = (int)info.GetType().GetProperty("Pid").GetValue(info);
            try
            {
                Assert.True(clsCommonUtil.checkProcessByPid(iPid));
                // A second click while it runs starts nothing new.
                Call(m_fm, "MenuItem_Click", arrItem[0], EventArgs.Empty);
                // An unchanged Pid shows that no second process was launched while the first one
                // was still running.
                Assert.Equal(iPid, (int)info.GetType().GetProperty("Pid").GetValue(info));
            }
            finally
            {
                // The sleeper is closed even if an assert fails, so no stray process outlives the
                // test.
                clsCommonUtil.closeProcess(iPid);
            }

            Get<ToolStripMenuItem>(m_fm, "closeToolStripMenuItem").PerformClick();
            // The Close menu item disposes the form, which is why Dispose checks IsDisposed.
            Assert.True(m_fm.IsDisposed);
        }

        // .dat reading rules
        [Fact]
        public void DatFilesOfTheThreeKindsAreReadAndOthersRefused()
        {
            clsPlotData cImg = null, cSub = null, cAvg = null, cEmpty = null, cLog = null;
            string sErr = "";
            // The row "-0.3\t1\t1" begins with '-', not a digit, so it counts as header.
            string sImg = Dat("img.dat", 1, "# Type: ImgAverage", "# 1st. Column: Q [1/A]", "-0.3\t1\t1", "##");
            // An eleventh row repeats x = 0.5 with I = 7; it replaces the earlier 0.5 row, so ten
            // rows remain and that row's Col2 is 7.
            File.AppendAllText(sImg, "0.5\t7\t1\n");
            Assert.True(clsDatUtil.LoadDatToSAngler(sImg, ref cImg, ref sErr));
            Assert.True(clsDatUtil.LoadDatToSAngler(Sub("sub.dat", 1, 0.75), ref cSub, ref sErr));
            Assert.True(clsDatUtil.LoadDatToSAngler(Dat("avg.dat", 1, "# Type: DatAverage", "# X axis OutputType: 2Theta [deg]"), ref cAvg, ref sErr));
            File.WriteAllText(Path.Combine(m_sDir, "empty.dat"), "# Type: ImgAverage\n# 1st. Column: Q [1/nm]\n##\n");
            Assert.True(clsDatUtil.LoadDatToSAngler(Path.Combine(m_sDir, "empty.dat"), ref cEmpty, ref sErr));
            // A file typed "Analysis Log" is refused: the load returns false.
            Assert.False(clsDatUtil.LoadDatToSAngler(Dat("log.dat", 1, "# Type: Analysis Log"), ref cLog, ref sErr));

            clsConfigProcess cConf = new clsConfigProcess();
            // ImgAverage: unit from "# 1st. Column", a row not starting with a digit is header, a repeated x replaces the row.
            Assert.Equal("Q [1/A]", cConf.getOutputType(cImg.OutputType));
            Assert.Equal(emPlotMode.Average, cImg.PlotMode);
            Assert.Equal(10, cImg.arrData.Length);
            Assert.Equal(7.0, cImg.arrData.Single(d => d.Col1 == 0.5).Col2);
            // Subtract: unit from "# X axis OutputType", transmittance and class from the header.
            Assert.Equal("Q [1/nm]", cConf.getOutputType(cSub.OutputType));
            Assert.Equal(0.75, cSub.Transmittance);
            Assert.Equal(emSubtractType.Subtract_3, cSub.SubType);
            Assert.Equal(emPlotMode.Subtract, cSub.PlotMode);
            // DatAverage is read as a Subtract file.
            Assert.Equal("2Theta [deg]", cConf.getOutputType(cAvg.OutputType));
            Assert.Equal(emPlotMode.Subtract, cAvg.PlotMode);
            Assert.Equal(10, cAvg.arrData.Length);
            // A file with a type but no data rows loads empty.
            Assert.Empty(cEmpty.arrData);
            Assert.Equal("Q [1/nm]", cConf.getOutputType(cEmpty.OutputType));
        }
    }
}
