/*
 * Redirects any request that forms authentication has not marked as logged in to the configured
 * login page.
 */
using System;
using System.Web;
using System.Web.Security;

namespace EvreTix.BLL
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class B_Admin
    {
        /// <summary>
        /// 未登录时转到登录页(带 ReturnUrl),并结束当前页面
        /// </summary>
        public void CheckIsLogin()
        {
            HttpContext context = HttpContext.Current;
            if (!context.Request.IsAuthenticated)
            {
                // RawUrl keeps the path and query, and it is URL-encoded so that it survives as a
                // single ReturnUrl value.
                context.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl));
            }
        }
    }
}
