public partial class PaymentGateway_FundAllocationSettings
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected UserControls_PopupHeader PopupHeader1;
    protected UserControls_PGNavigator PGMenus1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hUserId;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hGroupId;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hDealerCode;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hGroupCode;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hManagerIP;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hKey;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdbalance;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdWDFlag;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidErrMsgTitle;
    protected System.Web.UI.WebControls.GridView gvFASettings;
    protected FTWebControl.FTWebButton btnSubmit;
    protected System.Web.UI.HtmlControls.HtmlTableCell lblText;
    protected System.Web.UI.HtmlControls.HtmlForm FundAllocationSettings;
}
