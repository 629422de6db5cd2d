// The one test helper: a browser-like session against the running site (tools/run.sh test sets
// ENTPERSON_URL and ENTPERSON_DB), direct access to the databases for setting up rows, and the small helpers several test files share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace EntPerson.Tests
{
	public class Page
	{
		public Uri Url;
		public string Html;
		public override string ToString() { return Url + "\n" + Html; }
	}

	public class Site
	{
		public static readonly string BaseUrl = Environment.GetEnvironmentVariable("ENTPERSON_URL") ?? "http://127.0.0.1:8407/";
		static readonly string DbConn = Environment.GetEnvironmentVariable("ENTPERSON_DB") ?? "Server=127.0.0.1;Port=3407;User ID=root;Password=;CharSet=utf8mb4";
		readonly HttpClient client;

		public Site()
		{
			client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };
		}

		/// <summary>A 1×1 GIF for the upload fields.</summary>
		public static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

		/// <summary>The one random source for test ids.</summary>
		public static readonly Random Random = new Random();

		/// <summary>Form fields from name, value, name, value, ….</summary>
		public static Dictionary<string, string> F(params string[] pairs)
		{
			var d = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
			return d;
		}

		/// <summary>A new session signed in as admin.</summary>
		public static Site Admin()
		{
			Page start;
			return SignIn("admin", "admin", out start);
		}

		/// <summary>The inside of the first table row that contains the text.</summary>
		public static string Row(Page page, string text)
		{
			Match m = Regex.Match(page.Html, "<tr>((?:(?!</tr>).)*" + Regex.Escape(text) + ".*?)</tr>", RegexOptions.Singleline);
			Assert.True(m.Success, "no row " + text + " on " + page);
			return m.Groups[1].Value;
		}

		/// <summary>The name of the grid control in the row whose name ends in $control.</summary>
		public static string Name(string row, string control)
		{
			return Regex.Match(row, "name=\"([^\"]*\\$" + control + ")\"").Groups[1].Value;
		}

		/// <summary>The name attribute of a tag.</summary>
		public static string Name(string tag)
		{
			return Regex.Match(tag, "name=\"([^\"]*)\"").Groups[1].Value;
		}

		/// <summary>The __EVENTTARGET of the row's LinkButton_Delete ("" when there is none).</summary>
		public static string DeleteTarget(string row)
		{
			return Regex.Match(row, "__doPostBack\\(&#39;([^&]*LinkButton_Delete)&#39;").Groups[1].Value;
		}

		/// <summary>A new session signed in through PublicLogin.aspx; returns the page it lands on.</summary>
		public static Site SignIn(string login, string password, out Page landed)
		{
			Site site = new Site();
			Page page = site.Get("PublicLogin.aspx");
			landed = site.Submit(page, "Btn_Login", new Dictionary<string, string> { { "TB_LoginName", login }, { "TB_Password", password } });
			return site;
		}

		public Page Get(string url)
		{
			return Read(client.GetAsync(url).Result);
		}

		/// <summary>Posts the page's form back as a browser does: every field with its current value,
		/// the given values over them, and the clicked button (an image button as name.x/name.y),
		/// or __EVENTTARGET for a LinkButton or an AutoPostBack control; with a file, as multipart.</summary>
		public Page Submit(Page page, string button = null, Dictionary<string, string> fields = null, string eventTarget = null,
			(string Field, string Name, byte[] Data)? file = null)
		{
			var form = new List<KeyValuePair<string, string>>();
			var given = fields ?? new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(page.Html, @"<(input|select|textarea)\b([^>]*)>(.*?)(?=<(?:input|select|textarea)\b|</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				string tag = m.Groups[1].Value.ToLower(), attrs = m.Groups[2].Value, name = Attr(attrs, "name");
				if (name == null || given.ContainsKey(name) || attrs.Contains("disabled")) continue;
				string type = (Attr(attrs, "type") ?? "text").ToLower();
				if (tag == "input" && (type == "submit" || type == "image" || type == "button" || type == "file")) continue;
				if (tag == "input" && (type == "checkbox" || type == "radio") && !Regex.IsMatch(attrs, @"\bchecked\b")) continue;
				string value;
				if (tag == "select")
				{
					var options = Regex.Matches(m.Groups[3].Value, @"<option\b([^>]*)>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
					var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
					if (chosen == null) continue;
					value = Attr(chosen.Groups[1].Value, "value") ?? "";
				}
				else if (tag == "textarea")
					value = WebUtility.HtmlDecode(Regex.Match(m.Groups[3].Value, @"^(?:\r?\n)?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
				else
					value = Attr(attrs, "value") ?? (type == "checkbox" ? "on" : "");
				if (name == "__EVENTTARGET") value = eventTarget ?? "";
				form.Add(new KeyValuePair<string, string>(name, value));
			}
			foreach (var f in given) form.Add(f);
			if (button != null)
			{
				Match b = Regex.Match(page.Html, "<input\\b[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>");
				if (!b.Success) throw new Exception("no button " + button + " on " + page);
				if ((Attr(b.Value, "type") ?? "").ToLower() == "image")
				{
					form.Add(new KeyValuePair<string, string>(button + ".x", "1"));
					form.Add(new KeyValuePair<string, string>(button + ".y", "1"));
				}
				else
					form.Add(new KeyValuePair<string, string>(button, Attr(b.Value, "value") ?? ""));
			}
			string action = WebUtility.HtmlDecode(Attr(Regex.Match(page.Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value, "action") ?? "");
			HttpContent content = new FormUrlEncodedContent(form);
			if (file != null)
			{
				var multipart = new MultipartFormDataContent();
				foreach (var f in form) multipart.Add(new StringContent(f.Value), f.Key);
				multipart.Add(new ByteArrayContent(file.Value.Data), file.Value.Field, file.Value.Name);
				content = multipart;
			}
			return Read(client.PostAsync(new Uri(page.Url, action), content).Result);
		}

		static string Attr(string attrs, string name)
		{
			Match m = Regex.Match(attrs, @"\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		static Page Read(HttpResponseMessage response)
		{
			string html = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + " " + response.RequestMessage.RequestUri + "\n" + html);
			return new Page { Url = response.RequestMessage.RequestUri, Html = html };
		}

		/// <summary>Runs SQL on the site's MariaDB (name the database in the statement, e.g. scic.qyjbqkb).</summary>
		public static object Sql(string sql, params object[] values)
		{
			using (var conn = new MySqlConnection(DbConn))
			using (var cmd = new MySqlCommand(sql, conn))
			{
				for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}
	}
}
