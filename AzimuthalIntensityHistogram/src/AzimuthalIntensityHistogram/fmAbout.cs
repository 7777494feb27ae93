/*
 * Shows an About dialog with the application name, a version trimmed to its first three
 * dot-separated parts, and memo lines in a read-only rich text box, where text inside a font tag
 * ending in italic is shown in italics and URLs become links. The constructor stores its inputs,
 * then Init stacks the controls from top to bottom, each one centred on the form width and placed
 * below the previous one. It fills the memo box, estimates the box height from the line count and
 * finally sizes the form to fit. Init also attaches the event handlers through InitEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AzimuthalIntensityHistogram
{
    /***********************************************************/
    public partial class fmAbout : Form
    {
        private string APPLICATION = "";
        private string[] VERSION;
        private string[] MEMO;

        /************************************************************/
        /// <summary>
        /// フォームのコンストラクタ
        /// </summary>
        public fmAbout(Color clr, string app, string ver, string[] memo)
        {

            InitializeComponent();

            //バージョンなどを一時的に受け取る
            APPLICATION = app;
            VERSION = ver.Split('.');
            MEMO = memo;

            // Init runs after InitializeComponent because it repositions, recolours and fills the
            // controls that the designer code creates.
            Init(clr);
            Load();
        }

        private void fmAbout_FormClosing(object sender, FormClosingEventArgs e)
        {
            //ガベージコレクションを実行する
            System.GC.Collect();
        }

        /// <summary>
        /// Moves keyboard focus to the close button when the form is first shown.
        /// </summary>
        private void fmAbout_Shown(object sender, EventArgs e)
        {
            //閉じるボタンにフォーカスを移す
            btnClose.Focus();
        }

        private void Init(Color clrString)
        {

            //*****************************
            // タブインデックス
            //*****************************
            SetTabIndex();
            lblApplication.ForeColor = clrString;
            lblVersion.ForeColor = clrString;

            //*****************************
            // サイズ設定
            //*****************************
            //アイコン
            pbxIcon.Left = (this.Width - pbxIcon.Width) / 2;

            //プログラム名
            lblApplication.Text = APPLICATION;
            lblApplication.Left = (this.Width - lblApplication.Width) / 2;//☆★左右センタリング★☆
            // Each element's Top is the previous element's bottom plus a gap (10, 5 and 15 pixels,
            // then 10 above the button), so the stack follows the actual control heights.
            lblApplication.Top = pbxIcon.Top + pbxIcon.Height + 10;       //現在位置 + 上アイコン位置 + 余白

            //バージョン
            lblVersion.Text = "Ver. " + VERSION[0] + "." + VERSION[1] + "." + VERSION[2];
            lblVersion.Left = (this.Width - lblVersion.Width) / 2;//☆★左右センタリング★☆
            lblVersion.Top = lblApplication.Top + lblApplication.Height + 5;   //現在位置 + 上アイコン位置 + 余白

            //表示エリアのサイズを決定
            rtxtMemo.Left = 15;
            rtxtMemo.Top = lblVersion.Top + lblVersion.Height + 15;
            rtxtMemo.Width = this.Width - 50;

            //*****************************
            // 文章作成
            //*****************************
            //文章の内容を作る
            rtxtMemo.SelectionAlignment = HorizontalAlignment.Center;
            // Clear empties the box before SetText appends the lines one by one at the caret.
            rtxtMemo.Clear();
            SetText(MEMO);

            //ハイパーリンクを自動で探し出して関連付ける
            rtxtMemo.DetectUrls = true;

            //表示エリアのサイズを改めて決定
            rtxtMemo.Height = (int)(MEMO.Length * rtxtMemo.Font.Size * 2) + 20;

            //*****************************
            // 「閉じる」ボタン挿入
            //*****************************
            //閉じるボタンを挿入
            btnClose.Top = rtxtMemo.Top + rtxtMemo.Height + 10;
            // The button sits 10 pixels below the memo box. The box height is estimated rather
            // than measured, as lines × font size × 2 + 20; for example, 4 lines at 9 pt give 92
            // pixels, and lines that wrap are not counted.
            btnClose.Left = (this.Width - btnClose.Width) / 2;//☆★左右センタリング★☆

            // Handlers are attached here, and Init runs only from the constructor, so each handler
            // is attached once.
            InitEvent();

            //フォームの高さを作った文章、アイコン分を含めた高さにする
            this.Height = btnClose.Top + btnClose.Height + 50;
        }

        /// <summary>
        /// イベント初期化
        /// </summary>
        private void InitEvent()
        {
            //終了ボタンクリック
            btnClose.Click += new EventHandler(btnClose_Click);

            //ハイパーリンクが押されたら
            rtxtMemo.LinkClicked += new LinkClickedEventHandler(rtxtMemo_LinkClicked);

            //開かれた時
            this.Shown += new EventHandler(fmAbout_Shown);

            //閉じようとした時
            this.FormClosing += new FormClosingEventHandler(fmAbout_FormClosing);
        }

        private void SetTabIndex()
        {
            int i = 0;
            //OK
            btnClose.TabIndex = i++;
        }

        private void Load()
        {

        }

        /// <summary>
        /// 文章の設定
        /// </summary>
        /// <param name="arrMemo"></param>
        private void SetText(string[] arrMemo)
        {

            for (int i = 0; i < arrMemo.Length; i++)
            {
                rtxtMemo.SelectionAlignment = HorizontalAlignment.Center;

                // GetItalicWord strips the tags from str, so the box only ever receives plain
                // text.
                string str = arrMemo[i];

                //イタリック体にする部分を抜き出す
                string[] Italics = GetItalicWord(ref str);

                //一回に追加する
                rtxtMemo.SelectedText = str + "\r\n";

                //イタリックの部位があるなら
                if (Italics.Length != 0)
                {
                    //デフォルトフォントをイタリック体に書き換える
                    for (int j = 0; j < Italics.Length; j++)
                    {
                        //現在の選択位置を記憶
                        int selectionStart = rtxtMemo.SelectionStart;
                        // The selection is saved because Find moves it; it is restored after each
                        // word, so the next SelectedText is appended at the end again.
                        int selectionLength = rtxtMemo.SelectionLength;

                        int searchStart = 0;
                        while (true)
                        {
                            // Find searches the whole box from searchStart, including lines added
                            // earlier, so every occurrence of the word anywhere is italicised. A
                            // successful Find selects the match, and SelectionFont then applies to
                            // that selection.
                            searchStart = rtxtMemo.Find(Italics[j], searchStart, RichTextBoxFinds.None);
                            if (searchStart >= 0)
                            {
                                //初期設定のフォントを取得
                                Font fontDefault = rtxtMemo.SelectionFont;

                                //フォントスタイルを追加
                                Font fontItalic = new Font(fontDefault.FontFamily, fontDefault.Size, fontDefault.Style | FontStyle.Italic);
                                rtxtMemo.SelectionFont = fontItalic;

                                fontDefault.Dispose();
                                fontItalic.Dispose();

                                // Advancing one character past the match start moves the next
                                // search on; without this step Find would keep returning the same
                                // position forever.
                                searchStart++;
                            }
                            else
                            {
                                break;
                            }
                        }

                        //現在の選択位置に戻す
                        rtxtMemo.Select(selectionStart, selectionLength);
                    }
                }
            }
        }

        /// <summary>
        /// イタリック体にする部分を抜き出す
        /// </summary>
        /// <param name="retText"></param>
        /// <returns></returns>
        private string[] GetItalicWord(ref string retText)
        {
            // For example, "<font italic>E. coli</font> data" yields ["E. coli"] and leaves
            // retText as "E. coli data". The lazy .*? stops each match at the first closing tag
            // that follows.
            List<string> Italics = new List<string>();
            Italics.Clear();

            //<font italic>～～～～～</font>で括られている文字を抜き出す
            foreach (System.Text.RegularExpressions.Match match in

                System.Text.RegularExpressions.Regex.Matches(retText,

                "<font\\s+[^>]*italic>(?<italic>.*?)</font>",

                System.Text.RegularExpressions.RegexOptions.IgnoreCase |

                System.Text.RegularExpressions.RegexOptions.Singleline))
            {

                // Only the named group, the text between the tags, is kept.
                Italics.Add(match.Groups["italic"].Value);
            }

            //<>で括られているタグを取り除く
            retText = System.Text.RegularExpressions.Regex.Replace(retText, "<.*?>", string.Empty);

            return Italics.ToArray();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            //OKでフォームを閉じる
            this.DialogResult = DialogResult.OK;
        }

        private void rtxtMemo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            //ハイパーリンクをクリックするとブラウザを起動する
            System.Diagnostics.Process.Start(e.LinkText);
        }
    }
    /***********************************************************/
}
