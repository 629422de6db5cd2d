/*
 * Typed report class for the embedded layout "Sgxkz_List.rpt", built by
 * CachedSgxkz_List.CreateReport. Its five section accessors read ReportDefinition.Sections by
 * fixed index.
 */
using MQCN.Web.Help;
using System.ComponentModel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace EntPerson.Cxxm.Rpt
{
	/// <summary>
	/// Summary description for Sgxkz_List.
	/// </summary>
	public class Sgxkz_List : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public Sgxkz_List() : base()
		{
		}

		/// <summary>
		/// Assignments are ignored; the resource name is fixed.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				// to Change the ResourceName override this Property
				return "Sgxkz_List.rpt";
			}
			set
			{
				// do nothing
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
		{
			get
			{
				// Positional lookup; the indexes must match the section order in the .rpt file.
				return this.ReportDefinition.Sections[0];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
		{
			get
			{
				// The footers sit at indexes 3 and 4 in that order, as the layout file defines
				// them.
				return this.ReportDefinition.Sections[3];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
	}
}
