/*
 * Splits a location string such as "a/b/menu?pos=3" into a pair. Item1 is the last path segment
 * before '?' ("menu") and Item2 is the value after '=' in the query part ("3"). Null, empty or
 * whitespace input gives two empty strings.
 */
using System;

namespace TALDAVEL.Framework.Core
{
    public class LocationUriParser
    {
        /// <summary>
        /// 解析路径
        /// </summary>
        /// <param name="locationUri"></param>
        /// <returns></returns>
        public static Tuple<string, string> ParseLocationUri(string locationUri)
        {
            string parent = string.Empty;
            string position = string.Empty;
            if (!string.IsNullOrWhiteSpace(locationUri))
            {
                // Splits on every '?' but reads only the first two pieces, so any text after a
                // second '?' is dropped.
                string[] arr = locationUri.Split(new[] { '?' });
                if (arr.Length <= 1)
                {
                    parent = ParseLocationParent(arr[0]);
                    position = string.Empty;
                }
                else
                {
                    parent = ParseLocationParent(arr[0]);
                    ParsePosition(arr[1], out position);
                }
            }
            return new Tuple<string, string>(parent, position);
        }

        /// <summary>
        /// 解析位置
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ParseLocationParent(string str)
        {
            // Keeps only the text after the last '/': "a/b/c" gives "c", "c" stays "c", and "a/"
            // gives an empty string.
            int index = str.LastIndexOf("/", StringComparison.Ordinal);
            if (index < 0)
            {
                return str;
            }
            return str.Substring(index + 1);
        }

        /// <summary>
        /// 解析位置参数
        /// </summary>
        /// <param name="position"></param>
        /// <param name="positionValue"></param>
        public static void ParsePosition(string position, out string positionValue)
        {
            if (string.IsNullOrWhiteSpace(position))
            {
                positionValue = string.Empty;
                return;
            }
            // The key name is ignored and only the piece between the first and second '=' is kept:
            // "k=v" gives "v", "k=v=w" gives "v", and "k" gives an empty string.
            string[] arr = position.Split(new[] { '=' });
            if (arr.Length <= 1)
            {
                positionValue = string.Empty;
                return;
            }
            positionValue = arr[1];
        }
    }
}
