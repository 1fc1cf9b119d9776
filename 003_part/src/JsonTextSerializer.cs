/*
 * Converts between objects of type T and UTF-8 JSON using DataContractJsonSerializer. ParseToJson
 * writes into a memory stream through Serialize and decodes the bytes. Parse reads a string back
 * and returns default(T) on any failure instead of throwing. HttpHelper uses Parse for responses,
 * and OTAServices uses ParseToJson for request bodies.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Brisalor.OTA
{
    /// <summary>
    /// JSON序列化和反序列化的静态类。
    /// </summary>
    /// <typeparam name="T">要序列化和反序列化的类型</typeparam>
    internal static class JsonTextSerializer<T>
    {
        /// <summary>
        /// 将对象序列化为JSON流。
        /// </summary>
        /// <param name="s">用于写入序列化数据的流</param>
        /// <param name="o">要序列化的对象</param>
        internal static void Serialize(Stream s, T o)
        {
            // Member names become the JSON keys, so the models' lowercase property names are the
            // names sent and expected.
            DataContractJsonSerializer formatter = new DataContractJsonSerializer(typeof(T));
            formatter.WriteObject(s, o);
        }

        /// <summary>
        /// 从字符串中解析JSON数据，并将其反序列化为指定的类型。
        /// </summary>
        /// <param name="jsonString">要解析的JSON字符串。</param>
        /// <returns>反序列化后的对象。</returns>
        internal static T Parse(string jsonString)
        {
            try
            {
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
                {
                    var serializer = new DataContractJsonSerializer(typeof(T));
                    return (T)serializer.ReadObject(ms);
                }
            }
            catch
            {
                // Malformed JSON or a shape mismatch yields null for reference types, so callers
                // must check the result.
                return default(T);
            }
        }

        /// <summary>
        /// 将对象序列化为JSON字符串。
        /// </summary>
        /// <param name="o">要序列化的对象。</param>
        /// <returns>序列化后的JSON字符串。</returns>
        internal static string ParseToJson(T o)
        {
            string strJson = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, o);
                byte[] infoContainer = ms.ToArray();
                strJson = Encoding.UTF8.GetString(infoContainer);
            }
            return strJson;
        }
    
    }
}
