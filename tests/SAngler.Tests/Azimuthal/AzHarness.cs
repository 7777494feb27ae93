/*
 * Runs the main form of AzimuthalIntensityHistogram for tests, each in a process of its own. Run
 * is entered twice. In the test host it finds the calling [Fact] on the stack and relaunches the
 * test assembly under mono with "azimuthal", the class and the method. In that child, Child sets
 * s_child and invokes the same test on an STA thread, so the second Run builds the form and runs
 * the body. A WinForms timer checks every 100 ms for a visible modal dialog and applies the next
 * queued answer, so answers must be queued before the action that opens the dialog. Further
 * helpers write TIFF and CBF test images, enter a fixed geometry, raise control events and read
 * fmMain's private members by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AzimuthalIntensityHistogram;
using clsImgAggrPrj;

namespace SAngler.Tests
{
    /// <summary>
    /// Runs fmMain of AzimuthalIntensityHistogram (each test in its own process) and answers its modal
    /// dialogs (message boxes, file dialogs, About, Setting) from a queue, the way a user would.
    /// </summary>
    internal sealed class AzHarness
    {
        /// <summary>
        /// Set by Run in the child process before body runs.
        /// </summary>
        public fmMain Form;
        /// <summary>
        /// Test images and masks go here; Run deletes the folder at the end.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "saxs_test_" + Path.GetRandomFileName());
        /// <summary>
        /// One entry per dialog seen, plus a note for each one closed unanswered; added to the
        /// message of any failure.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        private readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();

        /// <summary>
        /// True only inside the child process, once Child has run; it decides whether Run
        /// relaunches or builds the form.
        /// </summary>
        private static bool s_child;

        /// <summary>Entry of the child process: `mono SAngler.Tests.exe azimuthal Class Method` runs that test.</summary>
        public static int Child(string[] args)
        {
            s_child = true;
            Exception err = null;
            Thread th = new Thread(() =>
            {
                try
                {
                    // args[1] and args[2] are the class full name and method name that Run put on
                    // the child's command line.
                    Type t = typeof(AzHarness).Assembly.GetType(args[1]);
                    // A new instance per run, as xUnit would create, disposed even when the test
                    // throws.
                    object o = Activator.CreateInstance(t);
                    try { t.GetMethod(args[2]).Invoke(o, null); }
                    finally { (o as IDisposable)?.Dispose(); }
                }
                catch (TargetInvocationException ex) { err = ex.InnerException; }
                catch (Exception ex) { err = ex; }
            });
            // WinForms dialogs and drag and drop need a single-threaded apartment.
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            th.Join();
            if (err != null) { Console.Error.WriteLine(err); }
            // The error text on stderr and exit code 1 are what the parent's assertion reports.
            return err == null ? 0 : 1;
        }

        /// <summary>
        /// Runs the calling test in its own process, where Application.StartupPath (az_config.xml, system.xml, the
        /// working folder) is the test folder rather than the test host's. There body gets a shown fmMain(args),
        /// disposed without prompts afterwards.
        /// </summary>
        public static void Run(string[] args, Action<AzHarness> body)
        {
            if (!s_child)
            {
                // The nearest frame whose method carries [Fact]; First throws when Run is not
                // called from a test.
                MethodBase test = new StackTrace().GetFrames().Select(f => f.GetMethod()).First(m => m.IsDefined(typeof(Xunit.FactAttribute), false));
                // CodeBase is a URI, so it is converted to a local path of the test assembly.
                string exe = new Uri(typeof(AzHarness).Assembly.CodeBase).LocalPath;
                // Names are passed unquoted, which holds for type and method names.
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" azimuthal " + test.DeclaringType.FullName + " " + test.Name);
                psi.UseShellExecute = false;
                // stderr is read asynchronously before waiting, so a child writing a long trace
                // cannot block on a full pipe while the parent waits for exit.
                psi.RedirectStandardError = true;
                // A HOME of its own: Mono's file dialog remembers its last folder there and stops on a message box
                // when that folder has since been deleted.
                psi.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saxs_home_" + Path.GetRandomFileName())).FullName;
                try
                {
                    using (Process p = Process.Start(psi))
                    {
                        var err = p.StandardError.ReadToEndAsync();
                        // After 240 s the child is killed and the test fails with a timeout.
                        if (!p.WaitForExit(240000)) { p.Kill(); throw new TimeoutException(test.Name + " hung"); }
                        Xunit.Assert.True(p.ExitCode == 0, err.Result);
                    }
                }
                finally
                {
                    // The temporary HOME is deleted even when the child failed or hung.
                    Directory.Delete(psi.EnvironmentVariables["HOME"], true);
                }
                return;
            }
            AzHarness h = new AzHarness();
            Directory.CreateDirectory(h.Dir);
            System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer { Interval = 100 };
            tm.Tick += (s, e) => h.Tick();
            // The timer runs before the form is constructed, so a dialog shown during construction
            // is answered too.
            tm.Start();
            try
            {
                h.Form = new fmMain(args);
                h.Form.Show();
                // Lets the shown form handle its pending messages before body works with it.
                Application.DoEvents();
                body(h);
            }
            catch (Exception ex) { throw new Exception(ex.Message + "\ndialogs seen: " + string.Join(" | ", h.Seen), ex); }
            finally
            {
                tm.Dispose();
                h.Form.Dispose();
                Directory.Delete(h.Dir, true);
                // The program's working folder under its startup path, removed so the next child
                // process starts without earlier sums.
                string sWork = Path.Combine(Application.StartupPath, "AihTmp");
                if (Directory.Exists(sWork)) { Directory.Delete(sWork, true); }
            }
        }

        /// <summary>Clicks the button with this text in the next dialog (message box, About, Setting).</summary>
        public void Answer(params string[] buttons)
        {
            // One queued answer per button, each used by the next dialog in turn.
            foreach (string b in buttons) { _answers.Enqueue(f => Click(f, b)); }
        }

        /// <summary>Types the file names into the next file dialog and confirms it.</summary>
        public void AnswerFile(params string[] files)
        {
            _answers.Enqueue(f =>
            {
                // The file-name box is the first editable drop-down whose type name does not start
                // with "Dir"; one name is typed as it is, several are quoted and joined with
                // spaces.
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && !c.GetType().Name.StartsWith("Dir")).Text =
                    files.Length == 1 ? files[0] : string.Join(" ", files.Select(s => "\"" + s + "\""));
                // Whichever of Open or Save the dialog offers confirms it.
                Click(f, f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").Text);
            });
        }

        /// <summary>Runs an action on the next dialog.</summary>
        public void Answer(Action<Form> act) { _answers.Enqueue(act); }

        public int Pending { get { return _answers.Count; } }

        private void Tick()
        {
            // The progress window is never treated as a dialog to answer; the first other visible
            // modal form is.
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && !(x is SAngler.fmProgress));
            if (f == null) { return; }
            // A form with a private msgbox_text field is recorded by that text, any other form by
            // its title.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Seen.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
            if (_answers.Count > 0) { _answers.Dequeue()(f); }
            else { Seen.Add("(unexpected, closed)"); f.Close(); }
        }

        private static void Click(Form f, string text)
        {
            // Ampersands are removed so a mnemonic caption like "&Yes" matches "Yes"; First throws
            // when no such button exists.
            Control b = All(f).First(c => c is Button && c.Text.Replace("&", "") == text);
            // OnClick runs the button's Click handlers at once, inside the timer tick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Depth first, so buttons nested in panels are found.
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) { yield return y; } }
        }

        public T C<T>(string name) where T : class { return Get<T>(name); }

        public T Get<T>(string name)
        {
            // Only non-public instance fields declared on fmMain itself are found.
            return (T)typeof(fmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(fmMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
        }

        /// <summary>Calls a control's protected On... event raiser, as a user action would.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            // The overload is chosen by the runtime type of e, e.g. MouseEventArgs selects
            // OnMouseMove(MouseEventArgs).
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        public void Drop(Control c, params string[] files)
        {
            DataObject d = new DataObject(DataFormats.FileDrop, files);
            // A FileDrop holding the paths, offered and accepted as Copy.
            Raise(c, "OnDragDrop", new DragEventArgs(d, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>A flat image of 100 (+ a small ripple) with one hot pixel of 1000 at (40, 25).</summary>
        public static double[][] Image(int w = 60, int h = 50, bool ripple = false)
        {
            // Indexed [y][x]: h rows of w values each.
            double[][] d = new double[h][];
            for (int y = 0; y < h; y++)
            {
                d[y] = new double[w];
                // The ripple adds 0, 1 or 2 along diagonals.
                for (int x = 0; x < w; x++) { d[y][x] = 100 + (ripple ? (x + y) % 3 : 0); }
            }
            // Row 25, column 40: the pixel at x 40, y 25.
            d[25][40] = 1000;
            return d;
        }

        public string Tif(string name, double[][] data)
        {
            string f = Path.Combine(Dir, name);
            // Width comes from the first row's length and height from the row count.
            File.WriteAllBytes(f, new clsPilatusTif().SetImgByteData(data[0].Length, data.Length, 4096, "", data));
            return f;
        }

        /// <summary>A Pilatus CBF, byte-offset compressed, signed 32-bit.</summary>
        public string Cbf(string name, double[][] data)
        {
            List<byte> bin = new List<byte>();
            long last = 0;
            // Pixels are taken row by row, truncated to whole numbers.
            foreach (long v in data.SelectMany(r => r).Select(d => (long)d))
            {
                // Each value is stored as the difference from the previous one, the first from 0;
                // for the hot pixel, 1000 − 100 = 900, and the pixel after it −900.
                long dlt = v - last;
                last = v;
                // Deltas from −127 to 127 take one byte, cast through sbyte to keep the sign;
                // larger ones are written as the 0x80 byte followed by a 16-bit delta.
                if (Math.Abs(dlt) < 128) { bin.Add((byte)(sbyte)dlt); }
                else { bin.Add(0x80); bin.AddRange(BitConverter.GetBytes((short)dlt)); }
            }
            // X-Binary-Size must equal the compressed byte count, and the element count is width ×
            // height, with width as the fastest dimension.
            string head = "###CBF: VERSION 1.5\r\n# Detector: PILATUS 100K\r\n\r\n_array_data.data\r\n;\r\n--CIF-BINARY-FORMAT-SECTION--\r\n"
                + "Content-Type: application/octet-stream;\r\n     conversions=\"x-CBF_BYTE_OFFSET\"\r\nContent-Transfer-Encoding: BINARY\r\n"
                + "X-Binary-Size: " + bin.Count + "\r\nX-Binary-ID: 1\r\nX-Binary-Element-Type: \"signed 32-bit integer\"\r\n"
                + "X-Binary-Element-Byte-Order: LITTLE_ENDIAN\r\nX-Binary-Number-of-Elements: " + (data.Length * data[0].Length) + "\r\n"
                + "X-Binary-Size-Fastest-Dimension: " + data[0].Length + "\r\nX-Binary-Size-Second-Dimension: " + data.Length + "\r\n\r\n";
            List<byte> file = new List<byte>(Encoding.ASCII.GetBytes(head));
            file.AddRange(new byte[] { 0x0C, 0x1A, 0x04, 0xD5 });
            file.AddRange(bin);
            // The closing boundary and the ";" that ends the data item.
            file.AddRange(Encoding.ASCII.GetBytes("\r\n--CIF-BINARY-FORMAT-SECTION----\r\n;\r\n"));
            string f = Path.Combine(Dir, name);
            File.WriteAllBytes(f, file.ToArray());
            return f;
        }

        /// <summary>Enters the geometry (centre 30,25; 1 m; 0.1 nm; 0.172 mm pixels; pitch 1/1) and the files, then Start.</summary>
        public void Start(params string[] files)
        {
            Enter(files);
            // A Yes is queued for the dialog the Start button is expected to open.
            Answer("Yes");
            C<Button>("btnStart").PerformClick();
        }

        /// <summary>Enters the files and the geometry of Start without starting.</summary>
        public void Enter(params string[] files)
        {
            // The files arrive as a drop on the image grid, the same path a user's drag takes.
            Drop(C<Control>("dgvImage"), files);
            C<NumericUpDown>("nudCenterX").Value = 30;
            C<NumericUpDown>("nudCenterY").Value = 25;
            // In millimetres: 1000 for the 1 m of the summary.
            C<NumericUpDown>("nudDistance").Value = 1000;
            C<NumericUpDown>("nudWavelength").Value = 0.1m;
            C<NumericUpDown>("nudPixWidth").Value = 0.172m;
            C<NumericUpDown>("nudPixHeight").Value = 0.172m;
        }

        /// <summary>
        /// The pixels the last run flagged past the threshold, read from the form's private list.
        /// </summary>
        public List<System.Drawing.Point> Flagged { get { return Get<List<System.Drawing.Point>>("_arrThresholdCoord"); } }
    }
}
