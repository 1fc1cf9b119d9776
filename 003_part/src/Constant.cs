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
       
            _eagleHost = "http://ota.updates.example";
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
