/*
 * Checks the admin login, then lists every call note in GridView1, twenty rows per page, through a
 * PagedDataSource over Select_All. It also builds first, previous, next and last links, the page
 * counters and a page-number drop-down.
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


public class manage_CallStat_StatVisitorReport : System.Web.UI.Page
{
    protected GridView GridView1;
    protected Label Allnum;
    protected Label Toppage;
    protected Label Prevpage;
    protected Label Nextpage;
    protected Label Endpage;
    protected Label Nowpage;
    protected Label PageCount;
    protected Label PageSize;
    protected DropDownList DropDownList1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();//验证是否登录.
        B_CallNote cb = new B_CallNote();
        DataTable dt = cb.Select_All();

        int intCurrentpage;
        // A posted drop-down value takes priority over the CurrentPage query value.
        // Convert.ToInt32 turns a missing value into 0, which the check below raises to page 1.
        if (Request.Form["DropDownList1"] != null)
        {
            intCurrentpage = Convert.ToInt32(Request.Form["DropDownList1"]);
        }
        else
        {
            intCurrentpage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (intCurrentpage <= 0)
            intCurrentpage = 1;
        PagedDataSource Pds1 = new PagedDataSource();
        Pds1.DataSource = dt.DefaultView;
        Pds1.AllowPaging = true;
        Pds1.PageSize = 20;
        // PagedDataSource counts pages from zero, while the links and labels count from one.
        Pds1.CurrentPageIndex = (intCurrentpage - 1);
        GridView1.DataSource = Pds1;
        GridView1.DataBind();
        Allnum.Text = dt.DefaultView.Count.ToString();
        int intPageCount = Pds1.PageCount;
        int intPrev = intCurrentpage - 1;
        int intNext = intCurrentpage + 1;
        int intLast = intPageCount;
        // Next is clamped to the last page and Previous to 0, and 0 maps back to page 1, which is
        // why the first-page link also uses 0. For example, 45 rows give 3 pages, and on page 3
        // Next points to 3 and is disabled.
        if (intPageCount > intCurrentpage)
        {
            Nextpage.Enabled = true;
        }
        else
        {
            intNext = intPageCount;
            Nextpage.Enabled = false;
        }
        if (intPrev <= 0)
        {
            intPrev = 0;
            Prevpage.Enabled = false;
        }
        else
        {
            Prevpage.Enabled = true;
        }
        Toppage.Text = "<a href=?Currentpage=0>首页</a>";
        Prevpage.Text = "<a href=?Currentpage=" + intPrev.ToString() + ">上一页</a>";
        Nextpage.Text = "<a href=?Currentpage=" + intNext.ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + intLast.ToString() + ">尾页</a>";
        Nowpage.Text = intCurrentpage.ToString();
        PageCount.Text = intPageCount.ToString();
        PageSize.Text = Pds1.PageSize.ToString();

        // Options 1 to the page count are added on each request. Each option's text is also the
        // value posted back above.
        for (int i = 1; i <= intPageCount; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }

    }

    /// <summary>
    /// Returns the location text that B_IPScaner.IPLocation gives for an IP address.
    /// </summary>
    public string GetIP(string ip)
    {
        B_IPScaner ips = new B_IPScaner();
        return ips.IPLocation(ip);
    }

}
