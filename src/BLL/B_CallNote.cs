/*
 * Counts visits in the CallNote table through SqlHelper, whose positional @p0, @p1 parameters
 * carry the date prefixes and filters built here. Date matching relies on CallTime being text that
 * begins with a year-month-day form.
 */
using System;
using System.Data;

using EvreTix.Common;

namespace EvreTix.BLL
{
    /// <summary>
    /// 访问记录
    /// </summary>
    public class B_CallNote
    {
        /// <summary>
        /// 统计概况:每项一个表,一行,列 Context(统计项)和 Num(统计数据)
        /// </summary>
        public DataSet Select_Count()
        {
            DateTime now = DateTime.Now;
            // The six statements come back as six tables in this order. Each date filter compares
            // a leading substring of CallTime with a prefix of now: 10 characters for the day, 7
            // for the month and 4 for the year.
            string sql = "SELECT '总访问量' AS Context, COUNT(*) AS Num FROM CallNote;" +
                         "SELECT '今日访问量' AS Context, COUNT(*) AS Num FROM CallNote WHERE substr(CallTime, 1, 10) = @p0;" +
                         "SELECT '昨日访问量' AS Context, COUNT(*) AS Num FROM CallNote WHERE substr(CallTime, 1, 10) = @p1;" +
                         "SELECT '本月访问量' AS Context, COUNT(*) AS Num FROM CallNote WHERE substr(CallTime, 1, 7) = @p2;" +
                         "SELECT '本年访问量' AS Context, COUNT(*) AS Num FROM CallNote WHERE substr(CallTime, 1, 4) = @p3;" +
                         "SELECT '独立IP数' AS Context, COUNT(DISTINCT IP) AS Num FROM CallNote";
            return SqlHelper.ExecuteDataSet(sql, now.ToString("yyyy-MM-dd"), now.AddDays(-1).ToString("yyyy-MM-dd"), now.ToString("yyyy-MM"), now.ToString("yyyy"));
        }

        /// <summary>
        /// 符合条件的访问数,为 null 的条件不限;week 为 1(星期日)到 7(星期六)
        /// </summary>
        public DataTable Select_Where(string year, string month, string week, string day, string hour, string nid)
        {
            // A condition is skipped when its parameter is NULL. Adding 0 turns the zero-padded
            // strftime text and the string parameter into numbers, so a month of "3" matches "03".
            // %w counts Sunday as 0, so adding 1 gives the 1 to 7 range.
            string sql = "SELECT COUNT(*) FROM CallNote WHERE (@p0 IS NULL OR strftime('%Y', CallTime) + 0 = @p0 + 0)" +
                         " AND (@p1 IS NULL OR strftime('%m', CallTime) + 0 = @p1 + 0)" +
                         " AND (@p2 IS NULL OR strftime('%w', CallTime) + 1 = @p2 + 0)" +
                         " AND (@p3 IS NULL OR strftime('%d', CallTime) + 0 = @p3 + 0)" +
                         " AND (@p4 IS NULL OR strftime('%H', CallTime) + 0 = @p4 + 0)" +
                         " AND (@p5 IS NULL OR C_Nid = @p5 + 0)";
            return SqlHelper.ExecuteTable(sql, year, month, week, day, hour, nid);
        }

        /// <summary>
        /// 某日所在的一周(星期日到星期六)的访问数,week 为该日的星期(如 Thursday)
        /// </summary>
        public DataTable Select_Week_Count(string year, string month, string week, string day, string nid)
        {
            DateTime date = new DateTime(DataConverter.CLng(year), DataConverter.CLng(month), DataConverter.CLng(day));
            // DayOfWeek numbers Sunday as 0, so subtracting the day's value steps back to that
            // week's Sunday; a Thursday (4) goes back four days. An unknown name makes Enum.Parse
            // throw.
            DateTime sunday = date.AddDays(-(int)Enum.Parse(typeof(DayOfWeek), week));
            string sql = "SELECT COUNT(*) FROM CallNote WHERE CallTime >= @p0 AND CallTime < @p1 AND (@p2 IS NULL OR C_Nid = @p2 + 0)";
            // The half-open text range also covers times on Saturday.
            return SqlHelper.ExecuteTable(sql, sunday.ToString("yyyy-MM-dd"), sunday.AddDays(7).ToString("yyyy-MM-dd"), nid);
        }

        /// <summary>
        /// 全部访问记录,最新的在前
        /// </summary>
        public DataTable Select_All()
        {
            // The LEFT JOIN keeps visits whose node is missing, with CName NULL, and ID orders
            // visits that share a time.
            return SqlHelper.ExecuteTable("SELECT n.ID, n.IP, n.CallTime, c.CName FROM CallNote n LEFT JOIN CallNode c ON n.C_Nid = c.C_Nid ORDER BY n.CallTime DESC, n.ID DESC");
        }
    }
}
