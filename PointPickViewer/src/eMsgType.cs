namespace PointPickViewer
{
    /// <summary>
    /// Message kinds for clsCommonUtil.showMsg, valued as its kind numbers (0 OK, 3 YesNo).
    /// </summary>
    public enum eMsgType
    {
        YesNo = 3,
    }

    /// <summary>
    /// Message kinds for clsCommonUtil.showMsg, valued as its kind numbers.
    /// </summary>
    public enum enkMessage
    {
        MESSAGE_ERROR = 0,
    }
}
