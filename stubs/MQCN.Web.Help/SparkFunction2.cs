// Stand-in for MQCN.Web.Help.SparkFunction2: helpers that bind controls named PREFIX_column
// to data columns, fill drop-down lists, build search clauses and bind grids.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MQCN.Web.Help
{
	public static class SparkFunction2
	{
		public static string CheckNullToEmpty(object value)
		{
			return value == null ? "" : value.ToString();
		}

		// The connection strings are kept plain in web.config: they pass through unchanged.
		public static string DecodeConnectionString(string connectionString)
		{
			return connectionString ?? "";
		}

		public static string GetConnectionStringByKey(string key)
		{
			return DecodeConnectionString(ConfigurationManager.AppSettings[key]);
		}

		// ID = PREFIX_field, split at the first '_'; null when the ID has no '_'.
		private static string Field(Control c)
		{
			int i = c.ID == null ? -1 : c.ID.IndexOf('_');
			return i < 0 ? null : c.ID.Substring(i + 1);
		}

		private static string Prefix(Control c)
		{
			return c.ID.Substring(0, c.ID.IndexOf('_')).ToUpperInvariant();
		}

		// The descendants of parent; grids are not entered, nor (when nested is false) inner PlaceHolders.
		private static IEnumerable<Control> Children(Control parent, bool nested)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				if (c is DataGrid || (!nested && c is PlaceHolder)) continue;
				foreach (Control d in Children(c, nested)) yield return d;
			}
		}

		// Bound controls under parent: TextBoxes and DropDownLists with a field in their ID.
		private static IEnumerable<Control> Bound(Control parent)
		{
			foreach (Control c in Children(parent, true))
				if ((c is TextBox || c is DropDownList) && Field(c) != null) yield return c;
		}

		private static string ValueOf(Control c)
		{
			TextBox tb = c as TextBox;
			return tb != null ? tb.Text : ((ListControl)c).SelectedValue;
		}

		public static void LoadChildControlValuesFromDS(Control parentControl, DataSet dataSet)
		{
			if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0) return;
			DataRow row = dataSet.Tables[0].Rows[0];
			foreach (Control c in Bound(parentControl))
			{
				string f = Field(c);
				if (!row.Table.Columns.Contains(f)) continue;
				object v = row[f];
				string s = v is DateTime ? ((DateTime)v).ToShortDateString() : CheckNullToEmpty(v);
				if (c is TextBox) ((TextBox)c).Text = s;
				else
				{
					ListItem item = ((DropDownList)c).Items.FindByValue(s);
					if (item == null) continue;
					((DropDownList)c).ClearSelection();
					item.Selected = true;
				}
			}
		}

		public static void SaveChildControlValuesToDR(Control parentControl, DataRow dataRow)
		{
			foreach (Control c in Bound(parentControl))
			{
				string f = Field(c);
				if (!dataRow.Table.Columns.Contains(f)) continue;
				string s = ValueOf(c);
				dataRow[f] = s.Length == 0 ? (object)DBNull.Value : s;
			}
		}

		// "" when every NONULL* control is filled, else a script naming the first empty field.
		public static string CheckNull(Control parentControl)
		{
			foreach (Control c in Bound(parentControl))
				if (Prefix(c).StartsWith("NONULL", StringComparison.Ordinal) && ValueOf(c).Trim().Length == 0)
					return "<script>alert(\"" + Field(c) + "不能为空！\");</script>";
			return string.Empty;
		}

		public static void PutNullToControls(Control parentControl)
		{
			foreach (Control c in Children(parentControl, true))
			{
				if (c is TextBox) ((TextBox)c).Text = "";
				else if (c is DropDownList) ((DropDownList)c).ClearSelection();
			}
		}

		public static void SetControlEnable(Control parentControl, bool enable)
		{
			foreach (Control c in Children(parentControl, true))
				if (c is TextBox || c is ListControl || c is CheckBox) ((WebControl)c).Enabled = enable;
		}

		public static void SetChildControlsReadOnlyPropertyAndBorderStyle(Control parentControl, bool readOnly)
		{
			foreach (Control c in Children(parentControl, true))
			{
				TextBox tb = c as TextBox;
				if (tb == null) continue;
				tb.ReadOnly = readOnly;
				tb.BorderStyle = readOnly ? BorderStyle.None : BorderStyle.NotSet;
			}
		}

		// Appends the rows (1 column: text = value; 2 columns: text, value) after a blank first item.
		private static void AddItems(DropDownList ddl, DataTable t)
		{
			if (ddl.Items.FindByValue("") == null) ddl.Items.Insert(0, new ListItem("", ""));
			foreach (DataRow r in t.Rows)
			{
				string text = CheckNullToEmpty(r[0]);
				ddl.Items.Add(new ListItem(text, t.Columns.Count > 1 && !(r[1] is DBNull) ? r[1].ToString() : text));
			}
		}

		public static void LoadDropDownListItems(string sql, DropDownList dropDownList, DBOperator db)
		{
			if (string.IsNullOrEmpty(sql)) return;
			AddItems(dropDownList, db.ExeSqlForDataSet(sql, "Items").Tables[0]);
		}

		// Each DropDownList gets the items of its field from the code table d_DropDownItems;
		// a field without rows there keeps its list as it is.
		public static void LoadDropDownListItems(Control parentControl, DBOperator db)
		{
			foreach (Control c in Bound(parentControl))
			{
				if (!(c is DropDownList)) continue;
				DataTable t = ((MariaDBOperator)db).ExeSqlForTable(
					"select ItemText, ItemValue from d_DropDownItems where FieldName = @p order by RecID", Field(c));
				if (t.Rows.Count > 0) AddItems((DropDownList)c, t);
			}
		}

		private static string SqlValue(string s)
		{
			return s.Replace("\\", "\\\\").Replace("'", "''");
		}

		// " AND col LIKE '%v%'" (TB, TEXTBOX), " AND col = 'v'" (DDL, DROPDOWNLIST), ">=" / "<="
		// (BEGINDATETEXTBOX, ENDDATETEXTBOX) for each filled control; inner PlaceHolders are left to the page.
		public static string GetSearchClause(Control parentControl)
		{
			string clause = "";
			foreach (Control c in Children(parentControl, false))
			{
				if (!(c is TextBox || c is DropDownList) || Field(c) == null) continue;
				string v = SqlValue(ValueOf(c).Trim());
				if (v.Length == 0) continue;
				switch (Prefix(c))
				{
					case "TB": case "TEXTBOX": clause += " AND " + Field(c) + " LIKE '%" + v + "%'"; break;
					case "DDL": case "DROPDOWNLIST": clause += " AND " + Field(c) + " = '" + v + "'"; break;
					case "BEGINDATETEXTBOX": clause += " AND " + Field(c) + " >= '" + v + "'"; break;
					case "ENDDATETEXTBOX": clause += " AND " + Field(c) + " <= '" + v + "'"; break;
				}
			}
			return clause;
		}

		public static void BindPowerDataGrid(string connectionString, string sql, SkySword.Web.UI.PowerDataGrid grid)
		{
			DBOperator db = DBOperatorFactory.GetDBOperator(connectionString);
			try
			{
				db.Open();
				grid.DataSource = db.ExeSqlForDataSet(sql, "Table").Tables[0];
			}
			finally
			{
				db.Close();
			}
			grid.DataBind();
		}

		// Adds the delete confirmation to the controls in the given cell of a data row.
		public static void SetItemAttribute(DataGridItemEventArgs e, int cellIndex)
		{
			ListItemType type = e.Item.ItemType;
			if ((type != ListItemType.Item && type != ListItemType.AlternatingItem) || cellIndex >= e.Item.Cells.Count) return;
			foreach (Control c in e.Item.Cells[cellIndex].Controls)
				if (c is WebControl) ((WebControl)c).Attributes["onclick"] = "javascript:return confirm('确定删除吗?');";
		}
	}
}
