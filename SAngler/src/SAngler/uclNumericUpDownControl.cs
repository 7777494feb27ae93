/*
 * Shows a decimal value as a row of text boxes: one for the integer part, one holding a dot, and
 * one per fractional digit. Focusing a digit box highlights it, moves the up/down buttons beside
 * it and picks the step for that place. Clicking or holding a button adds or subtracts that step,
 * rounds to m_iDigit places, redraws the boxes and passes the value to the parent's
 * ChangeValueConversionFactor. F2 swaps in a NumericUpDown for direct entry, and Enter or leaving
 * it commits the value. Init must run before anything else, because it builds my_txt, sets
 * UCL_PARENT and attaches every event handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using clsImgAggrPrj;

namespace SAngler
{
    public partial class uclNumericUpDownControl : UserControl
    {
        /// <summary>
        /// Same geometry as the designer's txtNumericBase, which Init hides and replaces with
        /// generated boxes.
        /// </summary>
        const int TXT_NUMERIC_WIDTH = 20;
        const int TXT_NUMERIC_HEIGHT = 21;
        const int TXT_NUMERIC_TOP = 16;

        /// <summary>
        /// The up button spans 0–15, the boxes span 16–37 (16 + 21) and the down button starts at
        /// 38, so the three stack without overlap.
        /// </summary>
        const int BTN_UP_TOP = 0;
        const int BTN_DOWN_TOP = 38;
        const int BTN_UPDOWN_HEIGHT = 15;
        const int BTN_UPDOWN_WIDTH = 20;

        /// <summary>
        /// 38 + 15: the bottom of the down button, which is the control's height outside debug
        /// mode.
        /// </summary>
        const int THIS_HEIGHT = 53;

        /// <summary>
        /// Placeholder shown in the debug labels until a value or step has been set.
        /// </summary>
        const string DEF_STR = "---";

        /// <summary>
        /// Parent that receives ChangeValueConversionFactor after each committed change; it is only
        /// set by Init.
        /// </summary>
        uclAbsPlt UCL_PARENT = null;

        bool m_bDebug = false;


        /// <summary>
        /// Index 0 is the integer part, index 1 the dot, and indexes 2..m_iDigit+1 the fractional
        /// digits in order.
        /// </summary>
        private TextBox[] my_txt = null;

        /// <summary>
        /// Number of fractional digits; sets the box count, the rounding of TargetValue, the
        /// display format and the editor's DecimalPlaces.
        /// </summary>
        private int m_iDigit = -1; //ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½Ü‚Å‚Ìï¿½ï¿½ï¿½

        /// <summary>
        /// Index of the highlighted box, written by SetActiveIndex.
        /// </summary>
        private int m_iActiveIndex = -1; //ï¿½Aï¿½Nï¿½eï¿½Bï¿½uï¿½Åƒtï¿½Hï¿½[ï¿½Jï¿½Xï¿½Lï¿½ï¿½ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X

        /// <summary>
        /// Signed step is applied by the buttons; SetIncrement replaces it on each box focus, and
        /// F2 copies it into ntbEdit.Increment.
        /// </summary>
        private double m_dIncrement = 0.01; //ï¿½ï¿½ï¿½lï¿½Xï¿½Vï¿½ï¿½

        /// <summary>
        /// Current value shown by the boxes; most paths round it to m_iDigit places before storing.
        /// </summary>
        public double TargetValue { get; private set; } //ï¿½^ï¿½[ï¿½Qï¿½bï¿½gï¿½lï¿½iRxï¿½Å‚ÌCCDï¿½Uï¿½ï¿½ï¿½Ê‚Ìï¿½ï¿½Ûï¿½ï¿½j

        /// <summary>
        /// True while the NumericUpDown editor is open; it makes box focus and btnUpDown_setEnable
        /// do nothing and gates ntbEdit_ValueChanged.
        /// </summary>
        private bool m_bEdit = false; //ï¿½ï¿½ï¿½lï¿½Xï¿½Vï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½ï¿½ï¿½òğ‚·‚é‚œ

        /// <summary>
        /// Editor value captured on entry; NaN means no edit session is open. Leave restores it
        /// when the editor holds zero.
        /// </summary>
        private double m_dBeforeEnter = double.NaN; //ï¿½ÒWï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Gï¿½ï¿½ï¿½^ï¿½[ï¿½ï¿½ï¿½sï¿½ï¿½ï¿½È‚|ï¿½ï¿½ï¿½Û‚È‚l

        /// <summary>
        /// Guards MouseDown so a second press is ignored until MouseUp clears it.
        /// </summary>
        private bool m_bBtnPushOn = false;
        /// <summary>
        /// Button the repeat timer keeps clicking while the mouse is held.
        /// </summary>
        private Button m_btnPush = null;
        /// <summary>
        /// Set when a step would land exactly on zero; it blocks further steps and stops the repeat
        /// until MouseUp.
        /// </summary>
        private bool m_bBtnStop = false;

        public uclNumericUpDownControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the repeat timer and drops the references to the boxes and the parent.
        /// </summary>
        ~uclNumericUpDownControl()
        {
            tmBtnPush.Enabled = false;
            my_txt = null;
            UCL_PARENT = null;
            System.GC.Collect();
        }


        /// <summary>
        /// ï¿½ï¿½ï¿½ŒğŠ·ï¿½pï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½É‚ï¿½ï¿½ï¿½
        /// </summary>
        /// <param name="iDigit">ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½Ü‚Å‚Ìï¿½ï¿½ï¿½</param>
        /// <param name="uclParent">ï¿½eï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½</param>
        /// <param name="bDebug">ï¿½fï¿½oï¿½bï¿½Oï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½</param>
        public void Init(int iDigit, uclAbsPlt uclParent, bool bDebug)
        {
            // The designer placeholder box is hidden and disabled; the generated boxes take its
            // place.
            txtNumericBase.Visible = false;
            txtNumericBase.Enabled = false;
            m_iDigit = iDigit;
            m_bDebug = bDebug;
            UCL_PARENT = uclParent;

            int iLeft = 0;
            // Integer box plus dot box plus one per digit, e.g. m_iDigit = 3 gives 5 boxes.
            int iTextBoxCount = iDigit + 2;

            bool bTab = true;
            bool bFix = true;
            my_txt = new TextBox[iTextBoxCount];
            for (int i = 0; i < iTextBoxCount; i++)
            {
                int iNameId = i + 1;
                my_txt[i] = new TextBox();
                my_txt[i].Name = "txtNumeric" + iNameId.ToString();

                // The integer box is 50 wide and right-aligned; every other box is 20 wide and
                // centred to hold one character.
                if (i == 0)
                {
                    my_txt[i].Width = 50;
                    my_txt[i].TextAlign = HorizontalAlignment.Right;
                }
                else
                {
                    my_txt[i].Width = TXT_NUMERIC_WIDTH;
                    my_txt[i].TextAlign = HorizontalAlignment.Center;
                }
                // The dot box is disabled and left out of the tab order so focus never lands on
                // it; the flags are reset on every pass so only index 1 is affected.
                if (i == 1)//ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½ï¿½ï¿½ï¿½txtNumeric2ï¿½í·İ½ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½1
                {
                    bTab = false;
                    bFix = false;
                }
                else
                {
                    bTab = true;
                    bFix = true;
                }
                my_txt[i].Height = TXT_NUMERIC_HEIGHT;
                // GetTxtLeft reads my_txt[0].Width, so box 0 must be created and sized before any
                // later box is positioned.
                my_txt[i].Location = new Point(GetTxtLeft(i), TXT_NUMERIC_TOP);
                my_txt[i].Font = new Font("MS UI Gothic", 10, FontStyle.Bold);
                my_txt[i].BackColor = Color.White;
                my_txt[i].ReadOnly = true;
                my_txt[i].Enabled = bFix;
                my_txt[i].TabStop = bTab;
                my_txt[i].BorderStyle = BorderStyle.FixedSingle;
                // Running total width, e.g. m_iDigit = 3 gives 50 + 4 × 20 = 130, later used as
                // the control and editor width.
                iLeft += my_txt[i].Width;
                this.Controls.Add(my_txt[i]);
            }

            //ï¿½{ï¿½ï¿½ï¿½ï¿½ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½ÌƒTï¿½Cï¿½Y
            int iControlHeight = THIS_HEIGHT;
            // Debug mode adds 30 so the labels at tops 56 and 68 fit below the buttons.
            this.Height = THIS_HEIGHT;
            if (m_bDebug)//ï¿½fï¿½oï¿½bï¿½Oï¿½ï¿½Ëï¿½ï¿½ï¿½
            {
                iControlHeight += 30;
            }
            this.Height = iControlHeight;
            this.Width = iLeft;

            //ï¿½ã‰º‚P,-ï¿½kï¿½ï¿½ï¿½bï¿½`
            btnUpDown_setLeft(0);
            btnUp.Top = BTN_UP_TOP;
            btnUp.Width = BTN_UPDOWN_WIDTH;
            btnUp.Height = BTN_UPDOWN_HEIGHT;

            btnDown.Top = BTN_DOWN_TOP;
            btnDown.Width = BTN_UPDOWN_WIDTH;
            btnDown.Height = BTN_UPDOWN_HEIGHT;
            // Buttons stay hidden until a digit box gets focus.
            btnUpDown_setEnable(false);

            //ï¿½ï¿½ï¿½pï¿½ï¿½ï¿½xï¿½ï¿½
            lblIncrement.Font = new Font("MS UI Gothic", 9);
            lblIncrement.Top = 56;
            // Debug labels start with the placeholder text and are only visible when bDebug is
            // set.
            lblIncrement_setText(true);
            lblIncrement.Visible = m_bDebug;

            //ï¿½^ï¿½[ï¿½Qï¿½bï¿½^ï¿½lï¿½ï¿½ï¿½xï¿½ï¿½
            lblTargetValue.Font = new Font("MS UI Gothic", 9);
            lblTargetValue.Top = 68;
            lblTargetValue_setText(true);
            lblTargetValue.Visible = m_bDebug;

            //ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½xï¿½ï¿½
            lblDigit.Font = new Font("MS UI Gothic", 9);
            lblDigit.Top = 56;
            lblDigit.Left = 150;
            lblDigit.Text = "Digit: " + m_iDigit.ToString();
            lblDigit.Visible = m_bDebug;

            //ï¿½Ò‚ï¿½ï¿½ï¿½ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½
            ntbEdit.DecimalPlaces = m_iDigit;
            // The range is left open so any value the boxes can show can be edited; the editor
            // lies over the boxes at the same top and width, hidden until F2.
            ntbEdit.Maximum = decimal.MaxValue;
            ntbEdit.Minimum = decimal.MinValue;
            ntbEdit.Increment = (decimal)m_dIncrement;
            ntbEdit.Height = TXT_NUMERIC_HEIGHT;
            ntbEdit.Width = iLeft;
            ntbEdit.Top = TXT_NUMERIC_TOP;
            ntbEdit.Left = 0;
            ntbEdit.TextAlign = HorizontalAlignment.Right;
            ntbEdit.Font = new Font("MS UI Gothic", 10);
            ntbEdit.Visible = false;
            ntbEdit.Enabled = false;

            //ï¿½{ï¿½^ï¿½ï¿½ï¿½^ï¿½Cï¿½}ï¿½[
            tmBtnPush.Interval = 500;
            // While a button is held, a step repeats every 500 ms.
            tmBtnPush.Enabled = false;

            // These depend on my_txt already existing, so they must come after the box loop.
            SetTabIndex();
            SetControlZOrder();
            InitEvent();
        }

        /// <summary>
        /// TabIndexï¿½Zï¿½bï¿½g
        /// </summary>
        private void SetTabIndex()
        {
            // Tab order runs through the boxes left to right, then the editor, then the up and
            // down buttons.
            int iCount = 0;
            for (int i = 0; i < my_txt.Length; i++)
            {
                my_txt[i].TabIndex = iCount++;
            }
            ntbEdit.TabIndex = iCount++;
            btnUp.TabIndex = iCount++;
            btnDown.TabIndex = iCount++;
        }

        /// <summary>
        /// ZOrderï¿½Zï¿½bï¿½g
        /// </summary>
        private void SetControlZOrder()
        {
            // Keeps the editor above the boxes so it covers them when shown.
            ntbEdit.BringToFront();
        }

        /// <summary>
        /// ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Ìƒ}ï¿½[ï¿½Nï¿½ï¿½ÏX
        /// </summary>
        /// <param name="bEdit">ï¿½ÒWï¿½ï¿½ ï¿½Â‚ï¿½:true ï¿½sï¿½Â‚ï¿½:false</param>
        private void SetControlMode(bool bEdit)
        {
            // Editing shows the editor and hides the buttons; the boxes stay visible but disabled,
            // so their Enter handler cannot fire during an edit.
            ntbEdit.Enabled = bEdit;
            ntbEdit.Visible = bEdit;

            btnUp.Enabled = !bEdit;
            btnUp.Visible = !bEdit;

            btnDown.Enabled = !bEdit;
            btnDown.Visible = !bEdit;

            for (int i = 0; i < my_txt.Length; i++)
            {
                my_txt[i].Enabled = !bEdit;
            }
        }

        /// <summary>
        /// ï¿½Cï¿½xï¿½ï¿½ï¿½gï¿½Ì‰ï¿½ï¿½ï¿½ï¿½ï¿½
        /// </summary>
        private void InitEvent()
        {
            //ï¿½ã‰ºƒ{ï¿½^ï¿½ï¿½pï¿½Cï¿½xï¿½ï¿½ï¿½g
            btnUp.MouseDown += new MouseEventHandler(btnUpDown_MouseDown);
            btnUp.MouseUp += new MouseEventHandler(btnUpDown_MouseUp);

            btnDown.MouseDown += new MouseEventHandler(btnUpDown_MouseDown);
            btnDown.MouseUp += new MouseEventHandler(btnUpDown_MouseUp);


            //txtNumeric_*[]ï¿½Cï¿½xï¿½ï¿½ï¿½g
            for (int i = 0; i < my_txt.Length; i++)
            {
                my_txt[i].Enter += new EventHandler(txtNumeric_Enter);
                my_txt[i].Leave += new EventHandler(txtNumeric_Leave);
                my_txt[i].PreviewKeyDown += new PreviewKeyDownEventHandler(txtNumeric_PreviewKeyDown);
            }

            //ï¿½Ò‚ï¿½ï¿½ï¿½ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Cï¿½xï¿½ï¿½ï¿½g
            ntbEdit.Enter += new EventHandler(ntbEdit_Enter);
            ntbEdit.Leave += new EventHandler(ntbEdit_Leave);
            ntbEdit.ValueChanged += new EventHandler(ntbEdit_ValueChanged);
            ntbEdit.KeyUp += new KeyEventHandler(ntbEdit_KeyUp);

            //ï¿½{ï¿½^ï¿½ï¿½ï¿½p
            tmBtnPush.Tick += tmBtnPush_Tick;
        }

        /// <summary>
        /// ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½çƒRï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Ì~ï¿½Xï¿½Å‚Ìï¿½ï¿½ï¿½ï¿½Êu
        /// </summary>
        /// <param name="iIndex">ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X ï¿½ï¿½ï¿½ï¿½</param>
        /// <returns>ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Ìï¿½ï¿½ï¿½ï¿½Êu</returns>
        private int GetTxtLeft(int iIndex)
        {
            // Integer box at 0; box i sits after it at 20 per box, e.g. index 3 gives 50 + 20 × 2
            // = 90.
            int iLeft = 0;
            if (iIndex == 0)
            {
                iLeft = 0;
            }
            else
            {
                //ï¿½æ“ªï¿½ï¿½TextBoxï¿½ï¿½ï¿½ï¿½ï¿½Tï¿½Cï¿½Yï¿½Å‹ßidigitï¿½Ü‚Å‚Ì‚İj
                iLeft = my_txt[0].Width + (TXT_NUMERIC_WIDTH * (iIndex - 1));
            }
            return iLeft;
        }

        /// <summary>
        /// ï¿½wï¿½ï¿½ï¿½TextBoxï¿½ÌƒCï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½æ“¾
        /// </summary>
        /// <param name="txt">ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½</param>
        /// <returns>ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X</returns>
        private int GetIndexTxtNumeric(TextBox txt)
        {
            int iIndex = -1;
            // Names are "txtNumeric" plus a 1-based number, so "txtNumeric3" gives index 2; a name
            // that does not parse gives -1.
            if (!int.TryParse(txt.Name.Replace("txtNumeric", ""), out iIndex))
            {
                iIndex = -1;
            }
            else
            {
                //ï¿½ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ 0 ï¿½ï¿½ï¿½ï¿½Jï¿½nï¿½ÉˆÏXï¿½i -1 ï¿½ï¿½ï¿½ï¿½j
                iIndex -= 1;
            }
            return iIndex;
        }

        /// <summary>
        /// ï¿½lï¿½Xï¿½Vï¿½ï¿½Ú•ÏXï¿½i1 ï¿½^ï¿½[ï¿½Qï¿½bï¿½gï¿½lï¿½ï¿½+ï¿½|-ï¿½j
        /// </summary>
        /// <param name="iIndex">ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X</param>
        private void SetIncrement(int iIndex)
        {
            // Box 2 is the first decimal place: index 2 gives 1/10^1 = 0.1 and index 4 gives
            // 0.001. The integer box steps by 1 and the dot box by 0.
            switch (iIndex)
            {
                case 0://ï¿½æ“ªï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X
                    m_dIncrement = 1;
                    break;
                case 1://ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X 1 ï¿½i.ï¿½j
                    m_dIncrement = 0; //ï¿½ï¿½ï¿½Ìtï¿½iï¿½É‚È‚Ü‚ï¿½È‚|ï¿½ï¿½ï¿½Ì‚Å‚È‚j
                    break;
                default://ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X 2.. ï¿½iï¿½ï¿½ï¿½ï¿½ï¿½j
                    m_dIncrement = 1 / Math.Pow(10, iIndex - 1);
                    break;
            }
            lblIncrement_setText(false);
        }

        public void SetTargetValue(double dValue)
        {
            // Rounds to m_iDigit places before storing, so the boxes and the labels show the same
            // digits.
            TargetValue = Math.Round(dValue, m_iDigit);
            SetValueTxtNumeric(TargetValue);
            lblTargetValue_setText(false);
        }

        /// <summary>
        /// TargetValueï¿½ï¿½ï¿½ï¿½ï¿½ÉŒï¿½ï¿½İ‚ï¿½ï¿½ï¿½ï¿½lï¿½ï¿½TextBoxï¿½É”ï¿½ï¿½f
        /// Digitï¿½ï¿½ï¿½rï¿½ï¿½ï¿½ÄAï¿½ï¿½ï¿½è”²ï¿½ï¿½ï¿½ï¿½ï¿½
        /// </summary>
        /// <param name="dValue">TargetValue</param>
        private void SetValueTxtNumeric(double dValue)
        {
            // The cast truncates toward zero, so -0.25 gives 0 and loses its sign; the "-" is
            // added back only in that case.
            int iValue_int = (int)dValue;
            string strValue_double = dValue.ToString(clsCommonUtil.getFormatToString(m_iDigit));
            string strPlus = "";
            if ((dValue < 0) && iValue_int == 0)
            {
                strPlus = "-";
            }
            my_txt[0].Text = strPlus + iValue_int.ToString();
            my_txt[1].Text = ".";
            // The fractional boxes take the characters after the dot in the formatted string, e.g.
            // 12.345 with 3 digits fills boxes 2–4 with "3", "4", "5".
            int iIndex = strValue_double.IndexOf(".") + 1;
            int iIndexCount = 0;
            for (int i = iIndex; i < strValue_double.Length; i++)
            {
                string str = strValue_double.Substring(i, 1);
                my_txt[2 + iIndexCount].Text = str;
                iIndexCount++;
            }
        }

        /// <summary>
        /// ï¿½Aï¿½Nï¿½eï¿½Bï¿½uï¿½ÌƒCï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½İ’ï¿½
        /// </summary>
        /// <param name="iIndex">ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X</param>
        private void SetActiveIndex(int iIndex)
        {
            // Highlights exactly one box: all are reset to white, then the chosen one is coloured,
            // inside clsGuiUtil.BeginUpdate/EndUpdate.
            m_iActiveIndex = iIndex;
            clsGuiUtil.BeginUpdate(this);

            for (int i = 0; i < my_txt.Length; i++)
            {
                my_txt[i].BackColor = Color.White;
            }
            my_txt[iIndex].BackColor = Color.PaleTurquoise;

            clsGuiUtil.EndUpdate(this);
        }

        /// <summary>
        /// ï¿½tï¿½Hï¿½[ï¿½Jï¿½X ï¿½ï¿½ï¿½ï¿½
        /// </summary>
        private void txtNumeric_Enter(object sender, EventArgs e)
        {
            //ï¿½Ò‚ï¿½ï¿½Í’ï¿½ï¿½fï¿½ï¿½Ô””ï¿½
            if (!m_bEdit)
            {
                // btnUpDown_setLeft hides the buttons for indexes 0 and 1, then
                // btnUpDown_setEnable(true) shows them again for any index but the dot, so the
                // integer box also gets buttons.
                int iId = GetIndexTxtNumeric((TextBox)sender);
                SetActiveIndex(iId);
                btnUpDown_setLeft(iId);
                if (iId == 1) //ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½ï¿½ï¿½ï¿½txtNumeric2ï¿½idigit1ï¿½Í–ï¿½ï¿½ï¿½ Oï¿½ï¿½ï¿½j
                {
                    btnUpDown_setEnable(false);
                }
                else
                {
                    btnUpDown_setEnable(true);
                }
                SetIncrement(iId);
            }
        }

        /// <summary>
        /// ï¿½tï¿½Hï¿½[ï¿½Jï¿½X ï¿½ï¿½ï¿½ê‚½ï¿½Æ‚ï¿½
        /// </summary>
        private void txtNumeric_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ï¿½ï¿½ï¿½Ò—pï¿½Cï¿½xï¿½ï¿½ï¿½g
        /// </summary>
        private void txtNumeric_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // F2 opens the editor from any box with the current step; ValueChanged is detached
            // while the editor is seeded so seeding does not run the live-update handler.
            if (e.KeyCode.Equals(Keys.F2))
            {
                clsGuiUtil.BeginUpdate(this);
                m_bEdit = true;
                SetControlMode(m_bEdit);
                ntbEdit.Increment = (decimal)m_dIncrement;
                ntbEdit.ValueChanged -= ntbEdit_ValueChanged;
                ntbEdit.Value = (decimal)TargetValue;
                ntbEdit.ValueChanged += ntbEdit_ValueChanged;
                clsGuiUtil.EndUpdate(this);
                ntbEdit.Focus();
            }
        }

        /// <summary>
        /// ntb ï¿½tï¿½Hï¿½[ï¿½Jï¿½X ï¿½ï¿½ï¿½ï¿½
        /// </summary>
        private void ntbEdit_Enter(object sender, EventArgs e)
        {
            // Records the value at entry, used by Leave and ValueChanged.
            clsGuiUtil.control_Enter(sender, e);
            m_dBeforeEnter = (double)ntbEdit.Value;
        }

        /// <summary>
        /// ntb ï¿½tï¿½Hï¿½[ï¿½Jï¿½X ï¿½ï¿½ï¿½ê‚½
        /// </summary>
        private void ntbEdit_Leave(object sender, EventArgs e)
        {
            // A zero left in the editor is replaced by the value recorded at entry, matching the
            // button rule that refuses zero; then the editor closes, the boxes redraw and the
            // parent is told.
            clsGuiUtil.ntb_Leave(sender, e);
            double dValue = (double)ntbEdit.Value;
            if (dValue == 0 && !double.IsNaN(m_dBeforeEnter))
            {
                ntbEdit.ValueChanged -= ntbEdit_ValueChanged;
                ntbEdit.Value = (decimal)m_dBeforeEnter;
                ntbEdit.ValueChanged += ntbEdit_ValueChanged;
            }
            m_dBeforeEnter = double.NaN;
            m_bEdit = false;
            SetControlMode(m_bEdit);

            dValue = (double)ntbEdit.Value;
            TargetValue = dValue;
            SetValueTxtNumeric(TargetValue);
            lblTargetValue_setText(false);

            UCL_PARENT.ChangeValueConversionFactor(TargetValue);
        }

        /// <summary>
        /// ntb ï¿½lï¿½ï¿½ï¿½ÏX ï¿½ï¿½ï¿½ï¿½
        /// </summary>
        private void ntbEdit_ValueChanged(object sender, EventArgs e)
        {
            // Only while editing, and only when the value differs from the one at entry, do the
            // boxes beneath track the editor live, rounded to m_iDigit.
            if (m_bEdit)
            {
                double dValue = (double)ntbEdit.Value;
                if (m_dBeforeEnter != dValue)
                {
                    TargetValue = Math.Round(dValue, m_iDigit);
                    SetValueTxtNumeric(TargetValue);
                }
            }
        }

        private void ntbEdit_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter commits by running the same code as leaving the editor.
            if (e.KeyCode.Equals(Keys.Enter))
            {
                ntbEdit_Leave(sender, null);
            }
        }

        /// <summary>
        /// ï¿½ã‰ºƒ{ï¿½^ï¿½ï¿½ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½P,-ï¿½jï¿½È‚Ç‚Ìİ’ï¿½
        /// </summary>
        /// <param name="bEnable">ï¿½Â‚ï¿½ï¿½Å‚ï¿½ï¿½é‚©ï¿½ï¿½ï¿½é‚©</param>
        private void btnUpDown_setEnable(bool bEnable)
        {
            // While the editor is open the buttons stay as SetControlMode left them.
            if (!m_bEdit)
            {
                btnUp.Visible = bEnable;
                btnUp.Enabled = bEnable;
                btnDown.Visible = bEnable;
                btnDown.Enabled = bEnable;
            }
        }

        /// <summary>
        /// ï¿½ã‰ºƒ{ï¿½^ï¿½ï¿½ï¿½Rï¿½ï¿½ï¿½gï¿½ï¿½ï¿½[ï¿½ï¿½ï¿½Ìˆï¿½ï¿½vï¿½ÌˆÊ’uï¿½ï¿½~ï¿½Xï¿½Ê’uï¿½Ö‚ÌƒZï¿½bï¿½g
        /// </summary>
        /// <param name="iIndex">ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½X</param>
        private void btnUpDown_setLeft(int iIndex)
        {
            clsGuiUtil.BeginUpdate(this);

            //ï¿½æ“ªÊ’uï¿½Íİ’ï¿½Iï¿½jï¿½ï¿½idigitï¿½Ü‚Å‚Ìï¿½ï¿½ï¿½ï¿½j
            int iLeft = GetTxtLeft(iIndex);
            // For the integer box the buttons sit inside its right edge: 50 − 20 = 30.
            if (iIndex == 0)
            {
                iLeft = my_txt[0].Width - BTN_UPDOWN_WIDTH;
            }

            bool bEnable = false;
            btnUp.Left = iLeft;
            btnDown.Left = iLeft;
            // Here only fractional boxes (index 2 and up) show buttons; txtNumeric_Enter may then
            // widen this.
            if (iIndex > 1) //ï¿½Cï¿½ï¿½ï¿½fï¿½bï¿½Nï¿½Xï¿½ï¿½ï¿½ï¿½txtNumeric2idigit1ï¿½Í–ï¿½ï¿½ï¿½.ï¿½ï¿½ÌˆÊ’uï¿½É‚Í’uï¿½ï¿½ï¿½È‚ï¿½j
            {
                bEnable = true;
            }
            btnUp.Visible = bEnable;
            btnUp.Enabled = bEnable;
            btnDown.Visible = bEnable;
            btnDown.Enabled = bEnable;
            clsGuiUtil.EndUpdate(this);
        }

        /// <summary>
        /// Runs for a press and for each timer tick; once the stop flag is set, no further step
        /// happens until MouseUp clears it.
        /// </summary>
        private void btnUpDown_Click(object sender)
        {
            if (m_bBtnStop)
            {
                return;
            }
            Button btn = (Button)sender;

            double dIncrement = m_dIncrement;
            // Which button was pressed is read from its name: "btnDown" subtracts the step, any
            // other adds it.
            if (btn.Name.Equals("btnDown"))
            {
                dIncrement *= -1;
            }

            double dValue = TargetValue + dIncrement;
            // A result of exactly zero is refused and sets the stop flag, e.g. 0.01 with step 0.01
            // on Down leaves the value at 0.01 and ends the repeat.
            if (dValue != 0)
            {
                TargetValue = dValue;
                TargetValue = Math.Round(TargetValue, m_iDigit);
                SetValueTxtNumeric(TargetValue);
                lblTargetValue_setText(false);

                UCL_PARENT.ChangeValueConversionFactor(TargetValue);
                btnUpDownStop_Set(false);
            }
            else
            {
                btnUpDownStop_Set(true);
            }
        }

        /// <summary>
        /// A press applies one step at once, waits 100 ms, then starts the repeat timer unless that
        /// step hit zero.
        /// </summary>
        private void btnUpDown_MouseDown(object sender, MouseEventArgs e )
        {
            if (m_bBtnPushOn)
            {
                return;
            }

            m_bBtnPushOn = true;
            m_btnPush = (Button)sender;
            btnUpDown_Click(sender);
            System.Threading.Thread.Sleep(100);
            if (!m_bBtnStop)
            {
                tmBtnPush.Enabled = true;
                tmBtnPush.Start();
            }
        }

        /// <summary>
        /// Release clears the held button and the stop flag so the next press can step again.
        /// </summary>
        private void btnUpDown_MouseUp(object sender, MouseEventArgs e)
        {
            tmBtnPush_Stop();
            m_bBtnPushOn = false;
            m_btnPush = null;
            btnUpDownStop_Set(false);
        }

        private void btnUpDownStop_Set(bool bFlg)
        {
            // Setting the flag also stops the timer at once; clearing it does not restart the
            // timer.
            m_bBtnStop = bFlg;
            if (m_bBtnStop)
            {
                tmBtnPush_Stop();
            }
        }

        /// <summary>
        /// Debug text for the step, e.g. "Inc: 0.01".
        /// </summary>
        private void lblIncrement_setText(bool bDef)
        {
            string strText = "Inc: ";
            if (bDef)
            {
                strText += DEF_STR;
            }
            else
            {
                strText += m_dIncrement.ToString();
            }
            lblIncrement.Text = strText;
        }

        /// <summary>
        /// Debug text for the value, formatted with the same m_iDigit format as the boxes.
        /// </summary>
        private void lblTargetValue_setText(bool bDef)
        {
            string strText = "Value: ";
            if (bDef)
            {
                strText += DEF_STR;
            }
            else
            {
                strText += TargetValue.ToString(clsCommonUtil.getFormatToString(m_iDigit));
            }
            lblTargetValue.Text = strText;
        }

        private void tmBtnPush_Stop()
        {
            tmBtnPush.Stop();
            tmBtnPush.Enabled = false;
        }

        /// <summary>
        /// Each tick repeats the step with the held button, or stops the timer if a step has hit
        /// zero.
        /// </summary>
        private void tmBtnPush_Tick(object sender, EventArgs e)
        {
            if (m_bBtnStop)
            {
                tmBtnPush_Stop();
                return;
            }
            btnUpDown_Click(m_btnPush);
        }
    }
}
