<%@ Page Language="C#" AutoEventWireup="true" CodeFile="RewardSetBranch.aspx.cs" Inherits="RewardSetBranch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>POGS Web Admin</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lbHeader" Text="Set Branch" runat="server" />:
        <asp:Label ID="lbRewardName" runat="server" />
        <asp:CheckBoxList ID="chkBranch" runat="server" />
        <asp:Button ID="bntSave" Text="Save" runat="server" OnClick="bntSave_Click" />
    </form>
    <script language="javascript" type="text/javascript">
        <%= script %>
    </script>
</body>
</html>
