// Stand-in for SkySword.Web.UI.PowerDataGrid: the pages use only what DataGrid already has.
namespace SkySword.Web.UI
{
	public class PowerDataGrid : System.Web.UI.WebControls.DataGrid
	{
	}
}
