<%@ Application Language="C#" %>
<%-- Stand-in for eTimeMate's sign-in: each new session is signed in as a seeded user, the one named by ?user= on its first request (the admin by default). --%>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="eTimeMate_Library.ClassObj" %>
<%@ Import Namespace="eTimeMate_Library.Data_Access_Layler" %>
<script runat="server">
    void Session_Start(object sender, EventArgs e)
    {
        DataRow dr = DBHelper.GetDataTable("SELECT * FROM SystemUsers WHERE UserName = @p0", Request.QueryString["user"] ?? "admin").Rows[0];
        Session["objSystemUser"] = new SystemUser
        {
            IsAdmin = Convert.ToBoolean(dr["IsAdmin"]),
            strCompanyIds = dr["CompanyIds"].ToString(),
            DepartmentIds = dr["DepartmentIds"].ToString(),
            LocationIds = dr["LocationIds"].ToString()
        };
    }
</script>
