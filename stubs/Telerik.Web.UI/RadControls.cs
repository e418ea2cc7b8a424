// Stand-in for Telerik UI for ASP.NET AJAX (no registry serves it): small working replacements,
// built on System.Web controls, with only the members eTimeMate's pages use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadComboBox : DropDownList
    {
        /// <summary>
        /// Setting Text to a value that matches no item leaves the selection unchanged here.
        /// Telerik's RadComboBox shows the given text in its input instead.
        /// </summary>
        public override string Text
        {
            get { return SelectedItem == null ? "" : SelectedItem.Text; }
            set
            {
                ListItem item = Items.FindByText(value ?? "");
                if (item != null)
                {
                    ClearSelection();
                    item.Selected = true;
                }
            }
        }
    }

    public class RadListBoxItem
    {
        private readonly ListItem item;

        public RadListBoxItem(ListItem item)
        {
            this.item = item;
        }

        public bool Checked { get { return item.Selected; } }
        public string Value { get { return item.Value; } }
    }

    [ParseChildren(true)]
    public class RadListBox : CheckBoxList
    {
        public new List<RadListBoxItem> Items
        {
            // Each get builds a new list, so adding or removing entries through it changes
            // nothing, unlike Telerik's live item collection.
            get { return base.Items.Cast<ListItem>().Select(item => new RadListBoxItem(item)).ToList(); }
        }
    }

    public class RadDatePicker : TextBox
    {
        public DateTime? SelectedDate
        {
            get
            {
                DateTime date;
                return DateTime.TryParse(Text, out date) ? date : (DateTime?)null;
            }
            set { Text = value.HasValue ? value.Value.ToString("yyyy-MM-dd") : ""; }
        }
    }

    public class RadWindow : Panel
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string script = "var w = new Sys.Component(); w.set_id('" + ClientID + "'); w.close = function () { $get('" + ClientID
                + "').style.display = 'none'; }; Sys.Application.addComponent(w);";
            ScriptManager.RegisterStartupScript(this, typeof(RadWindow), ClientID, script, true);
        }
    }

    public class RadProgressArea : WebControl
    {
        public string HeaderText { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Upload.RadProgressContext progress = Upload.RadProgressContext.Current;
            writer.Write("<b>" + HttpUtility.HtmlEncode(HeaderText) + "</b> <span>" + HttpUtility.HtmlEncode(progress.CurrentOperationText)
                + "</span> <span>" + progress.PrimaryPercent + "% / " + progress.SecondaryPercent + "%</span>"
                + (progress.OperationComplete ? " <span>Complete</span>" : ""));
        }
    }
}

namespace Telerik.Web.UI.Upload
{
    public class RadProgressContext
    {
        public static RadProgressContext Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context.Items[typeof(RadProgressContext)] == null)
                {
                    context.Items[typeof(RadProgressContext)] = new RadProgressContext();
                }
                return (RadProgressContext)context.Items[typeof(RadProgressContext)];
            }
        }

        public int PrimaryTotal { get; set; }
        public int PrimaryValue { get; set; }
        public int PrimaryPercent { get; set; }
        public int SecondaryPercent { get; set; }
        public int TimeEstimated { get; set; }
        public string CurrentOperationText { get; set; }
        public bool OperationComplete { get; set; }
    }
}
