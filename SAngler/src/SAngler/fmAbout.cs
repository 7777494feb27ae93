/*
 * Shows an about dialog with an application name, a version, and two blocks of memo text. The
 * constructor stores its arguments, lays out and stacks the controls top to bottom in Init, wires
 * the events, and writes an open message to the log. Memo lines may carry font tags ending in
 * italic; GetItalicWord strips all tags and returns the wrapped words, which SetText then sets in
 * italics. Closing the form writes a close message and drops the log reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SAngler
{
    public partial class fmAbout : Form
    {
        //-------------------------------------------
        // メンバ変数
        //-------------------------------------------
        string[] VERSION;
        string[] MEMO;
        string[] MEMO2 = null;
        string APPLICATION = "";
        /// <summary>
        /// Log used when the form opens and closes; it is set to null after the close message.
        /// </summary>
        clsLog CLS_LOG = null;

        /// <summary>
        /// フォーム呼出し
        /// </summary>
        /// <param name="cLog">ログ出力用クラス</param>
        /// <param name="clr">テキスト色</param>
        /// <param name="app">アプリケーション名</param>
        /// <param name="ver">バージョン文字</param>
        /// <param name="memo">本文文字１</param>
        /// <param name="memo2">本文文字２</param>
        public fmAbout( clsLog cLog, System.Drawing.Color clr,
                       string app, string ver, string[] memo, string[] memo2 = null)
        {
            InitializeComponent();
            CLS_LOG = cLog;
            APPLICATION = app;
            // Init reads parts 0 to 2, so ver needs at least three dot-separated parts: "1.2.3"
            // shows as "Ver. 1.2.3", extra parts are ignored, and fewer parts throw
            // IndexOutOfRangeException.
            VERSION = ver.Split( '.');
            MEMO = memo;
            if( memo2 != null)
            {
                MEMO2 = memo2;
            }
            // cLog must be non-null, because Load calls HandleMessage on it.
            Init(clr);
            //--　ロード
            Load();
        }
        //----------------------------------------------------------------------------
        //　イベント
        //----------------------------------------------------------------------------
        //　フォームクローゼ
        private void fmAbout_FormClosing(object sender, FormClosingEventArgs e)
        {
            //-------------------
            //-- ログ出力
            //-------------------
            CLS_LOG.HandleMessage("<<About Close.>>", false, true, false);
            // The reference is cleared only after the close message has been written; GC.Collect
            // then forces a garbage collection.
            CLS_LOG = null;    //ログの開放
            //メモリの強制解放
            GC.Collect();
        }
        //Shown
        private void fmAbout_Shown(object sender, EventArgs e)
        {
            btnClose.Focus();
        }

        //---------------------------------------------
        //　Init
        //---------------------------------------------
        private void Init(System.Drawing.Color clrString)
        {
            //-- TabIndex設定
            this.SetTabIndex();

            //-- 色設定
            lblApplication.ForeColor = clrString;
            lblVersion.ForeColor     = clrString;

            //-- アプリケーション名
            lblApplication.Text = APPLICATION;
            // The label is centred as (form width − label width) / 2 after its text is set, and
            // the icon is placed 15 pixels to its left.
            lblApplication.Left = ( this.Width - lblApplication.Width) /2;
            pbxIcon.Left = lblApplication.Left - ( pbxIcon.Width +15);
            //-- バージョン名
            lblVersion.Text = "Ver. " + VERSION[0] + "." + VERSION[1] + "." + VERSION[2];
            lblVersion.Left = ( this.Width - lblVersion.Width) / 2;
            rtxtMemo.Left    = 15;
            rtxtMemo.Top = 85;
            rtxtMemo.Width   = this.Width - 50;
            rtxtMemo.SelectionAlignment = HorizontalAlignment.Center;
            rtxtMemo.Clear();
            this.SetText(this.rtxtMemo, HorizontalAlignment.Left, this.MEMO);
            rtxtMemo.DetectUrls = true;
            // The height is estimated as line count × font size × 2 + 20; for example, 3 lines at
            // size 9 give 74.
            rtxtMemo.Height = (int)( MEMO.Length * rtxtMemo.Font.Size *2 + 20);

            rtxMemo2.Clear();
            rtxMemo2.Left = rtxtMemo.Left;
            // The second memo sits 5 pixels below the first, and the Close button sits 10 pixels
            // below the second memo.
            rtxMemo2.Top = rtxtMemo.Top + rtxtMemo.Height + 5;
            rtxMemo2.Width = rtxtMemo.Width;
            this.SetText(this.rtxMemo2, HorizontalAlignment.Left, this.MEMO2);
            rtxMemo2.DetectUrls = true;
            btnClose.Top = rtxMemo2.Top + rtxMemo2.Height + 10;
            btnClose.Left = (this.Width - btnClose.Width) / 2;

            //--　イベント設定
            InitEvent();

            // The form height is set last, because it depends on the button position computed
            // above.
            this.Height = btnClose.Top + btnClose.Height + 50;
            return;
		}
        //---------------------------------------------
        //　InitEvent
        //---------------------------------------------
        private void InitEvent()
        {
            btnClose.Click += new EventHandler(btnClose_Click);
            rtxtMemo.LinkClicked += new LinkClickedEventHandler(rtxtMemo_LinkClicked);
            this.Shown += new EventHandler(this.fmAbout_Shown);
            this.FormClosing += new FormClosingEventHandler(this.fmAbout_FormClosing);
        }
        //---------------------------------------------
        //　SetTabIndex
        //---------------------------------------------
        private void SetTabIndex()
        {
            //　TabIndex/終了
            int iPos = 0;
            btnClose.TabIndex = iPos++;
        }
        //---------------------------------------------
        //　Load
        //---------------------------------------------
        private void Load()
        {
            //-------------------
            //-- ログ出力
            //-------------------
            CLS_LOG.HandleMessage("<<About Open.>>", false, true, false);
        }
        //---------------------------------------------
        //　SetText
        //---------------------------------------------
        void SetText(RichTextBox rtx, HorizontalAlignment align, string[] arrMemo)
        {
            // A null array leaves the box empty. Each line is appended at the caret with a CRLF
            // after its tags are stripped.
            if (arrMemo == null)
            {
                return;
            }
            for ( int ixMemo=0; ixMemo < arrMemo.Length; ixMemo++)
            {
                rtx.SelectionAlignment = align;
                string sMemo = arrMemo[ixMemo];
                string[] arrStr = this.GetItalicWord(ref sMemo);

                rtx.SelectedText = sMemo + "\r\n";
                if( arrStr.Length == 0 )
                {
                    continue;
                }
                for( int ixItal=0; ixItal < arrStr.Length; ixItal++)
                {
                    // The caret position is saved so it can be restored after the searches below,
                    // which lets the next line append at the end.
                    int i0 = rtx.SelectionStart;
                    int i1 = rtx.SelectionLength;
                    int d = 0;
                    // Find searches from d to the end of the whole text, so the word is also set
                    // in italics where it appeared in earlier lines. d++ moves the next search one
                    // character past the start of the last hit, and -1 ends the loop.
                    while ((d = rtx.Find(
                                arrStr[ixItal],
                                d,
                                RichTextBoxFinds.None)) >= 0)
                    {
                        var f = rtx.SelectionFont;
                        var s = new Font(
                            f.FontFamily,
                            f.Size,
                            f.Style | FontStyle.Italic);

                        rtx.SelectionFont = s;

                        f.Dispose();
                        s.Dispose();

                        d++;
                    }

                    rtx.Select(i0, i1);
                }
            }
            return;
        }
        //---------------------------------------------
        //　指定文字抽出
        //---------------------------------------------
        string[] GetItalicWord(ref string retText)
        {
            List<string> col = new List<string>();
            col.Clear();
            // Captures the text between a font tag whose attributes end in italic and the next
            // closing font tag. Matching ignores case and spans line breaks.
            foreach (Match m in Regex.Matches(retText,
                @"<font\s+[^>]*italic>(?<italic>.*?)</font>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                col.Add(m.Groups["italic"].Value);
            }

            // Every <...> tag is then removed through the ref parameter; for example, "See <font
            // style=italic>Foo</font>" returns ["Foo"] and leaves "See Foo".
            retText = Regex.Replace(
                retText,
                @"<.*?>",
                string.Empty);

            return (col.ToArray());
        }
        //---------------------------------------------
        //　ボタン・クリック
        //---------------------------------------------
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, which raises
            // FormClosing and writes the close log.
            this.DialogResult = DialogResult.OK;
        }
        private void rtxtMemo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Opens the clicked link text with the shell's default handler. InitEvent wires
            // LinkClicked only for rtxtMemo.
            System.Diagnostics.Process.Start(e.LinkText);
        }
    }
}
