using System.IO;

namespace Evraro.ProjectManage
{
    /// <summary>
    /// 嵌入的资源
    /// </summary>
    public class Embeded
    {
        /// <summary>
        /// 升级启动器（URunApp.exe）
        /// </summary>
        public static byte[] URunApp
        {
            get
            {
                using (Stream stream = typeof(Embeded).Assembly.GetManifestResourceStream("URunApp.exe"))
                {
                    MemoryStream ms = new MemoryStream();
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }
    }
}
