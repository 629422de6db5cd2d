/*
 * Tests of the construction permit pages seed projects straight into the database and then check
 * which of them the lists and print pages show. The pages are reached by following links from the
 * signed-in start page, never by fixed paths. Follow turns each matched href into an absolute
 * address relative to the page it came from.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class PermitTests
	{
		static string Follow(Page page, string pattern)
		{
			// Returns group 1 of the first match, HTML-decoded and resolved against page.Url, so a
			// relative link stays in that page's folder.
			Match m = Regex.Match(page.Html, pattern);
			Assert.True(m.Success, "no " + pattern + " in " + page);
			return new Uri(page.Url, WebUtility.HtmlDecode(m.Groups[1].Value)).ToString();
		}

		// A project (sgxkzbh = itm_number) with its contract row; sjjgrq null = 在建.
		static void Project(string itm, string gcmc, int issue, string sjjgrq)
		{
			// @p0 fills both itm_number and sgxkzbh, so the permit shows the same number twice;
			// issue is the review flag.
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, sgxkzbh, issue_bz) values (@p0, @p1, @p0, @p2);" +
				"insert into scic.htglqkb (itm_number, sjjgrq) values (@p0, @p3)", itm, gcmc, issue, sjjgrq);
		}

		[Fact]
		public void AnAdministratorPrintsTheVerifiedProjectsPermit()
		{
			// Eight digits from the shared random source tag both project numbers and the shared
			// name.
			string id = Site.Random.Next(10000000, 99999999).ToString(), name = "许可工程" + id;
			Project("T7P" + id, name, 1, null);
			Project("T7Q" + id, name, 0, null);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page frame = site.Get(Follow(start, "href=\"(Cxxm/Page/ListEditFrame.aspx\\?PageType=XMDJ)\""));
			Page list = site.Get(Follow(frame, "<iframe[^>]*src=\"([^\"]*)\""));
			list = site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", name } });
			// The unreviewed T7Q is listed but has no print link.
			Assert.Contains("<td>T7Q" + id + "</td>", list.Html);
			Assert.DoesNotContain("href=\"Sgxkz_DetailPrint.aspx?Itm_Number=T7Q" + id, list.Html);

			Page permit = site.Get(Follow(list, "href=\"(Sgxkz_DetailPrint.aspx\\?Itm_Number=T7P" + id + ")\""));
			Assert.Contains("<caption>Sgxkz_Detail</caption>", permit.Html);
			// Two equal cells: itm_number and the permit number seeded from it.
			Assert.Contains("<td>T7P" + id + "</td><td>T7P" + id + "</td>", permit.Html);
			Assert.Contains("<td>" + name + "</td>", permit.Html);
		}

		[Fact]
		public void ThePermitListFiltersVerifiedProjectsByStateAndPrintsThatQuery()
		{
			string id = Site.Random.Next(10000000, 99999999).ToString(), name = "许可列表" + id;
			Project("T7A" + id, name, 1, null);
			// T7B has a completion date, so it is not 在建; T7C is unreviewed and stays off the
			// list.
			Project("T7B" + id, name, 1, "2026-01-01");
			Project("T7C" + id, name, 0, null);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			// Goes through the frameset's left frame to reach the menu.
			Page menu = site.Get(Follow(site.Get(Follow(start, "href=\"(QyAndRy/Page/Default.htm)\"")), "name=\"leftFrame\" src=\"([^\"]*)\""));
			Page list = site.Get(Follow(menu, "link='([^']*Sgxkz_ListView.aspx)'"));
			list = site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", name } });
			Assert.Contains("<td>T7A" + id + "</td>", list.Html);
			Assert.Contains("<td>T7B" + id + "</td>", list.Html);
			Assert.DoesNotContain("<td>T7C" + id + "</td>", list.Html);
			// Filtering on 在建 drops T7B.
			Page building = site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", name }, { "DDL_xmzt", "在建" } });
			Assert.Contains("<td>T7A" + id + "</td>", building.Html);
			Assert.DoesNotContain("<td>T7B" + id + "</td>", building.Html);

			// The print button answers with a window.open script. The print page repeats the
			// filtered query, so T7B stays out.
			Page print = site.Get(Follow(site.Submit(building, "ImageButton1"), "window.open\\('(Sgxkz_ListPrint.aspx)'"));
			Assert.Contains("<caption>Sgxkz_List</caption>", print.Html);
			Assert.Contains("<td>T7A" + id + "</td>", print.Html);
			Assert.DoesNotContain("T7B" + id, print.Html);
		}
	}
}
