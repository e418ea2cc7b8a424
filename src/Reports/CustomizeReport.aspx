<%@ Page Language="C#" AutoEventWireup="true" CodeFile="CustomizeReport.aspx.cs" Inherits="Reports_CustomizeReport" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Customize Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table>
            <tr>
                <td>From Date</td>
                <td><telerik:RadDatePicker ID="dtp_FromDate" runat="server" /></td>
                <td>To Date</td>
                <td><telerik:RadDatePicker ID="dtp_ToDate" runat="server" /></td>
            </tr>
            <tr>
                <td>Code Prefix</td>
                <td><asp:TextBox ID="txt_Prefix" runat="server" MaxLength="1" /></td>
                <td>Code Length</td>
                <td>
                    <telerik:RadComboBox ID="drp_Prefix" runat="server">
                        <asp:ListItem Text="4" />
                        <asp:ListItem Text="5" />
                        <asp:ListItem Text="6" />
                        <asp:ListItem Text="8" />
                        <asp:ListItem Text="10" />
                    </telerik:RadComboBox>
                </td>
            </tr>
            <tr>
                <td colspan="4"><asp:CheckBox ID="chk_FilterEmployee" runat="server" Text="Filter Employee" /></td>
            </tr>
            <tr>
                <td>Employee Code</td>
                <td><asp:TextBox ID="txt_EmployeeCode" runat="server" /> <asp:CheckBox ID="chk_IsExcat" runat="server" Text="Exact" /></td>
                <td>Employee Name</td>
                <td><asp:TextBox ID="txt_EmployeeName" runat="server" /></td>
            </tr>
            <tr>
                <td>Category</td>
                <td><telerik:RadComboBox ID="drp_Category" runat="server" /></td>
                <td>Designation</td>
                <td><telerik:RadComboBox ID="drp_Designation" runat="server" /></td>
            </tr>
            <tr>
                <td>Location</td>
                <td><telerik:RadComboBox ID="drp_Location" runat="server" /></td>
                <td>Employment Type</td>
                <td><telerik:RadComboBox ID="drp_EmploymentType" runat="server" /></td>
            </tr>
            <tr>
                <td colspan="4">
                    <asp:CheckBox ID="chk_IsCustomFilter" runat="server" Text="Custom Filter" AutoPostBack="true" OnCheckedChanged="chk_IsCustomFilter_OnCheckedChanged" />
                </td>
            </tr>
            <tr>
                <td>Company</td>
                <td><telerik:RadListBox ID="lst_company" runat="server" /></td>
                <td>Department</td>
                <td><telerik:RadListBox ID="lst_Department" runat="server" OnSelectedIndexChanged="lst_Department_OnSelectedIndexChanged" /></td>
            </tr>
        </table>
        <asp:Button ID="btn_Generate" runat="server" Text="Generate" OnClick="btn_Generate_Click" />
        <asp:Label ID="lbl_Message" runat="server" ForeColor="Red" />
        <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
        <telerik:RadWindow ID="MonthlyDialog" runat="server">
            <telerik:RadGrid ID="dg_SelectedFields" runat="server" OnNeedDataSource="dg_SelectedFields_NeedDataSource" OnItemDataBound="dg_SelectedFields_ItemDataBound">
                <Columns>
                    <telerik:GridCheckBoxColumn UniqueName="chk_SelectField" DataField="chk_Check" HeaderText="Saved" />
                    <telerik:GridClientSelectColumn UniqueName="chk_Check" HeaderText="Select" />
                    <telerik:GridBoundColumn UniqueName="ReportValue" DataField="ReportValue" HeaderText="Field" />
                    <telerik:GridBoundColumn UniqueName="ReportHeader" DataField="ReportHeader" HeaderText="Header" />
                </Columns>
            </telerik:RadGrid>
            Group 1
            <telerik:RadComboBox ID="drp_Group1" runat="server">
                <asp:ListItem Text="None" />
                <asp:ListItem Text="CompanyFName" />
                <asp:ListItem Text="DepartmentSName" />
                <asp:ListItem Text="CategorySName" />
                <asp:ListItem Text="Designation" />
                <asp:ListItem Text="Location" />
                <asp:ListItem Text="EmployeeCode" />
                <asp:ListItem Text="AttendanceDate" />
            </telerik:RadComboBox>
            Group 2
            <telerik:RadComboBox ID="drp_Group2" runat="server">
                <asp:ListItem Text="None" />
                <asp:ListItem Text="CompanyFName" />
                <asp:ListItem Text="DepartmentSName" />
                <asp:ListItem Text="CategorySName" />
                <asp:ListItem Text="Designation" />
                <asp:ListItem Text="Location" />
                <asp:ListItem Text="EmployeeCode" />
                <asp:ListItem Text="AttendanceDate" />
            </telerik:RadComboBox>
            <asp:Button ID="btn_Close" runat="server" Text="Close" OnClick="btn_Close_OnClick" />
        </telerik:RadWindow>
    </form>
</body>
</html>
