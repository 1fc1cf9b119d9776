namespace Brisalor.OTA
{
    /// <summary>
    /// 升级实体
    /// </summary>
    public class UpgradeBOModel
    {
        /// <summary>
        /// Member names must match the response JSON keys exactly, case included. A key that is
        /// absent leaves false, 0 or null. versionCode is nullable so that an absent value differs
        /// from 0.
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public Data data { get; set; }
    }
    /// <summary>
    /// 返回模型
    /// </summary>
    public class Data
    {
        /// <summary>
        /// 是否有新版本
        /// </summary>
        public bool hasNew { get; set; }

        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool force { get; set; }

        /// <summary>
        /// 是否从OSS下载
        /// </summary>
        public bool downloadFromOSS { get; set; }

        /// <summary>
        /// 标题，允许为空。
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 描述，允许为空
        /// </summary>
        public string description { get; set; }

        /// <summary>
        ///  大小
        /// </summary>
        public int size { get; set; }

        /// <summary>
        ///  文件的 MD5 值。
        /// </summary>
        public string fileMD5 { get; set; }

        /// <summary>
        ///  新版本下载链接地址
        /// </summary>
        public string url { get; set; }

        /// <summary>
        ///  新版本 version name
        /// </summary>
        public string versionName { get; set; }

        /// <summary>
        ///  新版本 version code，如果没有返回，SDK 会用 versionName 进行比较。
        /// </summary>
        public int? versionCode { get; set; }
    }
}
