<%@ Page Language="C#" %>
<%-- Stand-in for the POGS sign-in, which is not rebuilt here: it checks nothing, keeps the staff ID and language in the Session and goes to the reward list. --%>
<script runat="server">
    protected void bntSignIn_Click(object sender, EventArgs e)
    {
        Session["StaffID"] = txtStaffID.Text;
        Session["LangID"] = ddlLang.SelectedValue;
        Response.Redirect("~/rewardmanagement.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<body>
    <form runat="server">
        Staff ID <asp:TextBox ID="txtStaffID" Text="1" runat="server" />
        <asp:DropDownList ID="ddlLang" runat="server">
            <asp:ListItem Value="2" Text="Thai" />
            <asp:ListItem Value="1" Text="English" />
        </asp:DropDownList>
        <asp:Button ID="bntSignIn" Text="Sign in" OnClick="bntSignIn_Click" runat="server" />
    </form>
</body>
</html>
