// Stand-in for the DevExpress.Web library, written from this program's callers: the grid,
// built on the framework's DataBoundControl. It binds from DataSource or DataSourceID, renders
// its rows as a table (header captions, visible columns, pager), instantiates each column's
// DataItemTemplate per row and raises the row and cell events while binding; a command column edits
// a row in place and hands the values to the data source's update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum GridViewRowType { Data, Header, EmptyDataRow }

    public enum ColumnCommandButtonType { Edit }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);
    public delegate void ASPxGridViewTableDataCellEventHandler(object sender, ASPxGridViewTableDataCellEventArgs e);

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridView : DataBoundControl, INamingContainer, IPostBackEventHandler
    {
        GridViewColumnCollection columns;
        readonly ASPxGridViewPagerSettings settingsPager = new ASPxGridViewPagerSettings();
        readonly GridViewStyles styles = new GridViewStyles();
        List<object> boundRows;
        readonly List<GridViewTableRow> pageRows = new List<GridViewTableRow>();
        TableRow headerRow;

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewColumnCollection Columns
        {
            get
            {
                if (columns == null)
                {
                    columns = new GridViewColumnCollection();
                    if (IsTrackingViewState) ((IStateManager)columns).TrackViewState();
                }
                return columns;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
        public ASPxGridViewPagerSettings SettingsPager { get { return settingsPager; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
        public GridViewStyles Styles { get { return styles; } }

        public string KeyFieldName
        {
            get { return (string)ViewState["KeyFieldName"] ?? ""; }
            set { ViewState["KeyFieldName"] = value; }
        }

        public string FilterExpression
        {
            get { return (string)ViewState["FilterExpression"] ?? ""; }
            set { ViewState["FilterExpression"] = value; }
        }

        public int PageIndex
        {
            get { return (int?)ViewState["PageIndex"] ?? 0; }
            set
            {
                if (value == PageIndex) return;
                ViewState["PageIndex"] = value;
                if (Initialized) RequiresDataBinding = true;
            }
        }

        public int VisibleRowCount { get { return (int?)ViewState["RowCount"] ?? 0; } }

        /// <summary>The row being edited (a command column's Edit link), -1 when none.</summary>
        public int EditingRowVisibleIndex { get { return (int?)ViewState["Edit"] ?? -1; } }

        public event ASPxGridViewTableRowEventHandler HtmlRowCreated;
        public event ASPxGridViewTableRowEventHandler HtmlRowPrepared;
        public event ASPxGridViewTableDataCellEventHandler HtmlDataCellPrepared;
        public event EventHandler PageIndexChanged;

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            // boundRows is filled only by a DataBind in the same request. After a postback that
            // does not rebind, this returns null for every index, whereas DevExpress fetches the
            // row values from its data source.
            if (boundRows == null || visibleIndex < 0 || visibleIndex >= boundRows.Count) return null;
            object item = boundRows[visibleIndex];
            if (fieldNames.Length == 1) return Eval(item, fieldNames[0]);
            return fieldNames.Select(f => Eval(item, f)).ToArray();
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            EnsureChildControls();
            GridViewTableRow row = pageRows.FirstOrDefault(r => r.VisibleIndex == visibleIndex);
            if (row == null) return null;
            foreach (GridViewDataItemTemplateContainer container in row.Containers)
            {
                if (column != null && container.Column != column) continue;
                Control found = FindInScope(container, id);
                if (found != null) return found;
            }
            return null;
        }

        static Control FindInScope(Control parent, string id)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.ID == id) return child;
                Control found = child is INamingContainer ? null : FindInScope(child, id);
                if (found != null) return found;
            }
            return null;
        }

        internal static object Eval(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(field, true);
            return property == null ? null : property.GetValue(item);
        }

        internal List<object> ExportRows()
        {
            if (boundRows == null && (DataSource != null || DataSourceID.Length > 0)) DataBind();
            return boundRows ?? new List<object>();
        }

        internal List<GridViewColumn> OrderedColumns(bool visibleOnly)
        {
            List<GridViewColumn> list = new List<GridViewColumn>();
            for (int i = 0; i < Columns.Count; i++)
                if (!visibleOnly || Columns[i].Visible) list.Add(Columns[i]);
            return list.OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList();
        }

        int PageSize { get { return SettingsPager.PageSize; } }

        protected override void PerformDataBinding(IEnumerable data)
        {
            base.PerformDataBinding(data);
            boundRows = data == null ? new List<object>() : data.Cast<object>().ToList();
            int total = boundRows.Count, first = 0, count = total;
            if (PageSize > 0)
            {
                int pages = Math.Max(1, (total + PageSize - 1) / PageSize);
                if (PageIndex >= pages) ViewState["PageIndex"] = pages - 1;
                if (PageIndex < 0) ViewState["PageIndex"] = 0;
                first = PageIndex * PageSize;
                count = Math.Min(PageSize, total - first);
            }
            List<GridViewColumn> visible = OrderedColumns(true);
            ViewState["RowCount"] = total;
            ViewState["First"] = first;
            ViewState["Count"] = count;
            ViewState["Cols"] = visible.Select(c => Columns.IndexOf(c)).ToArray();
            string key = KeyFieldName;
            ViewState["Keys"] = key.Length == 0 ? null
                : boundRows.Skip(first).Take(count).Select(r => Eval(r, key)).ToArray();
            Controls.Clear();
            ClearChildViewState();
            ChildControlsCreated = true;
            CreateTable(boundRows.Skip(first).Take(count).ToList());
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            if (ViewState["Count"] != null) CreateTable(null);
        }

        void CreateTable(List<object> items)
        {
            bool binding = items != null;
            pageRows.Clear();
            int first = (int)ViewState["First"], count = (int)ViewState["Count"];
            int[] cols = (int[])ViewState["Cols"];
            object[] keys = (object[])ViewState["Keys"];
            Table table = new Table { CellSpacing = 0 };
            Controls.Add(table);
            headerRow = new TableRow { TableSection = TableRowSection.TableHeader };
            table.Rows.Add(headerRow);
            foreach (int c in cols) headerRow.Cells.Add(new TableHeaderCell());
            if (binding && HtmlRowCreated != null) HtmlRowCreated(this, new ASPxGridViewTableRowEventArgs(GridViewRowType.Header, -1, null, headerRow));
            for (int r = 0; r < count; r++)
            {
                GridViewTableRow row = new GridViewTableRow { ID = "r" + r, VisibleIndex = first + r, KeyValue = keys == null ? null : keys[r] };
                table.Rows.Add(row);
                foreach (int c in cols)
                {
                    TableCell cell = new TableCell();
                    row.Cells.Add(cell);
                    GridViewDataColumn column = Columns[c] as GridViewDataColumn;
                    if (column == null) continue;
                    if (column.DataItemTemplate != null)
                    {
                        GridViewDataItemTemplateContainer container = new GridViewDataItemTemplateContainer(
                            binding ? items[r] : null, row.VisibleIndex, row.KeyValue, column) { ID = "c" + c };
                        cell.Controls.Add(container);
                        column.DataItemTemplate.InstantiateIn(container);
                        row.Containers.Add(container);
                    }
                    else if (row.VisibleIndex == EditingRowVisibleIndex && !column.ReadOnly && column.FieldName != KeyFieldName)
                    {
                        TextBox editor = new TextBox { ID = "e" + c };
                        cell.Controls.Add(editor);
                        if (binding) editor.Text = Convert.ToString(Eval(items[r], column.FieldName));
                    }
                    else if (binding)
                    {
                        cell.Text = HttpUtility.HtmlEncode(Convert.ToString(Eval(items[r], column.FieldName)));
                    }
                }
                pageRows.Add(row);
                // HtmlRowCreated, HtmlDataCellPrepared and HtmlRowPrepared fire only while
                // binding. When rows are rebuilt from ViewState on a postback, none of them is
                // raised. DevExpress raises HtmlRowCreated whenever a row is created, including
                // that rebuild, so controls added in that handler are not recreated here.
                if (!binding) continue;
                foreach (GridViewDataItemTemplateContainer container in row.Containers) container.DataBind();
                ASPxGridViewTableRowEventArgs e = new ASPxGridViewTableRowEventArgs(GridViewRowType.Data, row.VisibleIndex, items[r], row);
                if (HtmlRowCreated != null) HtmlRowCreated(this, e);
                for (int i = 0; HtmlDataCellPrepared != null && i < row.Cells.Count; i++)
                    HtmlDataCellPrepared(this, new ASPxGridViewTableDataCellEventArgs(row.VisibleIndex, items[r]));
                if (HtmlRowPrepared != null) HtmlRowPrepared(this, e);
            }
            if (count == 0)
            {
                TableRow empty = new TableRow();
                table.Rows.Add(empty);
                empty.Cells.Add(new TableCell { ColumnSpan = Math.Max(1, cols.Length), Text = "No data to display" });
                if (binding && HtmlRowCreated != null) HtmlRowCreated(this, new ASPxGridViewTableRowEventArgs(GridViewRowType.EmptyDataRow, -1, null, empty));
            }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            if (eventArgument.StartsWith("EDIT") || eventArgument == "CANCEL" || eventArgument == "UPDATE")
            {
                if (eventArgument == "UPDATE") UpdateEditingRow();
                ViewState["Edit"] = eventArgument.StartsWith("EDIT") ? int.Parse(eventArgument.Substring(4)) : -1;
                RequiresDataBinding = true;
                return;
            }
            int page;
            if (!eventArgument.StartsWith("PN") || !int.TryParse(eventArgument.Substring(2), out page)) return;
            PageIndex = page;
            List<object> before = boundRows;
            if (PageIndexChanged != null) PageIndexChanged(this, EventArgs.Empty);
            if (boundRows == before && DataSource != null && DataSourceID.Length == 0) DataBind();
        }

        /// <summary>Hands the editing row's key and edited values to the data source's update.</summary>
        void UpdateEditingRow()
        {
            int r = EditingRowVisibleIndex - (int)ViewState["First"];
            object[] keys = (object[])ViewState["Keys"];
            if (r < 0 || keys == null || r >= keys.Length) return;
            var keyValues = new System.Collections.Specialized.OrderedDictionary { { KeyFieldName, keys[r] } };
            var values = new System.Collections.Specialized.OrderedDictionary();
            for (int c = 0; c < Columns.Count; c++)
            {
                GridViewDataColumn column = Columns[c] as GridViewDataColumn;
                if (column != null && column.DataItemTemplate == null && !column.ReadOnly && column.FieldName.Length > 0 && column.FieldName != KeyFieldName)
                    values[column.FieldName] = Page.Request.Form[UniqueID + IdSeparator + "r" + r + IdSeparator + "e" + c];
            }
            GetData().Update(keyValues, values, new System.Collections.Specialized.OrderedDictionary(), (count, ex) => ex == null);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            int[] cols = (int[])ViewState["Cols"];
            if (cols != null)
            {
                for (int i = 0; i < cols.Length; i++)
                {
                    GridViewColumn column = Columns[cols[i]];
                    TableCell header = headerRow.Cells[i];
                    GridViewDataColumn dataColumn = column as GridViewDataColumn;
                    header.Text = HttpUtility.HtmlEncode(column.Caption.Length > 0 || dataColumn == null ? column.Caption : dataColumn.FieldName);
                    header.Visible = column.Visible;
                    foreach (GridViewTableRow row in pageRows)
                    {
                        if (i >= row.Cells.Count) continue;
                        if (!column.Visible) row.Cells[i].Visible = false;
                        else if (column is GridViewCommandColumn) row.Cells[i].Text = CommandLinks(row.VisibleIndex);
                        if (column.HasCellStyle) row.Cells[i].MergeStyle(column.CellStyle);
                    }
                }
            }
            base.Render(writer);
        }

        /// <summary>A command cell: Edit, or Update and Cancel on the editing row.</summary>
        string CommandLinks(int visibleIndex)
        {
            Func<string, string, string> link = (argument, text) => "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, argument, true)) + "\">" + text + "</a> ";
            return visibleIndex == EditingRowVisibleIndex ? link("UPDATE", "Update") + link("CANCEL", "Cancel") : link("EDIT" + visibleIndex, "Edit");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            int total = VisibleRowCount;
            if (PageSize <= 0 || total <= PageSize) return;
            writer.Write("<div class=\"dxgvPager\">");
            int pages = (total + PageSize - 1) / PageSize;
            for (int p = 0; p < pages; p++)
            {
                if (p == PageIndex)
                    writer.Write("<b>" + (p + 1) + "</b> ");
                else
                    writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, "PN" + p, true)) + "\">" + (p + 1) + "</a> ");
            }
            writer.Write("</div>");
        }

        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (columns != null) ((IStateManager)columns).TrackViewState();
        }

        protected override object SaveViewState()
        {
            object own = base.SaveViewState();
            object cols = columns == null ? null : ((IStateManager)columns).SaveViewState();
            return own == null && cols == null ? null : new Pair(own, cols);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair pair = savedState as Pair;
            if (pair == null) { base.LoadViewState(savedState); return; }
            base.LoadViewState(pair.First);
            if (pair.Second != null) ((IStateManager)Columns).LoadViewState(pair.Second);
        }
    }

    class GridViewTableRow : TableRow, INamingContainer
    {
        public int VisibleIndex;
        public object KeyValue;
        public readonly List<GridViewDataItemTemplateContainer> Containers = new List<GridViewDataItemTemplateContainer>();
    }

    public class ASPxGridViewPagerSettings
    {
        int pageSize = 10;

        [NotifyParentProperty(true)]
        public int PageSize { get { return pageSize; } set { pageSize = value; } }
    }

    public class GridViewStyles
    {
        /// <summary>
        /// CssFilePath is stored but never used when rendering. DevExpress links the named
        /// stylesheet into the page.
        /// </summary>
        [NotifyParentProperty(true)]
        public string CssFilePath { get; set; }
    }

    public class GridViewColumn : IStateManager
    {
        readonly StateBag viewState = new StateBag();
        TableItemStyle cellStyle;

        protected StateBag ViewState { get { return viewState; } }

        public string Caption
        {
            get { return (string)viewState["Caption"] ?? ""; }
            set { viewState["Caption"] = value; }
        }

        public bool Visible
        {
            get { return (bool?)viewState["Visible"] ?? true; }
            set { viewState["Visible"] = value; }
        }

        public int VisibleIndex
        {
            get { return (int?)viewState["VisibleIndex"] ?? -1; }
            set { viewState["VisibleIndex"] = value; }
        }

        public TableItemStyle CellStyle { get { return cellStyle ?? (cellStyle = new TableItemStyle()); } }

        internal bool HasCellStyle { get { return cellStyle != null; } }

        internal void SetDirty() { viewState.SetDirty(true); }

        bool IStateManager.IsTrackingViewState { get { return ((IStateManager)viewState).IsTrackingViewState; } }
        void IStateManager.LoadViewState(object state) { ((IStateManager)viewState).LoadViewState(state); }
        object IStateManager.SaveViewState() { return ((IStateManager)viewState).SaveViewState(); }
        void IStateManager.TrackViewState() { ((IStateManager)viewState).TrackViewState(); }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName
        {
            get { return (string)ViewState["FieldName"] ?? ""; }
            set { ViewState["FieldName"] = value; }
        }

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }

        /// <summary>Not edited in the editing row.</summary>
        public bool ReadOnly
        {
            get { return (bool?)ViewState["ReadOnly"] ?? false; }
            set { ViewState["ReadOnly"] = value; }
        }
    }

    /// <summary>A column of Edit links (ShowEditButton): the row's values are edited in place and handed to the data source's update.</summary>
    public class GridViewCommandColumn : GridViewColumn
    {
        public bool ShowEditButton { get; set; }
    }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
    }

    public class GridViewColumnCollection : StateManagedCollection
    {
        static readonly Type[] KnownTypes = { typeof(GridViewDataTextColumn), typeof(GridViewDataColumn), typeof(GridViewColumn), typeof(GridViewCommandColumn) };

        public GridViewColumn this[int index] { get { return (GridViewColumn)((IList)this)[index]; } }

        public GridViewColumn this[string name]
        {
            get
            {
                foreach (GridViewColumn column in this)
                {
                    GridViewDataColumn data = column as GridViewDataColumn;
                    if ((data != null && data.FieldName == name) || column.Caption == name) return column;
                }
                return null;
            }
        }

        public void Add(GridViewColumn column) { ((IList)this).Add(column); }

        internal int IndexOf(GridViewColumn column) { return ((IList)this).IndexOf(column); }

        protected override object CreateKnownType(int index) { return Activator.CreateInstance(KnownTypes[index]); }

        protected override Type[] GetKnownTypes() { return KnownTypes; }

        protected override void SetDirtyObject(object o) { ((GridViewColumn)o).SetDirty(); }
    }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDataItemTemplateContainer(object dataItem, int visibleIndex, object keyValue, GridViewDataColumn column)
        {
            DataItem = dataItem;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
            Column = column;
        }

        public object DataItem { get; private set; }
        public int VisibleIndex { get; private set; }
        public object KeyValue { get; private set; }
        internal GridViewDataColumn Column { get; private set; }
        int IDataItemContainer.DataItemIndex { get { return VisibleIndex; } }
        int IDataItemContainer.DisplayIndex { get { return VisibleIndex; } }
    }

    public class ASPxGridViewRowEventArgs : EventArgs
    {
        readonly object dataItem;

        internal ASPxGridViewRowEventArgs(int visibleIndex, object dataItem)
        {
            VisibleIndex = visibleIndex;
            this.dataItem = dataItem;
        }

        public int VisibleIndex { get; private set; }

        public object GetValue(string fieldName) { return ASPxGridView.Eval(dataItem, fieldName); }
    }

    public class ASPxGridViewTableRowEventArgs : ASPxGridViewRowEventArgs
    {
        internal ASPxGridViewTableRowEventArgs(GridViewRowType rowType, int visibleIndex, object dataItem, TableRow row)
            : base(visibleIndex, dataItem)
        {
            RowType = rowType;
            Row = row;
        }

        public GridViewRowType RowType { get; private set; }
        public TableRow Row { get; private set; }
    }

    public class ASPxGridViewTableDataCellEventArgs : ASPxGridViewRowEventArgs
    {
        internal ASPxGridViewTableDataCellEventArgs(int visibleIndex, object dataItem)
            : base(visibleIndex, dataItem)
        {
        }
    }

    public class ASPxGridViewCommandButtonEventArgs : EventArgs
    {
        /// <summary>
        /// No event of this grid takes these arguments, so VisibleIndex always stays 0 and
        /// ButtonType always stays Edit. DevExpress raises CommandButtonInitialize with them for
        /// each command button.
        /// </summary>
        internal ASPxGridViewCommandButtonEventArgs() { }

        public int VisibleIndex { get; private set; }
        public ColumnCommandButtonType ButtonType { get; private set; }
        public bool Visible { get; set; }
    }
}
