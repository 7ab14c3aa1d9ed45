/*
 * Checks the admin login, then renders a call-statistics summary into Label1. Each table returned
 * by Select_Count supplies one label (Context) and one value (Num) from its first row, laid out
 * two pairs per HTML row.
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


public class manage_CallStat_StatInfoListReport : System.Web.UI.Page
{
    protected Label Label1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();//验证是否登录.
        B_CallNote bcnote = new B_CallNote();
        DataSet DataSetObj = bcnote.Select_Count();
        // Stays true only when no table is written, because the first pair sets it false and
        // nothing resets it.
        Boolean flag = true;
        string OutPut = "<table width=\"100%\"  border=\"0\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\"><tr class=\"spacingtitle\"><td style=\"width: 30%\"  align=\"center\" >统计项</td><td align=\"center\" >统计数据</td><td style=\"width: 30%\"  align=\"center\" >统计项</td><td align=\"center\" >统计数据</td></tr><tr class=\"tdbg\">";
        for (int i = 0; i < DataSetObj.Tables.Count; i++)
        {
            // Even indexes start a row with the left pair. Odd indexes add the right pair, close
            // the row and open a new one, so 3 tables give one full row and one row holding the
            // third pair.
            if ((i + 1) % 2 == 1)
            {
                OutPut += "<td align=\"center\"  class=\"tdbgleft\"><strong>" + DataSetObj.Tables[i].Rows[0]["Context"] + "</strong></td><td align=\"center\" >" + DataSetObj.Tables[i].Rows[0]["Num"] + "</td>";
                flag = false;
            }
            else
            {
                OutPut += "<td align=\"center\" class=\"tdbgleft\"><strong>" + DataSetObj.Tables[i].Rows[0]["Context"] + "</strong></td><td align=\"center\" >" + DataSetObj.Tables[i].Rows[0]["Num"] + "</td></tr><tr  class=\"tdbg\">";
            }
        }
        // Two empty cells are added whenever any pair was written, filling the right half of an
        // unpaired last row.
        if (!flag)
        {
            OutPut += "<td class=\"tdbgleft\"></td><td></td>";
        }
        Label1.Text = OutPut + "</tr></table>";
    }
}
