/*
 * Supplies the OTA host and the upgrade-check path that OTAServices joins into one URL. The static
 * constructor runs once, so a later change to EAGLE_HOST is not picked up.
 */
namespace Brisalor.OTA
{
    internal class Constant
    {
        /// <summary>
        /// OTA Eagle接口域名
        /// </summary>
        private static string _eagleHost = string.Empty;

        public const string CHECK_UPGRADE_URL = "/ota/v2/prod/app/check/update";

        
        static Constant()
        { 
       
            _eagleHost = "https://ota.updates.example";
            // 设置了环境变量 EAGLE_HOST 时，改用它指向的服务器
            if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("EAGLE_HOST")))
                _eagleHost = System.Environment.GetEnvironmentVariable("EAGLE_HOST");
        }

        /// <summary>
        /// OTA HOST
        /// </summary>
        public static string EAGLE_HOST
        {
            get { return _eagleHost; }
        }
    }
}
