/*
 * Asks the update service whether a newer release exists for the version, bundle ID and device
 * serial in the first three arguments, prints its answer and, if there is one, downloads it to the
 * fourth argument's folder or the current directory. The check is awaited by blocking on Result.
 * The download reports through a callback, so Main blocks on an event that the callback sets.
 */
using System;
using System.Threading;

namespace Brisalor.OTA.Example
{
    /// <summary>
    /// 示例：检查升级，有新版本时下载到文件夹。服务器地址取自环境变量 EAGLE_HOST。
    /// 用法：Brisalor.OTA.Example.exe &lt;版本，如 1.2.3.45&gt; &lt;bundleID&gt; &lt;设备序列号&gt; [下载文件夹]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var services = new OTAServices();
            var result = services.CheckForUpgrade(new CheckUpgradeInputModel(args[0], args[1], args[2])).Result;
            if (!result.IsSuccessful)
            {
                Console.WriteLine("检查失败：" + result.Message);
                return 1;
            }
            var upgrade = result.Data;
            Console.WriteLine($"HasNew={upgrade.HasNew} Version={upgrade.VersionName}.{upgrade.VersionCode} Size={upgrade.Size} MD5={upgrade.FileMD5} URL={upgrade.URL}");
            if (!upgrade.HasNew)
                return 0;

            var done = new ManualResetEventSlim();
            var ok = false;
            services.DownLoad(upgrade.URL, args.Length > 3 ? args[3] : Environment.CurrentDirectory, (sender, e) =>
            {
                Console.WriteLine(e.HasException ? "下载失败：" + sender : $"{e.Progress} {e.FilePath}");
                if (e.IsCompleted || e.HasException)
                {
                    // Both a finished and a failed download release the wait, but only a finished
                    // one gives exit code 0.
                    ok = e.IsCompleted;
                    done.Set();
                }
            });
            done.Wait();
            return ok ? 0 : 1;
        }
    }
}
