/*
 * Renders a visit report for one period into Label1, chosen by the query string: w picks year,
 * month, week or day, type switches from the current period to all time, and NID limits it to one
 * node. A node id of "0" means every node and is passed on as null. Each report first fetches a
 * total with Select_Where or Select_Week_Count, then one count per bucket (month, day, weekday or
 * hour), and ShowTD turns each count into a row with its share of the total. Changing the node
 * list redirects back with the same w and type so the report is rebuilt.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using EvreTix.BLL;

using EvreTix.Common;


public class manage_CallStat_StatTimeReport : System.Web.UI.Page
{
    protected DropDownList DropDownList1;
    protected HiddenField HiddenCNID;
    protected HiddenField Hiddentype;
    protected HiddenField Hiddenw;
    protected Label Label1;
    protected HtmlForm form1;

    /// <summary>
    /// Title of the report shown, set in Page_Load. It stays empty when w is missing or
    /// unrecognised.
    /// </summary>
    public string PageName="";
    B_Admin ba = new B_Admin();
    B_CallNote cn = new B_CallNote();
    B_CallNode cnode = new B_CallNode();
    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();//验证是否登录.
        // The node list is bound only on the first request, so a postback keeps the user's
        // selection for SelectedIndexChanged to read.
        if (!IsPostBack)
        {
            DropDownListData();
        }
        ba.CheckIsLogin();//验证是否登录
        string type = "";
        // Query values are copied into hidden fields with "0" as the default, so the redirect can
        // rebuild the same URL later.
        HiddenCNID.Value = string.IsNullOrEmpty(Request.QueryString["NID"]) ? "0" : Request.QueryString["NID"];
        if (!IsPostBack)
        {
            // Selecting NID only on the first load keeps a postback from overwriting the choice
            // the user just made.
            DropDownList1.SelectedValue = HiddenCNID.Value;
        }
        Hiddentype.Value = string.IsNullOrEmpty(Request.QueryString["type"]) ? "0" : Request.QueryString["type"];
        Hiddenw.Value = string.IsNullOrEmpty(Request.QueryString["w"]) ? "0" : Request.QueryString["w"];
        // Any present type value, except an empty one, selects the all-time variant below; without
        // it the current period from DateTime.Now is used.
        if (Request.QueryString["type"] != null)
            type = Request.QueryString["type"];

        if (Request.QueryString["w"] != null)
        {
            switch (Request.QueryString["w"])
            {
                case "year":
                    if (type != "")
                    {
                        PageName = "年报表 >> 全部年访问统计分析";
                        ShowYearTable(null);
                    }
                    else
                    {
                        PageName = "年报表 >> " + DateTime.Now.Year + "年访问统计分析";
                        ShowYearTable(DateTime.Now.Year + "");
                    }
                    break;
                case "month":
                    if (type != "")
                    {
                        PageName = "月报表 >> 全部月访问统计分析";
                        ShowMonthTable(null, null);
                    }
                    else
                    {
                        PageName = "月报表 >> " + DateTime.Now.Year + "-" + DateTime.Now.Month + "月访问统计分析";
                        ShowMonthTable(DateTime.Now.Year + "", DateTime.Now.Month + "");
                    }
                    break;
                case "week":
                    if (type != "")
                    {
                        PageName = "周报表 >> 全部周访问统计分析";
                        ShowWeekTable(null, null, null, null);
                    }
                    else
                    {
                        PageName = "周报表 >> 本周访问统计分析";
                        // DayOfWeek is passed as its name, for example "Wednesday". ShowWeekTable
                        // parses it back to a number to locate the week's Sunday.
                        ShowWeekTable(DateTime.Now.Year + "", DateTime.Now.Month + "", DateTime.Now.DayOfWeek + "", DateTime.Now.Day + "");
                    }
                    break;
                case "day":
                    if (type != "")
                    {
                        PageName = "日报表 >> 全部日访问统计分析";
                        ShowDayTable(null, null, null);
                    }
                    else
                    {
                        PageName = "日报表 >> " + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "日访问统计分析";
                        ShowDayTable(DateTime.Now.Year + "", DateTime.Now.Month + "", DateTime.Now.Day + "");
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 动态添加节点
    /// </summary>
    public void DropDownListData()
    {
        // Items take their text from CName and their value from C_Nid, which the reports compare
        // against HiddenCNID.
        DataTable dt = cnode.Select_All();
        DropDownList1.DataSource = dt;
        DropDownList1.DataTextField = "CName";
        DropDownList1.DataValueField = "C_Nid";
        DropDownList1.DataBind();
        // The "0" entry matches the default node id, which the reports treat as no node filter.
        DropDownList1.Items.Insert(0, new ListItem("显示全部", "0"));
    }
    /// <summary>
    /// Builds one table row: label, count, percentage of count, and a red bar whose width is that
    /// percentage. When x or count is 0, p stays 0. For example x = 3 and count = 8 give p = 37.5,
    /// so the bar is 37.5% wide.
    /// </summary>
    private string ShowTD(string str, int x, int count)
    {
        double p = 0;
        string outstr;
        try
        {

            if (x != 0 && count != 0)
            {
                p = 100.0 * ((double)x / count);
                p = Math.Round(p, 2);
            }
            outstr = "<tr class=\"tdbg\"><td class=\"tdbgleft\">" + str + "</td><td>" + x.ToString() + "</td><td class=\"tdbgleft\">" + p + "%</td><td><table width=\"" + p + "%\"><tr><td style=\" background-color:Red; height:15px \" ></td></tr></table></td></tr>";
        }
        catch (Exception)
        {
            outstr = "<tr class=\"tdbg\"><td class=\"tdbgleft\">" + str + "</td><td>" + x.ToString() + "</td><td class=\"tdbgleft\">" + p + "%</td><td><table width=\"" + p + "%\"><tr><td style=\" background-color:Red; height:15px \" ></td></tr></table></td></tr>";
        }
        return outstr;
    }



    private void ShowYearTable(string year)
    {
        int sum = 0;
        // The total is the denominator for every month's percentage. It covers the given year, or
        // all time when year is null, and the whole node list or one node.
        if (HiddenCNID.Value == "0")
        {

            if (year != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, null, null, null, null, null).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, null).Rows[0][0]);
            }
        }
        else
        {
            if (year != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, null, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
        }

        string[] number = { "1月", "2月", "3月", "4月", "5月", "6月", "7月", "8月", "9月", "10月", "11月", "12月" };
        string OutPut = "<table width=\"100%\"  border=\"0\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">" +
                        "<tr class=\"spacingtitle\"><td style=\"width: 20%\"  align=\"center\" >月份</td><td style=\"width: 20%\" align=\"center\" >访问人数</td><td style=\"width: 20%\" align=\"center\" >百分比</td><td align=\"center\" >图例</td></tr>";
        // Month is passed as the second argument, numbered 1 to 12, alongside the same year and
        // node filters used for the total.
        for (int i = 0; i < number.Length; i++)
        {
            int month = i + 1;
            DataTable dt = null;
            if (HiddenCNID.Value == "0")
            {
                dt = cn.Select_Where(year, month + "", null, null, null, null);
            }
            else
            {
                dt = cn.Select_Where(year, month + "", null, null, null, HiddenCNID.Value);
            }
            int a = DataConverter.CLng(dt.Rows[0][0]);
            // With a year, labels read like "2024年3月". Without one, only the month name is shown,
            // since counts are not tied to a year.
            if (year != null)
            {
                OutPut = OutPut + ShowTD(year + "年" + number[i], a, sum);
            }
            else
            {
                OutPut = OutPut + ShowTD(number[i], a, sum);
            }
        }
        Label1.Text = OutPut + "</table>";
    }

    private void ShowMonthTable(string year, string month)
    {
        int sum = 0;
        int numberofmonth = 0;
        // A specific month is totalled only when both year and month are given; otherwise the
        // total spans all time.
        if (HiddenCNID.Value == "0")
        {
            if (year != null && month != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, month, null, null, null, null).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, null).Rows[0][0]);
            }
        }
        else
        {
            if (year != null && month != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, month, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
        }

        string OutPut = "<table width=\"100%\"  border=\"0\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">" +
                        "<tr class=\"spacingtitle\"><td style=\"width: 20%\"  align=\"center\" >日期</td><td style=\"width: 20%\" align=\"center\" >访问人数</td><td style=\"width: 20%\" align=\"center\" >百分比</td><td align=\"center\" >图例</td></tr>";
        int tempm = DataConverter.CLng(month);
        int tempy = DataConverter.CLng(year);
        // The current month uses its real length, for example 29 days for February of a leap year.
        // The all-time view always lists 31 days.
        if (year != null)
            numberofmonth = DateTime.DaysInMonth(tempy, tempm);
        else
            numberofmonth = 31;
        for (int i = 0; i < numberofmonth; i++)
        {
            int day = i + 1;
            DataTable dt = null;
            if (HiddenCNID.Value == "0")
            {
                dt = cn.Select_Where(year, month, null, day + "", null, null);
            }
            else
            {
                dt = cn.Select_Where(year, month, null, day + "", null, HiddenCNID.Value);
            }
            int a = DataConverter.CLng(dt.Rows[0][0]);
            // The day number goes in the fourth argument, and the third (weekday) stays null.
            if (year != null && month != null)
                OutPut = OutPut + ShowTD(year + "年" + month + "月" + day + "日", a, sum);
            else
                OutPut = OutPut + ShowTD(day + "日", a, sum);

        }
        Label1.Text = OutPut + "</table>";
    }

    /// <summary>
    /// Renders Sunday to Saturday. For the current week every row is tied to the actual date of
    /// that weekday; in the all-time view only the weekday number is filtered.
    /// </summary>
    private void ShowWeekTable(string year, string month, string week, string day)
    {
        int sum = 0;
        if (HiddenCNID.Value == "0")
        {
            // The current week's total comes from Select_Week_Count with the weekday name.
            // Otherwise the all-time total from Select_Where is used.
            if (year != null && month != null && week != null && day != null)
            {
                sum = DataConverter.CLng(cn.Select_Week_Count(year, month, week, day, null).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, null).Rows[0][0]);
            }
        }
        else
        {
            if (year != null && month != null && week != null && day != null)
            {
                sum = DataConverter.CLng(cn.Select_Week_Count(year, month, week, day, HiddenCNID.Value).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
        }

        string[] number = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
        string OutPut = "<table width=\"100%\"  border=\"0\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">" +
                        "<tr class=\"spacingtitle\"><td style=\"width: 20%\"  align=\"center\" >星期</td><td style=\"width: 20%\" align=\"center\" >访问人数</td><td style=\"width: 20%\" align=\"center\" >百分比</td><td align=\"center\" >图例</td></tr>";
        for (int i = 0; i < number.Length; i++)
        {
            // Weekday numbers run 1 to 7 with Sunday as 1, matching the order of the labels above.
            int xingqi = i + 1;

            DataTable dt = null;//普通的week
            string y = year, m = month, d = null;//本周时为本周这一天的日期
            // Only the current-week call passes a day. The all-time call leaves y, m and d null,
            // so only the weekday filter applies.
            if (day != null)
            {
                // Moves from today to the i-th day of this week: today plus (i − today's weekday
                // index). For example, on Wednesday the 10th, i = 0 gives Sunday the 7th and i = 6
                // gives Saturday the 13th. Year and month are taken from the resulting date, so
                // weeks that cross a month or year boundary still resolve correctly.
                DateTime date = new DateTime(DataConverter.CLng(year), DataConverter.CLng(month), DataConverter.CLng(day)).AddDays(i - (int)Enum.Parse(typeof(DayOfWeek), week));
                y = date.Year + ""; m = date.Month + ""; d = date.Day + "";
            }
            if (HiddenCNID.Value == "0")
            {
                dt = cn.Select_Where(y, m, xingqi + "", d, null, null);
            }
            else
            {
                dt = cn.Select_Where(y, m, xingqi + "", d, null, HiddenCNID.Value);
            }
            // Only this report checks for an empty result; a weekday with no rows is left out of
            // the table instead of shown as 0.
            if (dt.Rows.Count > 0)
            {
                int a = DataConverter.CLng(dt.Rows[0][0]);
                OutPut = OutPut + ShowTD(number[i], a, sum);
            }
        }
        Label1.Text = OutPut + "</table>";
    }

    /// <summary>
    /// Renders 24 hourly rows for today, or across all time when the date parts are null. Each
    /// hour's count is compared with the day's (or all-time) total.
    /// </summary>
    private void ShowDayTable(string year, string month, string day)
    {
        int sum = 0;
        if (HiddenCNID.Value == "0")
        {
            if (year != null && month != null && day != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, month, null, day, null, null).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, null).Rows[0][0]);
            }
        }
        else
        {
            if (year != null && month != null && day != null)
            {
                sum = DataConverter.CLng(cn.Select_Where(year, month, null, day, null, HiddenCNID.Value).Rows[0][0]);
            }
            else
            {
                sum = DataConverter.CLng(cn.Select_Where(null, null, null, null, null, HiddenCNID.Value).Rows[0][0]);
            }
        }

        string[] number = { "00:00:00-00:59:59", "01:00:00-01:59:59", "02:00:00-02:59:59", "03:00:00-03:59:59", "04:00:00-04:59:59", "05:00:00-05:59:59", "06:00:00-06:59:59", "07:00:00-07:59:59", "08:00:00-08:59:59", "09:00:00-09:59:59", "10:00:00-10:59:59", "11:00:00-11:59:59",
                            "12:00:00-12:59:59", "13:00:00-13:59:59", "14:00:00-14:59:59", "15:00:00-15:59:59", "16:00:00-16:59:59", "17:00:00-17:59:59", "18:00:00-18:59:59", "19:00:00-19:59:59", "20:00:00-20:59:59", "21:00:00-21:59:59", "22:00:00-22:59:59", "23:00:00-23:59:59"
                          };
        string OutPut = "<table width=\"100%\"  border=\"0\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">" +
                        "<tr class=\"spacingtitle\"><td style=\"width: 20%\"  align=\"center\" >小时</td><td style=\"width: 20%\" align=\"center\" >访问人数</td><td style=\"width: 20%\" align=\"center\" >百分比</td><td align=\"center\" >图例</td></tr>";
        for (int i = 0; i < number.Length; i++)
        {
            DataTable dt = null;
            if (HiddenCNID.Value == "0")
            {
                // The hour 0 to 23 is passed as the fifth argument, matching the label at the same
                // index.
                dt = cn.Select_Where(year, month, null, day, i + "", null);
            }
            else
            {
                dt = cn.Select_Where(year, month, null, day, i + "", HiddenCNID.Value);
            }
            int a = DataConverter.CLng(dt.Rows[0][0]);
            OutPut = OutPut + ShowTD(number[i], a, sum);
        }
        Label1.Text = OutPut + "</table>";
    }
    /// <summary>
    /// Rebuilds the report URL with the chosen node and redirects, so Page_Load renders the report
    /// again with the new filter.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        string Url = "StatTimeReport.aspx?";
        Url += "w=" + Hiddenw.Value;
        // Type is added only when it differs from the default "0", so a current-period view stays
        // a current-period view.
        if (Hiddentype.Value != "0")
        {
            Url += "&type=" + Hiddentype.Value;
        }
        Url += "&NID=" + DropDownList1.SelectedValue;
        Response.Redirect(Url);
    }
}
