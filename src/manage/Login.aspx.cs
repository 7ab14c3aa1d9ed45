using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public class manage_Login : System.Web.UI.Page
{
    protected TextBox TxtUserName;
    protected TextBox TxtPassword;
    protected Button BtnLogin;
    protected Label LblMessage;
    protected HtmlForm form1;

    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        if (FormsAuthentication.Authenticate(TxtUserName.Text, TxtPassword.Text))
        {
            FormsAuthentication.RedirectFromLoginPage(TxtUserName.Text, false);//回到登录前的页面
        }
        else
        {
            LblMessage.Text = "用户名或密码错误";
        }
    }
}
