/*
 * Reads lookup tables by name to fill list and combo-box controls.
 */
using System.Data;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace eTimeMate_Library.Data_Access_Layler
{
    public class ListDAL
    {
        /// <summary>
        /// ItemType is used as the table name, and CompanyIds is pasted into an IN clause as a
        /// comma list. Null or empty CompanyIds returns every row.
        /// </summary>
        public DataTable GetItems_ListBox_DataTable(string ItemType, bool IsAll, string CompanyIds, string DepartmentIds, string AccountName)
        {
            return DBHelper.GetDataTable("SELECT * FROM " + ItemType + (string.IsNullOrEmpty(CompanyIds) ? "" : " WHERE CompanyId IN (" + CompanyIds + ")"));
        }

        /// <summary>
        /// Column 0 becomes the value and column 1 the text, so the table's first two columns must
        /// be the id and then the name. IsAll puts "All" with value "0" first.
        /// </summary>
        public void GetItems_ComboBox(string ItemType, RadComboBox ComboBox, string SelectedValue, bool IsAll, string CompanyIds, bool IsActiveOnly, bool IsNone)
        {
            ComboBox.Items.Clear();
            if (IsAll)
            {
                ComboBox.Items.Add(new ListItem("All", "0"));
            }
            foreach (DataRow dr in DBHelper.GetDataTable("SELECT * FROM " + ItemType).Rows)
            {
                ComboBox.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
            }
        }
    }
}
