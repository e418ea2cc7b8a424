// Stand-in for Telerik's RadGrid (no registry serves Telerik): a GridView whose rows are GridItems,
// with the NeedDataSource/ItemDataBound events and the column types eTimeMate's pages use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);

    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);

    public class GridNeedDataSourceEventArgs : EventArgs
    {
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
    }

    public class GridItem : GridViewRow
    {
        public GridItem(int rowIndex, int dataItemIndex, DataControlRowType rowType, DataControlRowState rowState)
            : base(rowIndex, dataItemIndex, rowType, rowState)
        {
        }

        public bool Selected
        {
            get
            {
                CheckBox checkBox = SelectCheckBox();
                return checkBox != null && checkBox.Checked;
            }
            // Selected reads and writes the checkbox of a GridClientSelectColumn, and the setter
            // throws when the grid has none. In Telerik, Selected is the item's own state.
            set { SelectCheckBox().Checked = value; }
        }

        private CheckBox SelectCheckBox()
        {
            return Cells.Cast<DataControlFieldCell>().Where(cell => cell.ContainingField is GridClientSelectColumn)
                .SelectMany(cell => cell.Controls.OfType<CheckBox>()).FirstOrDefault();
        }
    }

    public class GridEditableItem : GridItem
    {
        public GridEditableItem(int rowIndex, int dataItemIndex, DataControlRowType rowType, DataControlRowState rowState)
            : base(rowIndex, dataItemIndex, rowType, rowState)
        {
        }

        public TableCell this[string uniqueName]
        {
            get { return Cells.Cast<DataControlFieldCell>().First(cell => ((GridBoundColumn)cell.ContainingField).UniqueName == uniqueName); }
        }
    }

    public class GridDataItem : GridEditableItem
    {
        public GridDataItem(int rowIndex, int dataItemIndex, DataControlRowType rowType, DataControlRowState rowState)
            : base(rowIndex, dataItemIndex, rowType, rowState)
        {
        }
    }

    public class GridBoundColumn : DataControlField
    {
        public string UniqueName { get; set; }
        public string DataField { get; set; }

        protected override DataControlField CreateField()
        {
            return new GridBoundColumn();
        }

        public override void InitializeCell(DataControlFieldCell cell, DataControlCellType cellType, DataControlRowState rowState, int rowIndex)
        {
            base.InitializeCell(cell, cellType, rowState, rowIndex);
            if (cellType == DataControlCellType.DataCell)
            {
                Control control = CreateControl();
                if (control != null)
                {
                    cell.Controls.Add(control);
                }
                if (!string.IsNullOrEmpty(DataField))
                {
                    cell.DataBinding += (sender, e) => Bind(cell, DataBinder.GetPropertyValue(DataBinder.GetDataItem(cell.NamingContainer), DataField));
                }
            }
        }

        protected virtual Control CreateControl()
        {
            return null;
        }

        protected virtual void Bind(TableCell cell, object value)
        {
            cell.Text = Convert.ToString(value);
        }
    }

    public class GridCheckBoxColumn : GridBoundColumn
    {
        protected override Control CreateControl()
        {
            return new CheckBox { Enabled = false };
        }

        protected override void Bind(TableCell cell, object value)
        {
            ((CheckBox)cell.Controls[0]).Checked = Convert.ToBoolean(value);
        }
    }

    public class GridClientSelectColumn : GridBoundColumn
    {
        protected override Control CreateControl()
        {
            return new CheckBox();
        }
    }

    public class RadGrid : GridView
    {
        public event GridNeedDataSourceEventHandler NeedDataSource;
        public event GridItemEventHandler ItemDataBound;

        public RadGrid()
        {
            // Telerik's RadGrid generates columns from the data unless AutoGenerateColumns is
            // false, but here they are off by default.
            AutoGenerateColumns = false;
        }

        public List<GridDataItem> SelectedItems
        {
            get { return Rows.Cast<GridViewRow>().OfType<GridDataItem>().Where(item => item.Selected).ToList(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // NeedDataSource fires only on the first load here. Telerik also raises it on
            // postbacks that need data, such as paging, sorting or Rebind.
            if (!Page.IsPostBack)
            {
                if (NeedDataSource != null)
                {
                    NeedDataSource(this, new GridNeedDataSourceEventArgs());
                }
                DataBind();
            }
        }

        protected override GridViewRow CreateRow(int rowIndex, int dataSourceIndex, DataControlRowType rowType, DataControlRowState rowState)
        {
            if (rowType == DataControlRowType.DataRow)
            {
                return new GridDataItem(rowIndex, dataSourceIndex, rowType, rowState);
            }
            return new GridItem(rowIndex, dataSourceIndex, rowType, rowState);
        }

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            base.OnRowDataBound(e);
            if (ItemDataBound != null)
            {
                ItemDataBound(this, new GridItemEventArgs((GridItem)e.Row));
            }
        }
    }
}
