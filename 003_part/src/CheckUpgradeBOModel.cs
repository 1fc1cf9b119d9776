/*
 * Holds the upgrade-check request body. The constructor copies version, bundle and device fields
 * from CheckUpgradeInputModel, and OTAServices serializes the result with JsonTextSerializer, so
 * these property names as written become the JSON keys.
 */
namespace Brisalor.OTA
{
    /// <summary>
    /// 检查升级的接口实体
    /// </summary>
    public class CheckUpgradeBOModel
    {
        /// <summary>
        /// 无参构造函数
        /// </summary>
        public CheckUpgradeBOModel()
        {
                
        }

        /// <summary>
        /// 使用自定义item初始化检查升级IM
        /// </summary>
        /// <param name="checkUpgradeIM"></param>
        public CheckUpgradeBOModel(CheckUpgradeInputModel checkUpgradeIM)
        {
            // If the input version string had fewer than four dot-separated parts, VersionName
            // arrives null and VersionCode 0, and both are sent that way.
            versionName = checkUpgradeIM.VersionName;
            versionCode = checkUpgradeIM.VersionCode;
            // Empty strings rather than null make these keys go out as "".
            familyName = string.Empty;
            modelName = string.Empty;
            bundleID = checkUpgradeIM.BundleID;
            deviceSeqNo = checkUpgradeIM.DeviceSeqNo;
            functionRecord = string.Empty;
        }

        public string versionName { get; set; }

        public int versionCode { get; set; }

        public string familyName { get; set; }

        public string modelName { get; set; }

        public string bundleID { get; set; }

        public string deviceSeqNo {  get; set; }

        public string functionRecord { get; set; }

    }


}
