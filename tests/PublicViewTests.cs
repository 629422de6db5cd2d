/*
 * Exercises the public view pages end to end. Each test seeds linked rows straight into the scic
 * tables through Site.Sql, then drives an HTTP session through menus, frames and forms, and checks
 * cells of the rendered tables. Parties, Project and Record build a set of firm, supervisor,
 * manager, project and record rows that all carry one random id, so a test finds its own rows by
 * that id. Parties must run first, because the other two refer to the enterprise and person codes
 * it inserts. Open, Frame and Menu follow links the way a browser does, and Row reads cells from
 * the first matching tr.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class PublicViewTests
	{
		static string NewId()
		{
			// Always six digits, from 100000 to 999999, because Next(900000) returns 0 to 899999.
			// The value is built into every code and name the helpers insert.
			return (100000 + Site.Random.Next(900000)).ToString();
		}

		// A construction firm FJQY+id with its manager (of the given type) and a supervisor JLQY+id.
		static void Parties(string id, string manager = "XMJL", string qyfl = "本地企业")
		{
			// Both enterprises go in with issue_bz 1. The FJQY row's QyFl is fixed to 本地企业, and
			// qyfl applies only to the JLQY row. The manager belongs to the FJQY firm, and its
			// Person_ID includes the manager type: id 123456 with ZPJL gives 320583ZPJL123456.
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, enterp_nam, QyType, QyFl, issue_bz) values (@p0, @p1, 'FJQY', '本地企业', 1), (@p2, @p3, 'JLQY', @p4, 1);" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, RyType, name, issue_bz) values (@p5, @p0, @p6, @p7, 1)",
				"320583FJQY" + id, "施工" + id, "320583JLQY" + id, "监理" + id, qyfl, "320583" + manager + id, manager, "经理" + id);
		}

		// A project of those parties with its contract row (no completion date = 在建); returns its itm_number.
		static string Project(string id, string n, int verified = 1, string sjjgrq = null, string manager = "XMJL")
		{
			// n sets apart several projects of one party set. For example, id 123456 and n "2"
			// give 320583SGXK1234562.
			string itm = "320583SGXK" + id + n;
			// verified is stored in issue_bz. A null sjjgrq leaves the contract with no completion
			// date, which the search list shows as 在建, while a date makes it 竣工. Pass the same
			// manager type used in Parties so xmjlid matches the person inserted there.
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, jsdw, sgdwid, sgdw, xmjlid, xmjl, jldwid, jldw, issue_bz) values (@p0, @p1, '建设方', @p2, @p3, @p4, @p5, @p6, @p7, @p8);" +
				"insert into scic.htglqkb (itm_number, sjgq, sjjgrq) values (@p0, '300天', @p9)",
				itm, "工程" + id + n, "320583FJQY" + id, "施工" + id, "320583" + manager + id, "经理" + id, "320583JLQY" + id, "监理" + id, verified, sjjgrq);
			return itm;
		}

		// A record linked as the editing pages link it (firm, supervisor, manager); itm null = a company's own record.
		static int Record(string table, string key, string title, string text, string link, string itm, string id)
		{
			// Picks a key above the table's current maximum plus a gap of 0 to 49, because rand()
			// lies in [0,1). For example, a maximum of 10 gives a key from 11 to 60. The key is
			// computed in a separate statement before the insert.
			int n = Convert.ToInt32(Site.Sql("select coalesce(max(" + key + "), 0) + 1 + floor(rand() * 50) from scic." + table));
			// Stores the title text in the given column, then ties the record to both enterprises
			// through the link_enterp table and to one person through link_person. The person code
			// always uses XMJL, whatever manager type Parties was given. With itm null, the record
			// belongs to no project.
			Site.Sql("insert into scic." + table + " (" + key + ", itm_number, " + title + ") values (@p0, @p1, @p2);" +
				"insert into scic." + link + "_enterp (" + key + ", Enterprise_ID) values (@p0, @p3), (@p0, @p4);" +
				"insert into scic." + link + "_person (" + key + ", Person_ID) values (@p0, @p5)",
				n, itm, text, "320583FJQY" + id, "320583JLQY" + id, "320583XMJL" + id);
			return n;
		}

		// Follows the URL that group 1 of the pattern finds on the page, as the browser resolves it.
		static Page Open(Site site, Page from, string pattern)
		{
			Match m = Regex.Match(from.Html, pattern);
			// Fails with the pattern and the whole page in the message when the link is missing.
			Assert.True(m.Success, "no " + pattern + " in " + from);
			// The captured href is HTML-decoded, turning &amp; into &, and resolved against the
			// page's own URL, so relative paths such as ../../ work as in a browser.
			return site.Get(new Uri(from.Url, WebUtility.HtmlDecode(m.Groups[1].Value)).ToString());
		}

		static Page Frame(Site site, Page from)
		{
			// Loads the src of the first iframe on the page, where the views place their content.
			return Open(site, from, "<iframe[^>]*src=\"([^\"]*)\"");
		}

		// Start page → 企业及人员信息管理 → the left menu's item.
		static Page Menu(string item, out Site site)
		{
			Page start;
			// Signs in as admin; the start page carries the link into the frameset.
			site = Site.SignIn("admin", "admin", out start);
			Page frames = Open(site, start, "id=\"HLnk_QyAndRy\" href=\"([^\"]*)\"");
			// Only a frame whose src starts with Left is taken as the menu.
			Page left = Open(site, frames, "<frame[^>]*src=\"(Left[^\"]*)\"");
			// A menu item is a link='…' attribute followed by an icon and a centred caption. item
			// goes into the regex unescaped, and the \s after it keeps a caption from matching a
			// longer one that begins with it.
			return Open(site, left, "link='([^']*)'[^>]*>\\s*<img[^>]*>\\s*</div>\\s*<div align='center' >\\s*" + item + "\\s");
		}

		// The cells of the first table row that contains the text, or null.
		static string[] Row(Page page, string text)
		{
			// The lazy match with Singleline takes each tr separately across line breaks. The text
			// is a plain substring test over the row's whole markup, so it can also match inside
			// attribute values such as hrefs.
			Match tr = Regex.Matches(page.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().FirstOrDefault(m => m.Value.Contains(text));
			// Only bare <td> cells are captured, so a td with attributes is skipped and does not
			// count toward the indexes. A missing row returns null instead of failing, so tests
			// can assert absence.
			return tr == null ? null : Regex.Matches(tr.Value, "<td>(.*?)</td>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).ToArray();
		}

		[Fact]
		public void ProjectSearchListsVerifiedProjectsWithTheirFirstRecordsAndFiltersByState()
		{
			string id = NewId();
			Parties(id);
			// Three projects: one still open, one finished, and one with issue_bz 0, which the
			// list must not show.
			string building = Project(id, "1"), done = Project(id, "2", sjjgrq: "2024-01-01"), unverified = Project(id, "3", verified: 0);
			Record("pjpyqkb", "prize_id", "cred_nam", "扬子杯" + id, "prize", building, id);
			Record("aqsgqkb", "accident_id", "sgbt", "坍塌" + id, "aqaccident", building, id);
			Site site;
			Page list = Menu("项目查询", out site);
			string[] row = Row(list, building);
			Assert.Equal("在建", row[1]);
			// Cells 7 to 10 of the open project's row hold its prize, two 否 cells and its
			// accident, each the first record of its kind.
			Assert.Equal(new[] { "扬子杯" + id, "否", "否", "坍塌" + id }, row.Skip(7).Take(4));
			Assert.NotNull(Row(list, done));
			Assert.Null(Row(list, unverified));

			// Searches by the name shared by all three projects and by the state 竣工, pressing the
			// image button, so only the finished project should remain.
			Page found = site.Submit(list, "ImgBtn_Search", new() { { "TB_gcmc", "工程" + id }, { "DDL_xmzt", "竣工" } });
			Assert.Equal("竣工", Row(found, done)[1]);
			Assert.Null(Row(found, building));
		}

		[Fact]
		public void CompanyTabListsTheProjectsWhereTheCompanyHoldsItsRole()
		{
			string id = NewId(), other = NewId();
			Parties(id);
			Parties(other);
			string own = Project(id, "1"), foreign = Project(other, "1");
			Site site = new Site();
			// Opens the supervisor's view as a guest session without signing in. Its project tab
			// should list only projects where this JLQY firm is the supervisor.
			Page frame = site.Get("QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID=320583JLQY" + id);
			Page list = Frame(site, Open(site, frame, "id=\"HL_Qy_CDGC\" href=\"([^\"]*)\""));
			Assert.NotNull(Row(list, own));
			Assert.Null(Row(list, foreign));
			// The company tab lists projects without the search box.
			Assert.DoesNotContain("TB_gcmc", list.Html);
		}

		[Fact]
		public void PersonTabOfASelfEmployedManagerListsOnlyTheirProjects()
		{
			string id = NewId(), other = NewId();
			Parties(id, "ZPJL");
			Parties(other);
			// The manager type ZPJL is passed to both helpers so the project's xmjlid matches the
			// person this view asks for.
			string own = Project(id, "1", manager: "ZPJL"), foreign = Project(other, "1");
			Site site = new Site();
			Page frame = site.Get("QyAndRy/Page/RyViewFrame.aspx?PAGE=JBQK&RYTYPE=XMJL&Enterprise_ID=320583FJQY" + id + "&Person_ID=320583ZPJL" + id);
			Page list = Frame(site, Open(site, frame, "id=\"HL_Ry_CDGC\" href=\"([^\"]*)\""));
			Assert.NotNull(Row(list, own));
			Assert.Null(Row(list, foreign));
		}

		[Fact]
		public void ProjectFileShowsTheProjectItsPartiesAndItsTabs()
		{
			string id = NewId();
			Parties(id, qyfl: "单项进市企业");
			string itm = Project(id, "1");
			// Ties the supervisor to the project through a jlqyxmb row, and reads back its RecID
			// to check the 总监 link.
			Site.Sql("insert into scic.jlqyxmb (Enterprise_ID, itm_number) values (@p0, @p1)", "320583JLQY" + id, itm);
			object recId = Site.Sql("select RecID from scic.jlqyxmb where itm_number = @p0", itm);
			Record("pjpyqkb", "prize_id", "cred_nam", "扬子杯" + id, "prize", itm, id);
			Site site;
			Page list = Menu("项目查询", out site);
			// The &amp; in the pattern matches the encoded href; Open decodes it before the
			// request.
			Page frame = Open(site, list, "href=\"(ListViewFrame.aspx\\?PageType=XMDJ&amp;Itm_Number=" + itm + ")\"");
			Page detail = Frame(site, frame);
			Assert.Equal("工程" + id + "1", Row(detail, "工程名称")[1]);
			Assert.Contains("id=\"HLnk_Sgdw\" href=\"../../QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&amp;OPERATETYPE=VIEW&amp;Enterprise_ID=320583FJQY" + id + "\"", detail.Html);
			Page chief = Open(site, detail, "id=\"HLnk_Zj\" href=\"([^\"]*)\"");
			// The 总监 link leads to the team list of that jlqyxmb row, named by both the enterprise
			// and the RecID.
			Assert.Equal("/QyAndRy/Page/Jlzcy_ListView.aspx?Enterprise_ID=320583JLQY" + id + "&RecID=" + recId, chief.Url.PathAndQuery);

			Page prizes = Frame(site, Open(site, frame, "id=\"HLnk_Pjpy\" href=\"([^\"]*)\""));
			Assert.NotNull(Row(prizes, "扬子杯" + id));
			// The prize tab must list the record without repeating the project's own detail.
			Assert.DoesNotContain("工程名称", prizes.Html);
			Page contract = Frame(site, Open(site, frame, "id=\"HLnk_Htgl\" href=\"([^\"]*)\""));
			Assert.Equal("300天", Row(contract, "实际工期")[1]);
		}

		[Fact]
		public void RecordShowsItsProjectCompaniesAndPersons()
		{
			string id = NewId();
			Parties(id);
			string itm = Project(id, "1");
			Record("xzcfqkb", "penalty_id", "cfzl", "罚款" + id, "penalty", itm, id);
			Site site = new Site();
			// A guest session opens the penalty list of the project directly, through its frame.
			Page list = Frame(site, site.Get("Cxxm/Page/ListViewFrame.aspx?PageType=XZCF&Itm_Number=" + itm));
			Page penalty = Open(site, list, "href=\"(Xzcf_DetailView[^\"]*IsItem=1)\">罚款" + id);
			Assert.Equal("工程" + id + "1", Row(penalty, "工程名称")[1]);
			Assert.Equal("经理" + id, Row(penalty, "项目经理")[1]);
			Page companies = Open(site, penalty, "src=\"(ReferQy_List[^\"]*)\"");
			// Company rows read type, code and name; person rows read role, name and firm.
			Assert.Equal(new[] { "建筑施工企业", "320583FJQY" + id, "施工" + id }, Row(companies, "施工" + id));
			Assert.NotNull(Row(companies, "监理" + id));
			Page persons = Open(site, penalty, "src=\"(ReferRy_List[^\"]*)\"");
			Assert.Equal(new[] { "项目经理", "经理" + id, "施工" + id }, Row(persons, "经理" + id));
		}

		[Fact]
		public void AccidentSearchAcrossProjectsFindsByProjectName()
		{
			string id = NewId();
			Parties(id);
			Record("aqsgqkb", "accident_id", "sgbt", "坍塌" + id, "aqaccident", Project(id, "1"), id);
			Record("aqsgqkb", "accident_id", "sgbt", "坠落" + id, "aqaccident", Project(id, "2"), id);
			Site site;
			Page list = Menu("安全事故查询", out site);
			Assert.Equal("工程" + id + "1", Row(list, "坍塌" + id)[1]);
			// Searching by the second project's full name must drop the first project's accident.
			Page found = site.Submit(list, "ImgBtn_Search", new() { { "TB_gcmc", "工程" + id + "2" } });
			Assert.Null(Row(found, "坍塌" + id));
			Page accident = Open(site, found, "href=\"(Aqsg_DetailView[^\"]*IsItem=1)\">坠落" + id);
			Assert.Equal("工程" + id + "2", Row(accident, "工程名称")[1]);
		}

		[Fact]
		public void CompanyPrizeSearchFindsOnlyTheCompanysOwnPrizes()
		{
			string id = NewId();
			Parties(id);
			// One prize is tied to a project and one has no project; the company prize search must
			// show only the second.
			Record("pjpyqkb", "prize_id", "cred_nam", "项目奖" + id, "prize", Project(id, "1"), id);
			Record("pjpyqkb", "prize_id", "cred_nam", "企业奖" + id, "prize", null, id);
			Site site;
			Page list = Menu("企业获奖查询", out site);
			Page found = site.Submit(list, "ImgBtn_Search", new() { { "TB_enterp_nam", "施工" + id } });
			Assert.Equal("施工" + id, Row(found, "企业奖" + id)[1]);
			Assert.DoesNotContain("项目奖" + id, found.Html);
			Page prize = Open(site, found, "href=\"(Pjpy_DetailView[^\"]*IsItem=0)\">企业奖" + id);
			// Either enterprise's code is accepted, because Record links the prize to both.
			Assert.Matches("^320583(FJ|JL)QY" + id + "$", Row(prize, "企业编号")[1]);
		}

		[Fact]
		public void SearchTextThatLooksLikeSqlIsRefused()
		{
			Site site;
			Page list = Menu("项目处罚查询", out site);
			// A quoted OR condition in the name box must be refused with the message, and no grid
			// may be rendered.
			Page refused = site.Submit(list, "ImgBtn_Search", new() { { "TB_gcmc", "x' or '1'='1" } });
			Assert.Contains("输入的内容含有不允许的字符！", refused.Html);
			Assert.DoesNotContain("PDGrd_Xzcf", refused.Html);
		}

		[Fact]
		public void ChoosingAPrizeTypeNarrowsThePrizeNames()
		{
			Site site;
			Page list = Menu("项目获奖查询", out site);
			// No button is pressed: the dropdown's AutoPostBack is simulated by naming it as
			// __EVENTTARGET with the new value.
			Page chosen = site.Submit(list, null, new() { { "DDL_cred_type", "文明工地" } }, "DDL_cred_type");
			// Only the markup of the DDL_cred_nam select is checked, so names elsewhere on the
			// page do not count.
			string names = Regex.Match(chosen.Html, "<select name=\"DDL_cred_nam\".*?</select>", RegexOptions.Singleline).Value;
			Assert.Contains("市文明工地", names);
			Assert.DoesNotContain("扬子杯", names);
		}
	}
}
