// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine): a plain
// report that remembers its file name and keeps its DataSet; no .rpt file is read.
using System.Collections.Generic;
using System.Data;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : System.ComponentModel.Component
	{
		private readonly ReportDefinition definition = new ReportDefinition();
		internal string FileName;
		internal DataSet DataSource;

		public void Load(string fileName)
		{
			FileName = fileName;
		}

		public void SetDataSource(DataSet dataSet)
		{
			DataSource = dataSet;
		}

		public ReportDefinition ReportDefinition { get { return definition; } }
	}

	public class ReportClass : ReportDocument
	{
		public virtual string ResourceName { get; set; }
	}

	public class ReportDefinition
	{
		private readonly Sections sections = new Sections();

		public Sections Sections { get { return sections; } }
	}

	// No report layout is loaded, so there are no sections.
	public class Sections
	{
		private readonly List<Section> list = new List<Section>();

		public Section this[int index] { get { return list[index]; } }
	}

	public class Section
	{
	}
}
