/*
 * Runs each job of the AzimuthalIntensityHistogram window through AzHarness.Run, so every test
 * goes through fmMain in a child process, as a user would. Answers are queued before the click or
 * drop that opens a dialog. Pending 0 at the end shows that every expected dialog appeared. The
 * test images are flat at 100 with one hot pixel of 1000 at (40, 25), and the entered centre is
 * (30, 25), so that pixel lies 10 px from the centre. Job8 also plays SAngler with AzParent, a
 * RemoteTrance server in a second AppDomain, which records the mask the window sends when it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using clsImgAggrPrj;
using RemoteTrance;
using Xunit;

namespace SAngler.Tests
{
    /// <summary>The jobs of AzimuthalIntensityHistogram's window, run through fmMain as a user does.</summary>
    [Collection("Azimuthal")]
    public class AzimuthalJobTests
    {
        /// <summary>
        /// The first cell of each row, in grid order.
        /// </summary>
        private static string[] Rows(DataGridView dgv)
        {
            return Enumerable.Range(0, dgv.Rows.Count).Select(i => (string)dgv.Rows[i].Cells[0].Value).ToArray();
        }

        [Fact]
        public void Job1_ImagesAreBrowsedDroppedAndCleared()
        {
            AzHarness.Run(new string[0], h =>
            {
                DataGridView dgv = h.C<DataGridView>("dgvImage");
                string a = h.Tif("a.tif", AzHarness.Image()), b = h.Tif("b.tif", AzHarness.Image()), c = h.Cbf("c.cbf", AzHarness.Image());
                // Browsed in the order b, a, yet the grid lists a before b.
                h.AnswerFile(b, a);
                h.C<Button>("btnImageBrowse").PerformClick();
                Assert.Equal(new[] { a, b }, Rows(dgv));

                // drops add to the browsed files and stay sorted; a file of another kind is refused
                h.Drop(dgv, c);
                h.Drop(dgv, a);
                // The second drop of a is kept, and the rows stay sorted by path.
                Assert.Equal(new[] { a, a, b, c }, Rows(dgv));
                File.WriteAllText(Path.Combine(h.Dir, "x.txt"), "");
                // OK dismisses the refusal of the .txt file, and the grid keeps its four rows.
                h.Answer("OK");
                h.Drop(dgv, Path.Combine(h.Dir, "x.txt"));
                Assert.Equal(4, dgv.Rows.Count);

                // Yes confirms the clear.
                h.Answer("Yes");
                h.C<Button>("btnImageClear").PerformClick();
                Assert.Equal(0, dgv.Rows.Count);
                // Every queued answer was used, so each dialog expected above appeared.
                Assert.Equal(0, h.Pending);
            });
        }

        [Fact]
        public void Job2_MaskFromTheArgumentIsAppliedAndBrowsedOrDroppedMasksReplaceIt()
        {
            // The mask lies outside h.Dir because its path must be in the arguments before the
            // harness exists; it is written inside body.
            string sMask = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName() + ".mask");
            AzHarness.Run(new[] { "MaskFile=" + sMask }, h =>
            {
                // A mask file with a width header and a line for the hot pixel.
                File.WriteAllText(sMask, "# Width=60\n40 25\t1 1\n");
                TextBox txt = h.C<TextBox>("txtMask");
                Assert.Equal(sMask, txt.Text);
                h.Start(h.Tif("a.tif", AzHarness.Image()));
                File.Delete(sMask);
                // With the mask applied, the hot pixel is no longer flagged.
                Assert.Empty(h.Flagged);
                // The label keeps the mask path even after the file was deleted following the run.
                Assert.Equal(sMask, h.C<Label>("lblMask").Text);

                string m = Path.Combine(h.Dir, "b.mask");
                File.WriteAllText(m, "");
                h.C<Button>("btnMaskClear").PerformClick();
                Assert.Equal("", txt.Text);
                h.AnswerFile(m);
                h.C<Button>("btnMaskBrowse").PerformClick();
                Assert.Equal(m, txt.Text);
                h.C<Button>("btnMaskClear").PerformClick();
                h.Drop(txt, h.Tif("c.tif", AzHarness.Image()));
                // A .tif dropped on the mask box is refused, while the .mask below is taken.
                Assert.Equal("", txt.Text);
                h.Drop(txt, m);
                Assert.Equal(m, txt.Text);
            });
        }

        [Fact]
        public void Job3_CalibrationTypedDroppedOrBrowsedFillsTheGeometry()
        {
            AzHarness.Run(new string[0], h =>
            {
                // Three calibration files that differ only in distance: 200.5, 201.5 and 202.5.
                clsConfigProcess cConf = new clsConfigProcess();
                clsCalibration cCal = cConf.CALIBRATION_INFO;
                cCal.Center = new PointF(31.5f, 24.25f);
                cCal.WaveLength = 0.15;
                cCal.SlopeH = 1.5;
                cCal.SlopeV = -2;
                cCal.PixWidth = 0.0172;
                cCal.PixHeight = 0.0175;
                string[] arrCal = new string[3];
                for (int i = 0; i < 3; i++)
                {
                    cCal.Distance = 200.5 + i;
                    arrCal[i] = Path.Combine(h.Dir, i + ".cal");
                    Assert.True(cConf.saveCalibration(arrCal[i]), cConf.ErrMsg);
                }

                TextBox txt = h.C<TextBox>("txtCal");
                // Setting the text alone fills all eight geometry boxes.
                txt.Text = arrCal[0];
                // Expected values in the order of the control names below.
                Assert.Equal(new[] { 31.5m, 24.25m, 200.5m, 0.15m, 1.5m, -2m, 0.0172m, 0.0175m },
                    new[] { "nudCenterX", "nudCenterY", "nudDistance", "nudWavelength", "nudHorizontal", "nudVertical", "nudPixWidth", "nudPixHeight" }
                        .Select(n => h.C<NumericUpDown>(n).Value));
                h.Drop(txt, arrCal[1]);
                Assert.Equal(201.5m, h.C<NumericUpDown>("nudDistance").Value);
                h.AnswerFile(arrCal[2]);
                h.C<Button>("btnCalBrowse").PerformClick();
                Assert.Equal(202.5m, h.C<NumericUpDown>("nudDistance").Value);
            });
        }

        [Fact]
        public void Job4_StartSumsTheImagesAndFlagsThePixelPastTheThreshold()
        {
            AzHarness.Run(new[] { "Debug=1" }, h =>
            {
                h.Start(h.Tif("a.tif", AzHarness.Image()), h.Tif("b.tif", AzHarness.Image()));
                // Only the hot pixel is flagged.
                Assert.Equal(new[] { new Point(40, 25) }, h.Flagged);
                // The flagged pixel is painted gold in the main bitmap.
                Assert.Equal(Color.Gold.ToArgb(), h.Get<SAngler.clsImageFunc>("_cPictImage").MainBitmap().GetPixel(40, 25).ToArgb());

                // the sum and its values are written to the working folder
                string sTif = Directory.GetFiles(Path.Combine(Application.StartupPath, "AihTmp"), "*_sum.tif").Single();
                Assert.True(File.Exists(Path.ChangeExtension(sTif, ".dat")));
                clsPilatusTif cSum = new clsPilatusTif();
                Assert.True(cSum.SetImageFile(sTif), cSum.ErrMsg);
                // Sum of two identical images: 1000 + 1000 at the hot pixel and 100 + 100
                // elsewhere.
                Assert.Equal(2000.0, cSum.arrData[25][40]);
                Assert.Equal(200.0, cSum.arrData[0][0]);
            });
        }

        [Fact]
        public void Job4_AStartWhoseImagesDoNotLoadIsNotTakenAsDone()
        {
            AzHarness.Run(new string[0], h =>
            {
                // the second image is cut short: the load fails, its message is shown and the run is interrupted
                string b = h.Tif("b.tif", AzHarness.Image());
                // The first 100 bytes are kept, so the image cannot load.
                File.WriteAllBytes(b, File.ReadAllBytes(b).Take(100).ToArray());
                h.Enter(h.Tif("a.tif", AzHarness.Image()), b);
                // Yes starts the run, and OK dismisses the load error.
                h.Answer("Yes", "OK");
                h.C<Button>("btnStart").PerformClick();
                Assert.Equal(0, h.Pending);
                Assert.EndsWith("interrupted.", h.Get<ToolStripStatusLabel>("tsStatus").Text);
                // Set stays disabled, as it is before any completed run (Job6).
                Assert.False(h.C<Button>("btnSet").Enabled);
            });
        }

        [Fact]
        public void Job5_RingBrowsingShowsTheRingItsStatisticsAndRedBars()
        {
            AzHarness.Run(new string[0], h =>
            {
                // The same run as with TIFF images, read from a CBF.
                h.Start(h.Cbf("a.cbf", AzHarness.Image()));
                Assert.Equal(new[] { new Point(40, 25) }, h.Flagged);

                // ring 10 (radius 10 px) holds the hot pixel
                h.C<NumericUpDown>("nudIndex").Value = 10;
                Assert.Equal(10, h.C<TrackBar>("tbIndex").Value);
                Assert.Equal("[40, 25]", h.C<Label>("lblMaxPos").Text);
                Assert.Equal("1000.000", h.C<Label>("lblCircleMax").Text);
                Assert.Equal("1", h.C<Label>("lblTargetNum").Text);
                Assert.Equal(h.C<Label>("lblCoordNum").Text, h.C<Label>("lblEffectiveNum").Text);
                Series s = h.C<Chart>("chtHistogram").Series.Single();
                // One histogram bar per effective coordinate of the ring.
                Assert.Equal(int.Parse(h.C<Label>("lblEffectiveNum").Text), s.Points.Count);
                // Only the hot pixel's bar, at 1000, is red.
                Assert.Equal(1000.0, s.Points.Single(p => p.Color == Color.Red).YValues[0]);
                Assert.Equal(1, h.Get<SAngler.clsImageFunc>("_cPictImage").EnableLayer);

                // The slider and the number box follow each other in both directions.
                h.C<TrackBar>("tbIndex").Value = 5;
                Assert.Equal(5, h.C<NumericUpDown>("nudIndex").Value);
                // Ring 5 holds no pixel past the threshold, so no bar is red.
                Assert.Equal("0", h.C<Label>("lblTargetNum").Text);
                Assert.DoesNotContain(h.C<Chart>("chtHistogram").Series.Single().Points, p => p.Color == Color.Red);
            });
        }

        [Fact]
        public void Job6_SetRedrawsWithTheNewThreshold()
        {
            AzHarness.Run(new string[0], h =>
            {
                Button btnSet = h.C<Button>("btnSet");
                Assert.False(btnSet.Enabled);
                // With the default threshold the ripple of 0 to 2 flags nothing; only the hot
                // pixel is flagged.
                h.Start(h.Tif("a.tif", AzHarness.Image(ripple: true)));
                Assert.Single(h.Flagged);

                NumericUpDown nud = h.C<NumericUpDown>("nudDataThreshold");
                // At 0.005, more than 100 of the ripple pixels are flagged.
                nud.Value = 0.005m;
                btnSet.PerformClick();
                int n = h.Flagged.Count;
                Assert.True(n > 100);
                Assert.Equal("0.005", h.C<Label>("lblDataThreshold").Text);

                // a threshold of zero is refused
                nud.Value = 0;
                // OK dismisses the refusal, and the flagged list keeps its previous count.
                h.Answer("OK");
                btnSet.PerformClick();
                Assert.Equal(n, h.Flagged.Count);
                Assert.Equal(0, h.Pending);
            });
        }

        [Fact]
        public void Job7_OutputWritesTheMaskAndRebuildsWithIt()
        {
            AzHarness.Run(new string[0], h =>
            {
                string a = h.Tif("a.tif", AzHarness.Image());
                h.Start(a);
                string m = Path.Combine(h.Dir, "new.mask");
                // Three dialogs in order: Yes, the save dialog given m, then Yes again.
                h.Answer("Yes");
                h.AnswerFile(m);
                h.Answer("Yes");
                h.C<Button>("btnOutput").PerformClick();

                string[] arrLine = File.ReadAllLines(m);
                // Five header lines, with the default threshold 0.500 and the one flagged pixel.
                Assert.Equal(new[] { "# ImageFile=" + a, "# Width=60", "# Height=50", "# DataThreshold=0.500", "# CoordinateNum=1" }, arrLine.Take(5));
                // 5 header lines plus one line for each of the 50 image rows.
                Assert.Equal(55, arrLine.Length);
                // The line for row y = 25 lists the flagged pixel; row 0 has none, so its line is
                // empty.
                Assert.Equal("40 25", arrLine[5 + 25]);
                Assert.Equal("", arrLine[5]);
                // rebuilt with the new mask: nothing is left past the threshold
                Assert.Empty(h.Flagged);
                Assert.Equal(m, h.C<TextBox>("txtMask").Text);
                Assert.Equal(0, h.Pending);
            });
        }

        [Fact]
        public void Job8_OnCloseTheMaskGoesToTheParentAndTheWorkingFolderIsDeleted()
        {
            // as SAngler starts it
            string sName = "saxs_test_" + Guid.NewGuid().ToString("N");
            // The arguments SAngler passes; the unique process name keeps this test's server apart
            // from any other.
            AzHarness.Run(new[] { "ParentPID=" + Process.GetCurrentProcess().Id, "Process=" + sName, "Marshal=marshal", "MaskFile=", "Ext=.tif", "Debug=1" }, h =>
            {
                // the parent's server in its own AppDomain: channels are registered per domain
                AppDomain dom = AppDomain.CreateDomain("parent", null, AppDomain.CurrentDomain.SetupInformation);
                // AzParent derives from MarshalByRefObject, so calls go through a proxy into the
                // other domain.
                AzParent parent = (AzParent)dom.CreateInstanceAndUnwrap(typeof(AzParent).Assembly.FullName, typeof(AzParent).FullName);
                // Start returns false when the server has no FileInfo to attach the handler to.
                Assert.True(parent.Start(sName));

                h.Start(h.Tif("a.tif", AzHarness.Image()), h.Tif("b.tif", AzHarness.Image()));
                string m = Path.Combine(h.Dir, "new.mask");
                h.Answer("Yes");
                h.AnswerFile(m);
                // Unlike Job7, the third dialog is answered No.
                h.Answer("No");
                h.C<Button>("btnOutput").PerformClick();
                Assert.True(h.C<Button>("btnReflect").Enabled);
                string sWork = h.Get<string>("_sWorkingPath");
                Assert.True(Directory.Exists(sWork));

                // close? apply to SAngler? (sent) delete the working folder?
                h.Answer("Yes", "Yes", "OK", "Yes");
                // Closing raises the four dialogs answered just above.
                h.Form.Close();
                Assert.True(h.Form.IsDisposed);
                Assert.False(Directory.Exists(sWork));
                Assert.Equal(0, h.Pending);
                // Exactly one message: the TRACE_DATA command number, threshold 0.5 and the mask
                // path.
                Assert.Equal(new[] { (int)emRemoteTraceCommand.TRACE_DATA + " 0.5 " + m }, parent.Got());
                // Unloading the domain removes the server and its channel.
                AppDomain.Unload(dom);
            });
        }

        /// <summary>Plays SAngler: the RemoteTrance server that receives the mask.</summary>
        public class AzParent : MarshalByRefObject
        {
            /// <summary>
            /// Created by Start and alive as long as this domain is.
            /// </summary>
            private clsRemoteServer _server;
            private readonly List<string> _got = new List<string>();

            public bool Start(string sName)
            {
                _server = new clsRemoteServer(sName, "marshal");
                if (_server.FileInfo == null) { return false; }
                // Each event is recorded as command, point and comma-joined files; the handler and
                // Got take the same lock, so a reader never sees the list mid-update.
                _server.FileInfo.OnTrance += e => { lock (_got) { _got.Add(e.Command + " " + e.Point + " " + string.Join(",", e.FileList)); } };
                return true;
            }

            public string[] Got() { lock (_got) { return _got.ToArray(); } }
        }

        [Fact]
        public void Job9_ReadoutZoomPanResetAboutAndClose()
        {
            AzHarness.Run(new string[0], h =>
            {
                h.Start(h.Tif("a.tif", AzHarness.Image()));
                PictureBox pbx = h.C<PictureBox>("pbxMain");
                SAngler.clsImageFunc img = h.Get<SAngler.clsImageFunc>("_cPictImage");
                // MainScale converts image pixels to screen pixels; 40.5·s lands in the middle of
                // pixel (40, 25).
                double s = img.MainScale;
                AzHarness.Raise(pbx, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, (int)(40.5 * s), (int)(25.5 * s), 0));
                Assert.Equal("[X=40, Y=25]", h.C<Label>("lblActPos").Text);
                // The hot pixel's 1000 is shown with a thousands separator and three decimals.
                Assert.Equal("1,000.000", h.C<Label>("lblDataIntensity").Text);

                // zoom by the number box (mirrored by the slider), then by the wheel
                int iZoom = (int)h.C<NumericUpDown>("nudScale").Minimum + 100;
                h.C<NumericUpDown>("nudScale").Value = iZoom;
                Assert.Equal(iZoom, h.C<TrackBar>("tbScale").Value);
                Assert.Equal(iZoom, img.MainScale100);
                // One wheel notch (120) zooms by 5/4, and the range allows either rounding: e.g.
                // 110 gives 137 or 138.
                AzHarness.Raise(pbx, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
                Assert.InRange(img.MainScale100, iZoom * 5 / 4, (iZoom * 5 + 3) / 4);
                Assert.Equal(img.MainScale100, h.C<NumericUpDown>("nudScale").Value);

                // drag pans, Home puts the image back at the corner
                float x0 = img.TopLeftX;
                AzHarness.Raise(pbx, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                AzHarness.Raise(pbx, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 130, 120, 0));
                // The drag moved 30 px to the right, so the image's left edge moves by 30.
                AzHarness.Raise(pbx, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 130, 120, 0));
                Assert.Equal(x0 + 30, img.TopLeftX, 3);
                h.C<Button>("btnHome").PerformClick();
                Assert.Equal(0, img.TopLeftX);
                Assert.Equal(0, img.TopLeftY);

                // About shows a dialog, closed with its Close button.
                h.Answer("Close");
                h.Get<ToolStripMenuItem>("tsmiAbout").PerformClick();
                Assert.Contains("About", h.Seen);

                // No keeps the window open; the Yes below closes and disposes it.
                h.Answer("No");
                h.Get<ToolStripMenuItem>("tsmiClose").PerformClick();
                Assert.False(h.Form.IsDisposed);
                h.Answer("Yes");
                h.Get<ToolStripMenuItem>("tsmiClose").PerformClick();
                Assert.True(h.Form.IsDisposed);
            });
        }
    }
}
