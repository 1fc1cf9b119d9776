// 替身（stand-in）：不是真正的 OTA 服务器，而是它的小型可运行替代，只服务命令行给出的一个版本。
// POST /ota/v2/prod/app/check/update 回答 UpgradeBOModel；GET /download/<文件名> 返回升级包；其他路径 404。
// 用法：OtaServer.exe <端口> <升级包文件> <versionName> <versionCode> [title] [description]
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Threading;

namespace Brisalor.OTA.Stubs
{
    public class OtaServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        private readonly string _packageFile;
        /// <summary>
        /// 发布的版本；请求在同一线程中逐个处理，hasNew 按每个请求设置
        /// </summary>
        private readonly Data _release;

        public OtaServer(int port, string packageFile, string versionName, int versionCode, string title = "", string description = "")
        {
            _prefix = $"http://127.0.0.1:{port}/";
            _packageFile = packageFile;
            _release = new Data
            {
                title = title,
                description = description,
                size = (int)new FileInfo(packageFile).Length,
                url = _prefix + "download/" + Uri.EscapeDataString(Path.GetFileName(packageFile)),
                versionName = versionName,
                versionCode = versionCode,
            };
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(packageFile))
            {
                _release.fileMD5 = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
            _listener.Prefixes.Add(_prefix);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        Handle(_listener.GetContext());
                    }
                    catch (Exception) when (!_listener.IsListening)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/ota/v2/prod/app/check/update")
            {
                var check = (CheckUpgradeBOModel)new DataContractJsonSerializer(typeof(CheckUpgradeBOModel)).ReadObject(request.InputStream);
                int compare = new Version(_release.versionName).CompareTo(new Version(check.versionName));
                _release.hasNew = compare > 0 || (compare == 0 && _release.versionCode > check.versionCode);
                response.ContentType = "application/json";
                new DataContractJsonSerializer(typeof(UpgradeBOModel)).WriteObject(response.OutputStream, new UpgradeBOModel { code = 0, msg = "success", data = _release });
            }
            else if (request.HttpMethod == "GET" && request.Url.AbsoluteUri == _release.url)
            {
                response.ContentLength64 = _release.size;
                response.AddHeader("Content-Disposition", $"attachment; filename=\"{Path.GetFileName(_packageFile)}\"");
                using (var stream = File.OpenRead(_packageFile))
                {
                    stream.CopyTo(response.OutputStream);
                }
            }
            else
            {
                response.StatusCode = 404;
            }
            response.Close();
        }

        public static void Main(string[] args)
        {
            var server = new OtaServer(int.Parse(args[0]), args[1], args[2], int.Parse(args[3]), args.Length > 4 ? args[4] : "", args.Length > 5 ? args[5] : "");
            server.Start();
            Console.WriteLine($"OTA 服务器替身：{server._prefix} 发布 {server._release.versionName}.{server._release.versionCode}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
