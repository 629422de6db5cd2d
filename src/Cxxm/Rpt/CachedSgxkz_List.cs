/*
 * Same cache wrapper as the detail one, but for Sgxkz_List reports. The engine calls CreateReport
 * when it needs an instance, and the getters fix cacheability, logon sharing and timeout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;

namespace EntPerson.Cxxm.Rpt
{
	/// <summary>
	/// Summary description for CachedSgxkz_List.
	/// </summary>
	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedSgxkz_List : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public CachedSgxkz_List()
		{
		}

		/// <summary>
		/// Always true; the empty setter ignores assignments.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{}
		}

		/// <summary>
		/// Database logon info is never shared; always false.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				// The library's default timeout constant.
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{}
		}

		public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
		{
			// Each call builds a fresh Sgxkz_List and passes this component's Site on.
			Sgxkz_List rpt = new Sgxkz_List();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// A null key means nothing request-specific is added to the cache key.
			string key = null;
			return key;
		}
	}
}
