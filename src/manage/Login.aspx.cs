/*
 * Login page code-behind. It checks the typed user name and password with forms authentication,
 * issues a non-persistent auth cookie, and redirects either to ReturnUrl or to the default page.
 */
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
        // Authenticate checks the pair against the credentials stored in the application
        // configuration.
        if (FormsAuthentication.Authenticate(TxtUserName.Text, TxtPassword.Text))
        {
            if (Request.QueryString["ReturnUrl"] == null)
            {
                //Mono 的 RedirectFromLoginPage 不用 defaultUrl,没有 ReturnUrl 时转到默认页
                FormsAuthentication.SetAuthCookie(TxtUserName.Text, false);
                Response.Redirect(FormsAuthentication.DefaultUrl);
            }
            else
            {
                FormsAuthentication.RedirectFromLoginPage(TxtUserName.Text, false);//回到登录前的页面
            }
        }
        else
        {
            LblMessage.Text = "用户名或密码错误";
        }
    }
}
