/*
 * A fixed dialog that runs a caller-supplied DoWork handler on a BackgroundWorker once the form is
 * shown, and closes itself when the work ends. The work reports progress through ReportProgress,
 * passing a count as the percentage and a tab-separated tag string as UserState.
 * backWorker_ProgressChanged clamps the count and feeds the string to SetParam, which sets the
 * maximum, caption and visibility and redraws through View. Cancel, or an attempt to close while
 * busy, requests cancellation and waits for the work to end. The completion handler then maps an
 * exception, a cancellation or a normal result to DialogResult Abort, Cancel or OK before closing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Drawing;
using clsImgAggrPrj;

namespace SAngler
{
    /// <summary>
    /// 処理中のウィンドウ.
    /// </summary>
    public class fmProgress : Form
    {
        /// <summary>
        /// 割合表示が選択されている場合の表示文字.
        /// </summary>
        const string STR_PERCENT = "[%]";
        /// <summary>
        /// 処理の総数.
        /// </summary>
        public int ProcessMax { get; private set; }
        /// <summary>
        /// 現在の処理済みの数.
        /// </summary>
        public int ProcessCurrent { get; private set; }
        /// <summary>
        /// %表示の場合true.
        /// </summary>
        public bool ProcessPercent { get; private set; }
        /// <summary>
        /// 表示キャプション.
        /// </summary>
        public string ProcessCaption { get; private set; } = "";
        /// <summary>
        /// バックグラウンド動作の引数.
        /// </summary>
        private object workerArgument;

        #region UI Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Panel pnlProgress;
        private Label lblCounter;
        private ProgressBar progress;
        private Button btnCancel;
        private Label lblCaption;
        /// <summary>
        /// Caption colour applied by View; it is set by SetParam and by the Cancel button.
        /// </summary>
        private Color CAP_FONT_COLOR = Color.Empty;

        /// <summary>
        /// 返却結果.
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// バックグラウンドワーカー.
        /// </summary>
        private BackgroundWorker backWorker;

        /// <summary>
        /// 実行ステータス.
        /// </summary>
        public string ErrMsg { get; private set; } = "";
        /// <summary>
        /// スタックトレース情報.
        /// </summary>
        public string ErrTrace { get; private set; } = "";

        /// <summary>
        /// コンストラクタ。表示に使うタイトル。バックグラウンド動作。バックグラウンド動作の引数.
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="doWork"></param>
        /// <param name="argument"></param>
        public fmProgress(string caption, DoWorkEventHandler doWork, object argument)
        {
            // The controls must exist before InitEvent subscribes to the button and worker events.
            InitializeComponent();
            InitEvent();

            workerArgument = argument;

            //再描画
            this.Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            lblCaption.Text = "";
            // While ProcessMax is still 0, View keeps the bar hidden until a positive maximum
            // arrives.
            progress.Maximum = 0;
            progress.Minimum = 0;
            progress.Value = 0;
            btnCancel.Enabled = true;

            //バックグラウンドワーカー設定
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;
            // The handler runs on a worker thread and receives workerArgument as e.Argument;
            // whatever it puts in e.Result becomes Result on success.
            backWorker.DoWork += doWork;

            //イベントハンドラを追加
            this.Shown += new EventHandler(form_Shown);
            this.FormClosing += new FormClosingEventHandler(form_FormClosing);

            pnlProgress.Visible = false;
            progress.Maximum = 0;
            progress.Minimum = 0;
            progress.Value = 0;
        }

        /// <summary>
        /// コンストラクタ。表示に使うタイトル。バックグラウンド動作。
        /// </summary>
        /// <param name="formTitle"></param>
        /// <param name="doWorkHandler"></param>
        public fmProgress(string formTitle, DoWorkEventHandler doWorkHandler)
            : this(formTitle, doWorkHandler, null)
        {


        }

        /// <summary>
        /// フォーム表示後にバックグラウンドで実行.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void form_Shown(object sender, EventArgs e)
        {
            //バックグラウンドプロセスを開始
            backWorker.RunWorkerAsync(this.workerArgument);
        }

        /// <summary>
        /// 処理中に閉じられた場合は中止を要求し、完了を待つ.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs. The first attempt also takes the same path
            // as Cancel, and the Close in the completion handler later ends the dialog.
            if (backWorker.IsBusy)
            {
                e.Cancel = true;
                if (btnCancel.Enabled)
                {
                    btnCancel_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// バックグラウンドワーカー取得.
        /// </summary>
        public BackgroundWorker BackgroundWorker
        {
            // Exposes the worker to callers, for example so they can check CancellationPending.
            get { return this.backWorker; }
        }

        /// <summary>
        /// イベント初期化.
        /// </summary>
        private void InitEvent()
        {
            this.btnCancel.Click +=
                new System.EventHandler(this.btnCancel_Click);

            this.backWorker.ProgressChanged +=
                new ProgressChangedEventHandler(
                    this.backWorker_ProgressChanged);

            this.backWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                    this.backWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// 固定文字列から設定.
        /// </summary>
        /// <param name="str">引数.</param>
        /// <param name="color">色.</param>
        public void SetParam(string str, Color color)
        {
            // Tags are separated by tabs and must start their piece. For example, <max>200,
            // <cap>Loading and <vis> joined by tabs set max 200, caption Loading and a visible
            // bar. A missing tag falls back to max 0, an empty caption and a hidden bar. The
            // percent flag is cleared unless <percent> appears, and the later of <vis> and
            // <notvis> wins.
            var lines = str.Split('\t');

            int max = 0;
            string caption = "";
            bool visible = false;

            ProcessPercent = false;

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (Regex.IsMatch(line, @"^<max>"))
                {
                    // An unparsable number leaves max at 0, which the other SetParam ignores, so
                    // the previous maximum is kept.
                    int.TryParse(line.Replace("<max>", ""), out max);
                }
                else if (Regex.IsMatch(line, @"^<cap>"))
                {
                    caption = line.Replace("<cap>", "");
                }
                else if (Regex.IsMatch(line, @"^<vis>"))
                {
                    visible = true;
                }
                else if (Regex.IsMatch(line, @"^<notvis>"))
                {
                    visible = false;
                }
                else if (Regex.IsMatch(line, @"^<percent>"))
                {
                    ProcessPercent = true;
                }
            }

            SetParam(max, caption, visible, color);
        }

        /// <summary>
        /// パラメータ設定（プロセスバーを更新する）.
        /// </summary>
        /// <param name="max">最大値.</param>
        /// <param name="caption">表示キャプション.</param>
        /// <param name="visible">表示非表示フラグ.</param>
        /// <param name="color">表示文字の色.</param>
        public void SetParam(int max, string caption, bool visible, Color color)
        {
            // Zero or negative maxima are ignored, so a string without <max> keeps the bar's
            // range.
            if (max > 0)
            {
                this.ProcessMax = max;
                this.progress.Maximum = max;
            }

            this.ProcessCaption = caption;
            this.CAP_FONT_COLOR = color;

            View(visible);
        }

        /// <summary>
        /// 再描画.
        /// </summary>
        /// <param name="visible"></param>
        private void View(bool visible)
        {
            try
            {
                // A value outside the bar's range throws here, and the catch below reports it in a
                // message box instead of letting it escape.
                this.progress.Value = ProcessCurrent;
                string sProgress = string.Format("{0}/{1}", ProcessCurrent, ProcessMax);

                if (this.ProcessPercent)
                {
                    // Example: 30 of 120 gives 25 and the text 25/100[%]. With ProcessMax 0 the
                    // ratio is NaN or infinite, and checkDoubleValueEnable decides whether it is
                    // replaced by 0.
                    double val = (double)ProcessCurrent / (double)ProcessMax;
                    val *= 100;
                    if (!clsCommonUtil.checkDoubleValueEnable(val))
                    {
                        val = 0;
                    }
                    val = Math.Round(val, 0);
                    sProgress = string.Format("{0}/100{1}", val, STR_PERCENT);
                }
                // Nothing is shown while no maximum has been set, whatever the caller asked for.
                if (this.ProcessMax == 0)
                {
                    visible = false;
                }

                this.pnlProgress.Visible = visible;
                this.progress.Visible = visible;

                this.lblCaption.ForeColor = CAP_FONT_COLOR;
                this.lblCaption.Text = this.ProcessCaption;
                // The caption is centred across the form, and the counter is right-aligned with
                // the bar's right edge.
                this.lblCaption.Left = (Width - this.lblCaption.Width) / 2;

                this.lblCounter.Text = sProgress;
                this.lblCounter.Left = progress.Left + progress.Width - this.lblCounter.Width;

                // These force an immediate repaint of the new text and bar value.
                this.Update();
                this.Refresh();
            }
            catch (Exception e)
            {
                clsCommonUtil.showMsg(e.Message, (int)Utility.eMsgBox.MSGBOX_ERROR);
            }
        }


        /// <summary>
        /// キャンセルボタンを押した場合.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnCancel_Click(object sender, EventArgs e)
        {
            //まずユーザーに対し操作できないように制御
            btnCancel.Enabled = false;
            this.ProcessCaption = "Interrupted...";
            this.CAP_FONT_COLOR = Color.Red;
            // The red Interrupted caption shows while the work winds down; the dialog ends as
            // Cancel only if DoWork checks CancellationPending and sets e.Cancel.
            View(true);

            //中止が要求されたことを伝える
            backWorker.CancelAsync();
        }

        /// <summary>
        /// バックグラウンドでプログレスバーを制御.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void backWorker_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            try
            {
                // A negative percentage counts as no progress, and one above the bar's maximum is
                // clamped: with maximum 100, a report of 150 shows 100.
                if (e.ProgressPercentage < this.progress.Minimum)
                {
                    //ノンプログレス処理の場合
                    ProcessCurrent = (int)0;
                }
                else if (this.progress.Maximum < e.ProgressPercentage)
                {
                    ProcessCurrent = ProcessMax;
                }
                else
                {
                    ProcessCurrent = (int)e.ProgressPercentage;
                }
                // UserState must be a tag string in SetParam's format; a null or non-string value
                // throws in the cast or the split and ends up in the message box. The colour
                // resets to HotTrack, so a report after Cancel replaces the red Interrupted
                // caption.
                SetParam((string)e.UserState, SystemColors.HotTrack);
            }
            catch (Exception ex)
            {
                clsCommonUtil.showMsg(ex.Message, (int)Utility.eMsgBox.MSGBOX_ERROR);
            }
        }

        /// <summary>
        /// UIスレッド.
        /// </summary>
        private delegate void UpdateControl(bool bVisible);

        /// <summary>
        /// バックグラウンド終了時.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void backWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            // Error is checked first and Result is read only in the last branch, because reading
            // e.Result throws when the work failed or was cancelled.
            if (e.Error != null)
            {
                this.ErrMsg = e.Error.Message;
                this.ErrTrace = e.Error.StackTrace;
                DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.Result = e.Result;
                DialogResult = DialogResult.OK;
            }
            // The worker is no longer busy at this point, so FormClosing lets this close go
            // through.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a caption label above a panel that holds the bar and the counter, with
        /// Cancel below, on a 384 by 121 client area without automatic scaling.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(fmProgress));
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblCounter = new System.Windows.Forms.Label();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCaption = new System.Windows.Forms.Label();
            this.backWorker = new System.ComponentModel.BackgroundWorker();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();

            this.pnlProgress.Controls.Add(this.lblCounter);
            this.pnlProgress.Controls.Add(this.progress);
            this.pnlProgress.Location = new System.Drawing.Point(9, 42);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(363, 40);
            this.pnlProgress.TabIndex = 7;
            // 
            // lblCounter
            // 
            this.lblCounter.AutoSize = true;
            this.lblCounter.Location = new System.Drawing.Point(295, 2);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(59, 12);
            this.lblCounter.TabIndex = 4;
            this.lblCounter.Text = "NNN/NNN";
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(6, 18);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(350, 16);
            this.progress.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(151, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.lblCaption.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblCaption.Location = new System.Drawing.Point(110, 12);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(160, 21);
            this.lblCaption.TabIndex = 5;
            this.lblCaption.Text = "１２３４５６７８９０";
            // 
            // backWorker
            // 
            this.backWorker.WorkerReportsProgress = true;
            // 
            // fmProgress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 121);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblCaption);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
