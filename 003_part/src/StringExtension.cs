/*
 * Adds a string extension that hashes the string's UTF-8 bytes with MD5 and returns the hash as
 * lowercase hex.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Brisalor.OTA
{
    internal static class StringExtension
    {
        /// <summary>
        /// 将MD5原始字符串转化为MD5加密后的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToMd5(this string str)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                // 将输入字符串转化为字节数组并计算哈希值
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(str));

                // 创建一个StringBuilder用于构建十六进制哈希值字符串
                StringBuilder sBuilder = new StringBuilder();

                // 循环遍历每个字节，并将其格式化为两位数的十六进制字符串
                for (int i = 0; i < data.Length; i++)
                {
                    // "x2" pads each byte to two lowercase hex digits, so 10 becomes "0a" and the
                    // 16-byte hash always gives 32 characters.
                    sBuilder.Append(data[i].ToString("x2"));
                }

                // 返回十六进制哈希值字符串
                return sBuilder.ToString();
            }
        }
    }
}
