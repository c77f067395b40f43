using System;
using System.Configuration;

namespace FT.PaymentGateway
{
    /// <summary>
    /// The gateway's pages. The gateway opens a page with its values on the request; each one passed is kept in
    /// Session under the same name before the page loads.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        private static readonly string[] GatewayValues = { "Product", "UserID", "GroupId", "SessionID", "DealerCode", "GroupCode", "ManagerId" };

        protected string ErrorMessageTitle
        {
            get { return ConfigurationManager.AppSettings["ErrorMessageTitle"]; }
        }

        protected override void OnLoad(EventArgs e)
        {
            foreach (string name in GatewayValues)
            {
                if (Request.QueryString[name] != null)
                    Session[name] = Request.QueryString[name];
            }
            base.OnLoad(e);
        }
    }
}
