using System;

namespace Brisalor.OTA
{
    /// <summary>
    /// 包含文件下载的进度信息和整体下载进度的事件参数类。
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hasException"></param>
        public DownloadEventArgs(bool hasException)
        {
            // Failure form. IsCompleted stays false, and the sizes and names stay at their
            // defaults.
            HasException = hasException;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isCompleted"></param>
        /// <param name="totalSize"></param>
        /// <param name="downloadedSize"></param>
        /// <param name="fileName"></param>
        /// <param name="filePath"></param>
        public DownloadEventArgs(bool isCompleted, long totalSize, long downloadedSize, string fileName, string filePath)
        {
            // Progress form. HasException is always false here.
            TotalSize = totalSize;
            DownloadedSize = downloadedSize;
            FileName = fileName;
            FilePath = filePath;
            IsCompleted = isCompleted;
        }


        /// <summary>
        /// 获取是否发生异常的布尔值。
        /// </summary>
        public bool HasException { get; }

        /// <summary>
        /// 是否已经下载完成
        /// </summary>
        public bool IsCompleted { get; }

        /// <summary>
        /// 获取文件的总大小。
        /// </summary>
        public long TotalSize { get; }

        /// <summary>
        /// 获取已下载的字节数。
        /// </summary>
        public long DownloadedSize { get; }

        /// <summary>
        /// 获取要下载文件的名称。
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// 获取文件的存储路径。
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// 获取下载进度的百分比。
        /// </summary>
        public string Progress
        {
            get
            {
                if (TotalSize > 0)
                {
                    // Integer division truncates. For 1,536 of 4,096 bytes, 153,600 / 4,096 gives
                    // "37%". An unknown length (TotalSize 0) reports "0%".
                    return $"{(DownloadedSize * 100) / TotalSize}%";
                }
                else
                    return "0%";
            }
        }
    }
}
