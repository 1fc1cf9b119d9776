using System;
using System.Linq;

namespace Brisalor.OTA
{
    /// <summary>
    /// 检查升级输入实体
    /// </summary>
    /// <remarks>
    ///  先判断本地是否已经有最新的一个APK版本，没有再走热更新，如果热更新下线
    ///  有最新的一个APK版本，则提示更新APK
    ///  热更新文件限制不超过20M，发布APP APK包文件限制为1G
    ///  优先从缓存目录读取热更新ZIP包，然后从本地目录获取补丁的 ZIP 包
    /// 可以是 RN 的业务代码、本地的一些配置文件等所有文件。 
    /// </remarks>
    public class CheckUpgradeInputModel
    {
        public CheckUpgradeInputModel()
        {
                
        }
        public CheckUpgradeInputModel(string version, string bundleID, string deviceSeqNo)
        {
            string[] versionParts = version.Split('.');

            if (versionParts.Length >= 4)
            {

                VersionName = string.Join(".", versionParts, 0, versionParts.Length - 1); // 获取除最后一个外的子字符串拼接成版本号
                // int.Parse throws FormatException when the last part is not a whole number, e.g.
                // "1.2.3.beta".
                VersionCode = int.Parse(versionParts[versionParts.Length - 1]); // 获取最后一个子字符串并转换为整数
            }
            BundleID = bundleID;
            DeviceSeqNo = deviceSeqNo;
        }

        /// <summary>
        /// 基于 VersionCode VersionName 判断是否有更新 。
        /// 强制小于 老版本的更新操作
        /// </summary>
        public string VersionName { get; set; }
        /// <summary>
        /// 基于 VersionCode VersionName 判断是否有更新 。强制小于 老版本的更新操作。
        /// </summary>
        public int VersionCode { get; set; }
        /// <summary>
        /// app标识
        /// </summary>
        public string BundleID { get; set; }
        /// <summary>
        /// 设备唯一序列码
        /// </summary>
        public string DeviceSeqNo { get; set; }


    }
}
