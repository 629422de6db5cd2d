// Stand-in for CrystalDecisions.Web.CrystalReportViewer (Crystal Reports): renders each table
// of its report's DataSet as a plain HTML table, one header row of column names.
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Web
{
	public class CrystalReportViewer : WebControl
	{
		public object ReportSource { get; set; }

		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		/// <summary>
		/// Only the raw rows are written here. The Crystal Reports viewer also draws report
		/// formatting, a toolbar and paging, none of which appear.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			ReportDocument report = ReportSource as ReportDocument;
			if (report == null || report.DataSource == null) return;
			foreach (DataTable t in report.DataSource.Tables)
			{
				writer.Write("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\">");
				if (report.FileName != null)
					writer.Write("<caption>" + HttpUtility.HtmlEncode(Path.GetFileNameWithoutExtension(report.FileName)) + "</caption>");
				writer.Write("<tr>");
				foreach (DataColumn c in t.Columns) writer.Write("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
				writer.Write("</tr>");
				foreach (DataRow r in t.Rows)
				{
					writer.Write("<tr>");
					foreach (object v in r.ItemArray) writer.Write("<td>" + HttpUtility.HtmlEncode(v.ToString()) + "</td>");
					writer.Write("</tr>");
				}
				writer.Write("</table>");
			}
		}
	}
}
