// Stand-in for MQCN.Web.Help.DataFormat: rejects search input that looks like SQL injection.
using System.Text.RegularExpressions;

namespace MQCN.Web.Help
{
	public static class DataFormat
	{
		private static readonly Regex Unsafe = new Regex(@"'|;|--|\b(select|insert|update|delete|drop|exec|union)\b", RegexOptions.IgnoreCase);

		public static bool CheckSafeRequest(string input)
		{
			return input == null || !Unsafe.IsMatch(input);
		}

		// The caller ends the response after this.
		public static void GotoSafePage(System.Web.UI.Page page)
		{
			page.Response.Write("<script>alert(\"输入的内容含有不允许的字符！\");history.back();</script>");
		}
	}
}
