/*
 * Parses the string form of a value as an int and falls back to 0, so text such as "1.5" or "abc"
 * also gives 0.
 */
using System;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据类型转换
    /// </summary>
    public class DataConverter
    {
        /// <summary>
        /// 转换为整数,null、DBNull 或不是整数时返回 0
        /// </summary>
        public static int CLng(object input)
        {
            int result;
            int.TryParse(Convert.ToString(input), out result);
            return result;
        }
    }
}
