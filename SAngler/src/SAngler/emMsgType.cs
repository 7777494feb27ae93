namespace SAngler
{
    /// <summary>
    /// Message kinds for clsCommonUtil.showMsg, valued as its kind numbers (0 OK, 3 YesNo,
    /// 5 YesNo with No as the default button).
    /// </summary>
    public enum emMsgType
    {
        Info = 0,
        Error = 0,
        WARN = 0,
        YESNO = 3,
        YesNoNoFocus = 5,
    }

    /// <summary>
    /// Buttons for clsCommonUtil.showMsg, valued as its kind numbers.
    /// </summary>
    public enum emMessageBoxButton
    {
        OK = 0,
        YesNo = 3,
    }

    /// <summary>
    /// Message kinds for clsCommonUtil.showMsg, valued as its kind numbers.
    /// </summary>
    public enum messageKind
    {
        Information = 0,
    }

    /// <summary>
    /// Constants shared by the controls.
    /// </summary>
    public static class clsConst
    {
        /// <summary>
        /// Message buttons for clsCommonUtil.showMsg, valued as its kind numbers.
        /// </summary>
        public enum emMsgFlg
        {
            DEFAULT = 0,
            OKCANCEL = 1,
        }
    }
}
