using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Evraro.ProjectManage
{
    /// <summary>
    /// 产品注册与快捷方式
    /// </summary>
    public class Deploy
    {
        private const string UninstallKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";

        /// <summary>
        /// 在当前用户的卸载列表中注册产品
        /// </summary>
        public static void RegisterProduct(InstallInfo info)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(UninstallKey + info.Name))
            {
                key.SetValue("DisplayName", info.ProductName ?? string.Empty);
                key.SetValue("DisplayVersion", info.Version ?? string.Empty);
                key.SetValue("Publisher", info.CompanyName ?? string.Empty);
                key.SetValue("URLInfoAbout", info.HomeUrl ?? string.Empty);
                key.SetValue("DisplayIcon", info.IconPath ?? string.Empty);
                key.SetValue("UninstallString", info.UninstallPath ?? string.Empty);
            }
        }

        /// <summary>
        /// 读取已注册的产品信息，未注册时不改变
        /// </summary>
        public static void GetInstallInfo(InstallInfo info)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(UninstallKey + info.Name))
            {
                if (key == null) return;
                info.ProductName = (string)key.GetValue("DisplayName", info.ProductName);
                info.Version = (string)key.GetValue("DisplayVersion", info.Version);
                info.CompanyName = (string)key.GetValue("Publisher", info.CompanyName);
                info.HomeUrl = (string)key.GetValue("URLInfoAbout", info.HomeUrl);
                info.IconPath = (string)key.GetValue("DisplayIcon", info.IconPath);
                info.UninstallPath = (string)key.GetValue("UninstallString", info.UninstallPath);
            }
        }

        /// <summary>
        /// 反注册产品
        /// </summary>
        public static void UnregisterProduct(string name)
        {
            Registry.CurrentUser.DeleteSubKeyTree(UninstallKey + name, false);
        }

        /// <summary>
        /// 为目标文件创建快捷方式(.lnk)
        /// </summary>
        /// <param name="fileName">目标文件</param>
        /// <param name="arguments">命令行参数</param>
        /// <param name="iconPath">图标文件</param>
        /// <param name="iconIndex">图标序号</param>
        /// <param name="linkFiles">快捷方式路径（不含扩展名）</param>
        public static void CreateLink(string fileName, string arguments, string iconPath, int iconIndex, params string[] linkFiles)
        {
            byte[] link = ShellLink(fileName, arguments, iconPath, iconIndex);
            foreach (string linkFile in linkFiles)
            {
                string path = linkFile.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase) ? linkFile : linkFile + ".lnk";
                string dir = GetFolder(path);
                if (dir.Length > 0 && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
                File.WriteAllBytes(path, link);
            }
        }

        /// <summary>
        /// Shell Link格式：文件头、LinkInfo（本地路径）、Unicode字符串（工作目录、参数、图标）
        /// </summary>
        private static byte[] ShellLink(string fileName, string arguments, string iconPath, int iconIndex)
        {
            const int HasLinkInfo = 0x2, HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
            int flags = HasLinkInfo | HasWorkingDir | IsUnicode;
            if (!string.IsNullOrEmpty(arguments)) flags |= HasArguments;
            if (!string.IsNullOrEmpty(iconPath)) flags |= HasIconLocation;

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0x4C);
            w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
            w.Write(flags);
            w.Write(0x20);              // FILE_ATTRIBUTE_ARCHIVE
            w.Write(new byte[24]);      // 创建、访问、修改时间
            w.Write(0);                 // 文件大小
            w.Write(iconIndex);
            w.Write(1);                 // SW_SHOWNORMAL
            w.Write(new byte[12]);      // 热键及保留

            byte[] basePath = Encoding.Default.GetBytes(fileName + "\0");
            const int headerSize = 0x1C, volumeIdSize = 0x11;
            w.Write(headerSize + volumeIdSize + basePath.Length + 1);
            w.Write(headerSize);
            w.Write(1);                 // VolumeIDAndLocalBasePath
            w.Write(headerSize);
            w.Write(headerSize + volumeIdSize);
            w.Write(0);
            w.Write(headerSize + volumeIdSize + basePath.Length);
            w.Write(volumeIdSize);
            w.Write(3);                 // DRIVE_FIXED
            w.Write(0);
            w.Write(0x10);
            w.Write((byte)0);
            w.Write(basePath);
            w.Write((byte)0);

            WriteString(w, GetFolder(fileName));
            if ((flags & HasArguments) != 0) WriteString(w, arguments);
            if ((flags & HasIconLocation) != 0) WriteString(w, iconPath);
            w.Write(0);                 // TerminalBlock
            return ms.ToArray();
        }

        /// <summary>
        /// 路径所在的文件夹（\ 与 / 均为分隔符）
        /// </summary>
        private static string GetFolder(string path)
        {
            int k = path.LastIndexOfAny(new char[] { '\\', '/' });
            return k > 0 ? path.Substring(0, k) : string.Empty;
        }

        private static void WriteString(BinaryWriter w, string value)
        {
            w.Write((ushort)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
