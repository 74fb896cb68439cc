<%@ Page Language="C#" AutoEventWireup="true" CodeFile="rewardmanagement.aspx.cs" Inherits="RewardManagement"
    EnableEventValidation="false" MasterPageFile="~/MasterPage.master" Title="POGS Web Admin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="Server">
<script language="javascript" type="text/javascript">
    function confirmActive()
    {  
         if(confirm("Confirm status change?"))
            window.location.href = 'rewardmanagement.aspx?KeyID='+currentKeyID
         else 
            currentKeyID='';
    }
    function confirmDelete()
     {  
         if(confirm("Confirm delete?"))
            window.location.href = 'rewardmanagement.aspx?DeleteID='+currentKeyID
         else 
            currentKeyID='';
     }
    function ActivateClick(strID)
    {
        currentKeyID = strID
        self.setTimeout("confirmActive()", 250);
        return false;
    }
    function DeleteClick(strID)
    {
        currentKeyID = strID
        self.setTimeout("confirmDelete()", 250); 
        return false;
    } 
    
    var myWindow;
    function OpenWindow(vTarget)
    {
        myWindow = window.open(vTarget, "subWindow", "width=400,height=550,scrollbars=YES");
        myWindow.focus();
    }
</script>
<div class="con-right-side">
    <div class="con-right-side2b">
        <div class="header-side">
            <asp:Label ID="lbHeader" Text="Reward Setting" runat="server"></asp:Label>
            <asp:Label ID="Label1" runat="server"></asp:Label></div>
        <div class="menu-right-side">
            <div class="m-result-h2">
                <div style="float: left; width: 165px">
                    <asp:Button Class="button_add" ID="bntAdd" Text="Add Reward" runat="server" OnClick="bntAdd_Click" />
                </div>
                <div align="right">
                    <asp:DropDownList ID="DdlFillterData" AutoPostBack="true" 
                        onselectedindexchanged="DdlFillterData_SelectedIndexChanged" runat="server">
                    </asp:DropDownList>
                    <asp:UpdatePanel ID="updatepanel2" runat="server">
                        <ContentTemplate>
                            <div style="width: 100%; height: 100%; max-height: 600px; overflow: auto">
                                <asp:GridView ID="GridReward" AutoGenerateColumns="false" PageSize="20" AllowPaging="True"
                                    OnPageIndexChanging="GridReward_PageIndexChanging" OnRowDataBound="GridReward_RowDataBound"
                                    runat="server" EmptyDataText="No Data.">
                                    <Columns>
                                        <asp:BoundField ItemStyle-Width="75px" DataField="RewardSettingID" HeaderText="ID">
                                            <ItemStyle HorizontalAlign="Center" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="250px" DataField="RewardName" HeaderText="Reward Name">
                                            <ItemStyle HorizontalAlign="Left" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="150px" DataField="Description" HeaderText="Reward Type">
                                            <ItemStyle HorizontalAlign="Left" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="100px" DataField="CalculatePrice" HeaderText="Per Price"
                                            DataFormatString="{0:n2}">
                                            <ItemStyle HorizontalAlign="Right" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="80px" DataField="PerPoint" HeaderText="Per Point"
                                            DataFormatString="{0:n}">
                                            <ItemStyle HorizontalAlign="Right" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="80px" DataField="StartPriceForCalculatePoint" HeaderText="Start Calculate"
                                            DataFormatString="{0:n}">
                                            <ItemStyle HorizontalAlign="Right" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="120px" DataField="StartPointTime" HeaderText="Start Date"
                                            DataFormatString="{0:dd-MM-yyyy}">
                                            <ItemStyle HorizontalAlign="Center" />
                                        </asp:BoundField>
                                        <asp:BoundField ItemStyle-Width="120px" DataField="EndPointTime" HeaderText="End Date"
                                            DataFormatString="{0:dd-MM-yyyy}">
                                            <ItemStyle HorizontalAlign="Center" />
                                        </asp:BoundField> 
                                        <asp:TemplateField HeaderText="Status" ItemStyle-HorizontalAlign="Center" ItemStyle-Width="60px">
                                            <ItemTemplate>
                                                <asp:ImageButton runat="server" ImageUrl='<%#Eval("PictureURL") %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Change Status" ItemStyle-HorizontalAlign="Center"
                                            ItemStyle-Width="80px">
                                            <ItemTemplate>
                                                <asp:ImageButton runat="server" ImageUrl="~/images/t3.gif" OnClientClick='<%# String.Format("return ActivateClick(\"{0}\")", Eval("RewardSettingID")) %>' />
                                            </ItemTemplate>
                                        </asp:TemplateField>                                       
                                        <asp:TemplateField HeaderText="Edit" ItemStyle-HorizontalAlign="Center" ItemStyle-Width="50px">
                                            <ItemTemplate>
                                                <a href='RewardEdit.aspx?KeyID=<%# Eval("RewardSettingID") %>'>
                                                    <img alt="" src="images/t1.gif" style="border: 0px solid;" /></a>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                          <asp:TemplateField HeaderText="Set Branch" ItemStyle-HorizontalAlign="Center" ItemStyle-Width="75px">
                                            <ItemTemplate> 
                                                <a href='javascript:void(0)' onclick="javascript:OpenWindow('RewardSetBranch.aspx?KeyID=<%# Eval("RewardSettingID") %>')">
                                                    <img alt="" src="images/branch-icon.png" style="border: 0px solid;height:20px" /></a>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                        <asp:TemplateField HeaderText="Delete" ItemStyle-HorizontalAlign="Center" ItemStyle-Width="50px">
                                            <ItemTemplate>
                                                <a href="javascript:void(0)" onclick='<%# String.Format("DeleteClick(\"{0}\")", Eval("RewardSettingID")) %>'>
                                                    <img alt="" src="images/t2.gif" style="border: 0px solid;" /></a>
                                            </ItemTemplate>
                                        </asp:TemplateField>
                                    </Columns>
                                </asp:GridView>
                            </div>
                        </ContentTemplate>
                        <Triggers>
                            <asp:AsyncPostBackTrigger ControlID="DdlFillterData" EventName="SelectedIndexChanged">
                            </asp:AsyncPostBackTrigger>
                        </Triggers>
                    </asp:UpdatePanel>
                </div>
            </div>
            <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <Triggers>
                    <asp:PostBackTrigger ControlID="GridReward" />
                </Triggers>
            </asp:UpdatePanel>
        </div>
    </div>
    <div class="clear">
        &nbsp;</div>
</div>
    <script language="javascript" type="text/javascript">
        <%= script %> 
    </script>
</asp:Content>
