<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FundAllocationSettings.aspx.cs" Inherits="PaymentGateway_FundAllocationSettings" %>
<%@ Register TagPrefix="uc" TagName="PopupHeader" Src="~/UserControls/PopupHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="PGNavigator" Src="~/UserControls/PGNavigator.ascx" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="FundAllocationSettings" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Fund Allocation Settings</title>
    <%= strCSS %>
    <% if (IsMobileRequest || IsTabletRequest) { %><meta name="viewport" content="width=device-width, initial-scale=1" /><% } %>
    <uc:PopupHeader ID="PopupHeader1" runat="server" />
</head>
<body>
    <form id="FundAllocationSettings" runat="server">
        <uc:PGNavigator ID="PGMenus1" runat="server" />
        <input type="hidden" id="hUserId" runat="server" />
        <input type="hidden" id="hGroupId" runat="server" />
        <input type="hidden" id="hDealerCode" runat="server" />
        <input type="hidden" id="hGroupCode" runat="server" />
        <input type="hidden" id="hManagerIP" runat="server" />
        <input type="hidden" id="hKey" runat="server" />
        <input type="hidden" id="hdbalance" runat="server" />
        <input type="hidden" id="hdWDFlag" runat="server" />
        <input type="hidden" id="hidErrMsgTitle" runat="server" />
        <h3>Fund Allocation Settings</h3>
        <asp:GridView ID="gvFASettings" runat="server" CssClass="grid" AutoGenerateColumns="false"
            OnRowCommand="gvFASettings_RowCommand" OnRowCreated="gvFASettings_RowCreated" OnRowDataBound="gvFASettings_RowDataBound">
            <Columns>
                <asp:BoundField DataField="sProductName" HeaderText="hdrProductName" />
                <asp:TemplateField HeaderText="hdrPriority">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgMoveUp" runat="server" CommandName="SelectUp" ImageUrl="~/Images/blank.png" AlternateText="Up" ToolTip="Move up" />
                        <asp:ImageButton ID="imgMoveDown" runat="server" CommandName="SelectDown" ImageUrl="~/Images/blank.png" AlternateText="Down" ToolTip="Move down" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <ft:FTWebButton ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <table><tr><td id="lblText" runat="server"></td></tr></table>
    </form>
</body>
</html>
