namespace Utility
{
    /// <summary>
    /// Message box kinds, valued as the kind numbers of clsCommonUtil.showMsg.
    /// </summary>
    public enum eMsgBox
    {
        MSGBOX_ERROR = 0,
        YESNO_QUESTION = 3,
    }
}
