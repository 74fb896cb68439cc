<%@ Page Language="C#" AutoEventWireup="true" CodeFile="RewardEdit.aspx.cs" Inherits="RewardEdit"
    MasterPageFile="~/MasterPage.master" Title="POGS Web Admin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="Server">
<div class="con-right-side">
    <div class="header-side">
        <asp:Label ID="lbHeader" Text="Reward Setting" runat="server"></asp:Label></div>
    <table>
        <tr><td><asp:Label ID="lbRewardName" runat="server" /></td><td><asp:TextBox ID="txtRewardName" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbPointBaseOn" runat="server" /></td><td><asp:DropDownList ID="DdlPointBaseOn" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbCalculatePrice" runat="server" /></td><td><asp:TextBox ID="txtCalculatePrice" Text="0" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbPerPoint" runat="server" /></td><td><asp:TextBox ID="txtPerPoint" Text="0" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbStartPrice" runat="server" /></td><td><asp:TextBox ID="txtStartPrice" Text="0" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkRoundingUp" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkServiceCharge" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbStartDate" runat="server" /></td><td><asp:TextBox ID="txtStartDate" placeholder="dd/MM/yyyy" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lbEndDate" runat="server" /></td><td><asp:TextBox ID="txtEndDate" placeholder="dd/MM/yyyy" runat="server" /></td></tr>
    </table>
    <asp:Button ID="bntSave" Text="Save" runat="server" OnClick="bntSave_Click" />
</div>
    <script language="javascript" type="text/javascript">
        <%= script %>
    </script>
</asp:Content>
