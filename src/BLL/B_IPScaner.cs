/*
 * Turns a dotted IPv4 string into its 32-bit number and looks up the IPArea row whose StartIP to
 * EndIP range contains it.
 */
using System;
using System.Data;

namespace EvreTix.BLL
{
    /// <summary>
    /// IP 地址所在地
    /// </summary>
    public class B_IPScaner
    {
        /// <summary>
        /// 查 IPArea 表中包含该 IPv4 地址的地址段,查不到或不是 IPv4 地址时返回 未知地址
        /// </summary>
        public string IPLocation(string ip)
        {
            string[] parts = ip.Split('.');
            if (parts.Length != 4)
            {
                return "未知地址";
            }
            long number = 0;
            foreach (string part in parts)
            {
                byte b;
                if (!byte.TryParse(part, out b))
                {
                    return "未知地址";
                }
                // Each step shifts the earlier parts left, so a.b.c.d becomes a*16777216 + b*65536
                // + c*256 + d. TryParse rejects parts above 255 and parts that are not numbers.
                number = number * 256 + b;
            }
            DataTable dt = SqlHelper.ExecuteTable("SELECT Address FROM IPArea WHERE StartIP <= @p0 AND EndIP >= @p0 LIMIT 1", number);
            return dt.Rows.Count > 0 ? dt.Rows[0]["Address"].ToString() : "未知地址";
        }
    }
}
