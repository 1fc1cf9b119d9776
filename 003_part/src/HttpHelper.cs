/*
 * Wraps one shared HttpClient for JSON GET/POST and file downloads. Every request goes through
 * SendRequestWithRetryAsync, which retries thrown exceptions. The JSON calls then hand the
 * response to HttpResponseMessageConvertToT, which checks the status and deserializes through
 * JsonTextSerializer. The callback download streams the body to a file and reports progress
 * through an EventHandler, while the plain download copies the body straight to a given path and
 * lets errors propagate.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Brisalor.OTA
{
    internal static class HttpHelper
    {
        /// <summary>
        /// With 3 attempts spaced 2 seconds apart, a request that keeps throwing is tried three
        /// times, with 4 seconds of waiting in all, before the last exception escapes.
        /// </summary>
        private const int MAX_RETRY_ATTEMPTS = 3; // 最大重试次数
        private const int RETRY_DELAY_SECONDS = 2; // 重试间隔（秒）

        private static readonly HttpClient _httpClient;
        /// <summary>
        /// 构造方法
        /// </summary>
        static HttpHelper()
        {
            // 类型初始化期间为单例实例化HttpClient
            _httpClient = new HttpClient();
            // Every method here uses this one client, so these headers go on every request.
            _httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
            _httpClient.DefaultRequestHeaders.Add("User-Agent", "HttpClientFactory-Sample"); // 替换为实际应用的用户代理
        }
        /// <summary>
        /// 发送GET请求的异步方法
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <returns>返回请求的结果</returns>
        public static async Task<T> Get<T>(string url)
        {
            // Only exceptions thrown by GetAsync cause a retry; a response with an error status is
            // returned as is and rejected later by EnsureSuccessStatusCode.
            var response = await SendRequestWithRetryAsync(() =>
            {
                return _httpClient.GetAsync(url); // 发送GET请求
            });

            return await HttpResponseMessageConvertToT<T>(response); // 返回请求的结果
        }

        /// <summary>
        /// 异步Post方法，用于发送Post请求并返回T类型的结果。
        /// </summary>
        /// <param name="url">要发送Post请求的URL。</param>
        /// <param name="httpContent">要发送的请求内容HttpContent</param>
        /// <returns>返回发送Post请求后得到的T类型结果。</returns>
        public static async Task<T> Post<T>(string url, HttpContent httpContent)
        {

            var response = await SendRequestWithRetryAsync(() =>
            {
                return _httpClient.PostAsync(url, httpContent); // 发送POST请求
            });

            return await HttpResponseMessageConvertToT<T>(response); // 返回发送POST请求后得到的T类型结果
        }
        /// <summary>
        /// 异步下载文件并显示进度的方法
        /// </summary>
        /// <param name="fileUrl">要下载的文件URL</param>
        /// <param name="downloadFolder">下载文件的保存文件夹</param>
        /// <param name="callbackHandler">下载事件回调处理程序</param>
        /// <returns>异步任务</returns>
        public static async Task DownloadAsync(string fileUrl, string downloadFolder, EventHandler<DownloadEventArgs> callbackHandler)
        {
            // Starts empty so the catch block can tell whether a target file was chosen:
            // File.Exists on an empty path is false, so nothing is deleted when the failure came
            // before the path was set.
            string downloadPath=string.Empty;

            try
            {

                // 发送GET请求获取文件
                var response = await SendRequestWithRetryAsync(() =>
                {

                    // ResponseHeadersRead returns as soon as the headers arrive, so the body can
                    // be streamed in chunks below instead of being buffered whole.
                    return _httpClient.GetAsync(fileUrl, HttpCompletionOption.ResponseHeadersRead); // 发送GET请求
                });

                response.EnsureSuccessStatusCode(); // 确保响应状态码为成功
                long totalBytesRead = 0L; // 已读取的总字节数


                // 获取文件长度以计算下载进度
                long totalSize = response.Content.Headers.ContentLength ?? 0L; // 文件总大小

                // 获取文件名
                var filePath = GetFileName(response); // 从响应中获取文件名

                // FileMode.Create below overwrites any file of the same name already in the
                // folder.
                downloadPath = Path.Combine(downloadFolder, filePath); // 设置文件路径

                // 读取响应内容并写入文件
                using (var contentStream = await response.Content.ReadAsStreamAsync())
                using (var fileStream = new FileStream(downloadPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    var buffer = new byte[16384]; // 16KB的缓冲区
                    int bytesRead; // 已读取的字节数


                    // Each chunk read fires one callback with isCompleted false and the running
                    // total. For example, a 40,000-byte body read in full buffers reports 16,384,
                    // 32,768 and 40,000, then the completed callback follows.
                    while ((bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, bytesRead); // 写入文件流
                        totalBytesRead += bytesRead; // 计算下载进度

                        // 调用回调处理程序进行指定参数处理
                        callbackHandler?.Invoke(response, new DownloadEventArgs(false, totalSize, totalBytesRead, filePath, downloadPath)); // 调用回调处理程序
                    }
                }

                // 调用回调处理程序进行相应的处理，传递是否下载完成的状态
                callbackHandler?.Invoke(response, new DownloadEventArgs(true, totalSize, totalBytesRead, filePath, downloadPath));

            }
            catch(Exception ex)
            {
                // 处理异常
                if (File.Exists(downloadPath))

                {

                    // Removes the partial file so a failed download leaves nothing at that path.
                    File.Delete(downloadPath);

                }
                // On failure the sender is the exception, and the args carry only HasException
                // true: IsCompleted stays false, the sizes are 0 and the names are null.
                callbackHandler?.Invoke(ex, new DownloadEventArgs(true));

            }
        }

        /// <summary>
        /// 从指定的URL下载文件到目标路径
        /// </summary>
        /// <param name="url">要下载文件的URL</param>
        /// <param name="destinationPath">保存下载文件的目标路径</param>
        /// <returns>表示异步下载操作的任务</returns>
        public static async Task DownloadAsync(string url, string destinationPath)
        {
            // 发送GET请求获取文件
            var response = await SendRequestWithRetryAsync(() =>
            {

                // Without ResponseHeadersRead, GetAsync buffers the whole body before returning,
                // so the copy below reads from memory.
                return _httpClient.GetAsync(url); // 发送GET请求
            });

            try
            {
                // 确保响应状态码为成功
                response.EnsureSuccessStatusCode();

                // 读取响应流并将其保存到目标路径
                using (var contentStream = await response.Content.ReadAsStreamAsync())
                using (var fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    await contentStream.CopyToAsync(fileStream); // 将相应内容复制到文件流
                }
            }
            catch (Exception)
            {

                throw;
            }


        }
        /// <summary>
        /// 将HTTP响应消息转换为T类型。
        /// </summary>
        /// <param name="httpResponseMessage">HTTP响应消息</param>
        /// <returns>转换后的T类型对象</returns>
        public static async Task<T> HttpResponseMessageConvertToT<T>(HttpResponseMessage httpResponseMessage)
        {

            try
            {
                httpResponseMessage.EnsureSuccessStatusCode();// 确保响应状态码为成功
                var resJson = await httpResponseMessage.Content.ReadAsStringAsync(); // 读取响应内容为字符串
                // Parse returns default(T) instead of throwing when the JSON can't be read, so
                // callers get null for class types rather than an exception.
                return  JsonTextSerializer<T>.Parse(resJson); // 将响应内容反序列化为T类型对象
            }
            catch (Exception)
            {

                throw;
            }
 
        }

        /// <summary>
        /// requestFunc is invoked again on each attempt, so every retry sends a new request.
        /// </summary>
        private static async Task<HttpResponseMessage> SendRequestWithRetryAsync(Func<Task<HttpResponseMessage>> requestFunc)
        {
            int attempt = 0;
            while (attempt < MAX_RETRY_ATTEMPTS)
            {
                try
                {
                    // Counting before the call lets the exception filter see the attempt just
                    // made: attempts 1 and 2 match the first catch and wait, while attempt 3 falls
                    // through to the second catch and rethrows.
                    attempt++;
                    return await requestFunc();
                }
                catch (Exception) when (attempt < MAX_RETRY_ATTEMPTS)
                {
                    // 如果不是最后一次重试，则等待指定时间
                    await Task.Delay(TimeSpan.FromSeconds(RETRY_DELAY_SECONDS));
                    continue; // 重试请求
                }
                catch (Exception)
                {
                    // 如果超出重试次数，抛出原异常
                    throw;
                }
            }
            return null;
        }


        /// <summary>
        /// 从HttpResponseMessage中获取文件名
        /// </summary>
        /// <param name="response">HttpResponseMessage对象</param>
        /// <returns>文件名</returns>
        private static string GetFileName(HttpResponseMessage response)
        {
            // When the header is absent or yields no name, the method falls back to
            // "downloaded_file", so downloads without the header overwrite one another.
            if (response.Content.Headers.Contains("Content-Disposition"))
            {
                var contentDisposition = response.Content.Headers.ContentDisposition;
                // Quotes are trimmed and Path.GetFileName drops any directory part, so a header
                // name such as "../a.zip" becomes "a.zip".
                var fileName = Path.GetFileName(contentDisposition?.FileName?.Trim('"') ?? string.Empty);
                if (!string.IsNullOrEmpty(fileName))
                {
                    return fileName; // 从Content-Disposition头中获取文件名
                }
            }

            // 如果无法从头中获取文件名，可以采用其他方法，例如从URL中提取文件名或使用默认名称
            return "downloaded_file"; // 返回默认文件名
        }
    }
}
