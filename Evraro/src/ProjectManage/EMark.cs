using Ax.Net;

namespace Evraro.ProjectManage
{
    /// <summary>
    /// 系统数据包标记（小于30）
    /// </summary>
    public enum EMark : byte
    {
        InstInfo = 3,
        UpdateDesc = 4,
        FileData = 5,
        ProductVer = 6,
        GetServerList = 7,
        Uploadin = 8,
        UploadinAndEnd = 9,
        UploadinAndEnd_Yes = 10,
        UploadEnd = 12,
        Reboot = 13,
        SetCount = 14
    }

    public delegate void SynchroFulfillEventHandler(bool material);
    public delegate void ProgressChangedEventHandler(int index, int sum);
    public delegate void SynchroFileEventHandler(string file);
    public delegate void RebootEventHandler();
    public delegate void ReceiveEventHandler(WorkBase work, ReceiveData e);
}
