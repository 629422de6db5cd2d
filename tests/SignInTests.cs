/*
 * Checks sign-in through PublicLogin.aspx. The admin and an enterprise user land on a start page
 * with a counter table whose rows hold three numbers each, and a wrong password stays on the login
 * page. Counts reads one such row by its tr id. Tests compare it either before and after inserting
 * rows, or against fixed values for a freshly seeded enterprise.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class SignInTests
	{
		static int[] Counts(Page page, string row)
		{
			// Expects exact markup: a label cell followed by three digit-only cells, with no
			// spaces between the tags.
			Match m = Regex.Match(page.Html, "<tr id=\"" + row + "\"><td>[^<]*</td><td>(\\d+)</td><td>(\\d+)</td><td>(\\d+)</td></tr>");
			Assert.True(m.Success, "no counter row " + row + " in " + page);
			return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) };
		}

		[Fact]
		public void AdministratorSeesTheStartPageWithCounts()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Assert.EndsWith("/SelectType.aspx", start.Url.AbsolutePath);
			Assert.Contains("系统管理员", start.Html);
			int[] before = Counts(start, "Xm");
			// The ticks from the ninth digit on give unique codes for the three projects below.
			string stamp = DateTime.Now.Ticks.ToString().Substring(8);
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, issue_bz) values (@p0, 'T1', 1), (@p1, 'T2', 1), (@p2, 'T3', 0)",
				"A" + stamp, "B" + stamp, "C" + stamp);
			int[] after = Counts(site.Get("SelectType.aspx"), "Xm");
			// Three rows go in, two with issue_bz 1 and one with 0, so the counts become, for
			// example, 40/30/10 then 43/32/11.
			Assert.Equal(new[] { before[0] + 3, before[1] + 2, before[2] + 1 }, after);
			Assert.Contains("Cxxm/Page/ListEditFrame.aspx?PageType=XMDJ", start.Html);
			Assert.Contains("QyAndRy/Page/Default.htm", start.Html);
		}

		[Fact]
		public void EnterpriseUserSeesItsOwnCountsAndEachPenaltyOnce()
		{
			// id is padded to seven digits for the code; for example, 123456 becomes 0123456.
			int id = 100000 + new Random().Next(800000);
			string enterprise = "320583FJQY" + id.ToString("0000000"), project = "P" + id;
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核')", id, "qy" + id);
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, LoginID, enterp_nam, QyType, issue_bz) values (@p0, @p1, @p2, 'FJQY', 1)", enterprise, id, "测试建筑" + id);
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, sgdwid, issue_bz) values (@p0, 'T', @p1, 1)", project, enterprise);
			int penalty = Convert.ToInt32(Site.Sql("select coalesce(max(penalty_id), 0) + 1 from scic.xzcfqkb"));
			// Two penalties on the enterprise's project, one verified and one not, each linked
			// once to the enterprise. XmBlJl must count each once: 2, 1, 1.
			Site.Sql("insert into scic.xzcfqkb (penalty_id, itm_number, issue_bz, sfgs_bz) values (@p0, @p2, 1, 0), (@p1, @p2, 0, 0);" +
				"insert into scic.penalty_enterp (penalty_id, Enterprise_ID) values (@p0, @p3), (@p1, @p3)", penalty, penalty + 1, project, enterprise);

			Page start;
			Site.SignIn("qy" + id, "pw", out start);
			Assert.Contains("测试建筑" + id, start.Html);
			Assert.Contains("本企业已通过审核", start.Html);
			Assert.Equal(new[] { 1, 1, 0 }, Counts(start, "Xm"));
			Assert.Equal(new[] { 2, 1, 1 }, Counts(start, "XmBlJl"));
			// An enterprise user gets no Qy counter row.
			Assert.DoesNotContain("<tr id=\"Qy\">", start.Html);
			Assert.Contains("QyAndRy/Page/QyEditFrame.aspx?QyType=FJQY&amp;OperateType=ADMIN&amp;Page=JBQK&amp;Enterprise_ID=" + enterprise, start.Html);
		}

		[Fact]
		public void WrongPasswordShowsTheMessageAndNoStartPage()
		{
			Page page;
			Site.SignIn("admin", "wrong", out page);
			Assert.EndsWith("/PublicLogin.aspx", page.Url.AbsolutePath);
			Assert.Contains("用户名或密码错误", page.Html);
			Assert.DoesNotContain("欢迎您", page.Html);
		}
	}
}
