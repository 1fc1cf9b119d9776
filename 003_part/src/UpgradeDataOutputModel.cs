namespace Brisalor.OTA
{
    /// <summary>
    /// 升级数据输出模型
    /// </summary>
    public class UpgradeDataOutputModel
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="data">数据</param>
        internal UpgradeDataOutputModel(Data data)
        {
            // Only built from a deserialized Data. A null data throws NullReferenceException here,
            // which CheckForUpgrade turns into a failure result. Values are copied as received, so
            // VersionCode is null when the server omits it, and Title or Description may be null.
            HasNew = data.hasNew;
            Force = data.force;
            DownloadFromOSS = data.downloadFromOSS;
            Title = data.title;
            Description = data.description;
            Size = data.size;
            FileMD5 = data.fileMD5;
            URL = data.url;
            VersionName = data.versionName;
            VersionCode = data.versionCode;
        }
        /// <summary>
        /// 是否有新版本
        /// </summary>
        public bool HasNew { get; set; }

        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool Force { get; set; }

        /// <summary>
        /// 是否从OSS下载
        /// </summary>
        public bool DownloadFromOSS { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 文件MD5码
        /// </summary>
        public string FileMD5 { get; set; }

        /// <summary>
        /// 升级URL
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public int? VersionCode { get; set; }
    }
}
