/*
 * Exposes the two OTA operations. CheckForUpgrade turns the input model into a
 * CheckUpgradeBOModel, posts it as JSON to the configured host and wraps the reply's data in a
 * ServiceResult. DownLoad hands a URL and a folder to HttpHelper's streaming download.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Brisalor.OTA
{
    /// <summary>
    /// OTA相关接口类
    /// </summary>
    public class OTAServices
    {
        /// <summary>
        /// 检查当前应用是否需要升级。
        /// </summary>
        /// <remarks>
        /// 先判断本地是否已经有最新的一个APK版本，没有再走热更新，如果热更新下线
        ///  有最新的一个APK版本，则提示更新APK
        ///  热更新文件限制不超过20M，发布APP APK包文件限制为1G
        ///  优先从缓存目录读取热更新ZIP包，然后从本地目录获取补丁的 ZIP 包
        /// 可以是 RN 的业务代码、本地的一些配置文件等所有文件。 
        /// </remarks>
        /// <param name="checkUpgradeIM">检查升级输入实体，包括当前应用的版本信息、设备类型等。</param>
        /// <returns>检查升级结果</returns>
        public async Task<ServiceResult<UpgradeDataOutputModel>> CheckForUpgrade(CheckUpgradeInputModel checkUpgradeIM)
        {
            var result = new ServiceResult<UpgradeDataOutputModel>();
            try
            {

                HttpContent content = new StringContent(JsonTextSerializer<CheckUpgradeBOModel>.ParseToJson(new CheckUpgradeBOModel(checkUpgradeIM)), Encoding.UTF8, "application/json");

                var responseUpgrade = await HttpHelper.Post<UpgradeBOModel>(Constant.EAGLE_HOST + Constant.CHECK_UPGRADE_URL, content);
                // A null reply comes from Parse when the body could not be read as an
                // UpgradeBOModel, and the result then stays unsuccessful with no message. A reply
                // whose data is null makes the output constructor throw, and the catch below turns
                // that into a failure.
                if (responseUpgrade != null)
                    result.SetSuccess(new UpgradeDataOutputModel( responseUpgrade.data));
            }
            catch (System.Exception ex)
            {
                // Network errors left after the retries, non-success status codes and constructor
                // failures all end here as a failed result carrying the exception message.
                result.SetFailure(ex.Message);
            }
            return result;

        }

        /// <summary>
        /// 下载升级包
        /// </summary>
        /// <param name="url">需要下载的URL</param>
        /// <param name="tragetPath">保存路径</param>
        /// <param name="callbackHandler">回调处理逻辑，用于处理下载不同阶段的回调处理</param>
        public void DownLoad(string url, string tragetPath, EventHandler<DownloadEventArgs> callbackHandler)
        {

            // The task is not awaited, so this returns at once; progress, completion and errors
            // reach the caller only through callbackHandler.
            HttpHelper.DownloadAsync(url, tragetPath, callbackHandler);
        }
    }
}
