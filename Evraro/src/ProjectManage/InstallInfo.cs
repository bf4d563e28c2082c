using System;

namespace Evraro.ProjectManage
{
    /// <summary>
    /// 产品安装信息
    /// </summary>
    public class InstallInfo
    {
        /// <summary>
        /// 产品的唯一标识
        /// </summary>
        public string Name { get; private set; }
        public string ProductName { get; set; }
        public string Version { get; set; }
        public string CompanyName { get; set; }
        public string HomeUrl { get; set; }
        public string IconPath { get; set; }
        public string UninstallPath { get; set; }
        /// <summary>
        /// 运行的框架版本
        /// </summary>
        public float NetVer { get; set; }

        public InstallInfo(string name)
        {
            Name = name;
            NetVer = Environment.Version.Major + Environment.Version.Minor / 10F;
        }
    }
}
