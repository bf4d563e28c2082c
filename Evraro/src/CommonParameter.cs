namespace Evraro
{
    /// <summary>
    /// 公共参数
    /// </summary>
    public class CommonParameter
    {
        /// <summary>
        /// 发给无人值守窗口的动作
        /// </summary>
        public enum WINMESSACTION
        {
            ACTION_GO,
            ACTION_SUCCESSGO
        }
    }
}
