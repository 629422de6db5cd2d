/*
 * Drives the project record pages (Pjpy, Xzcf, Zlsg, Aqsg and the Htgl contract) through a
 * signed-in Site session, seeding rows with Site.Sql and checking both the rendered HTML and the
 * database rows the pages write. The helpers seed a verified project whose unit and person IDs are
 * built from its itm_number, create users with rights rows, pick unused keys, and scrape links and
 * grid-row controls out of the HTML with regexes. Most flows go list page, then pop-up form, then
 * save, with postbacks sent through Site.Submit and an event target. Random keys and names keep
 * each test's rows apart, so searches by name find only the rows that test seeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class ProjectRecordsTests
	{
		// A verified project with its two units and two persons; returns its itm_number.
		static string Project(out string name)
		{
			// The ID is "PR" plus up to nine digits. The SQL builds the linked IDs from it with
			// concat, so PR123 gives units SGPR123 and JLPR123 and persons XMPR123 and GSPR123.
			// The save test checks these exact values. issue_bz 1 makes the project verified.
			string id = "PR" + Site.Random.Next(100000000);
			// The name carries the ID, so a search by name matches only this project.
			name = "记录工程" + id;
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, sgdwid, jldwid, xmjlid, jlgcsid, issue_bz) values (@p0, @p1, concat('SG', @p0), concat('JL', @p0), concat('XM', @p0), concat('GS', @p0), 1)", id, name);
			return id;
		}

		// An administrator whose role has the given rights ("PJPY:110" = view, edit, no verify).
		static Site User(params string[] rights)
		{
			// Login IDs fall in 5000000..5999999. The same value is used as the RoleID, so the
			// rights rows below are keyed on it.
			int id = 5000000 + Site.Random.Next(1000000);
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '管理用户', '通过审核');" +
				"insert into webplat.UserRoles (LoginID, RoleID) values (@p0, @p0)", id, "rec" + id);
			foreach (string r in rights)
				Site.Sql("insert into webplat.Cxxm_RoleRights values (@p0, @p1, @p2, @p3, @p4)", id, r.Substring(0, 4), r[5] - '0', r[6] - '0', r[7] - '0');
			Page start;
			return Site.SignIn("rec" + id, "pw", out start);
		}

		static int NewId(string table, string key)
		{
			// Returns the table's largest key plus a random 1..50. With max 120 the result is
			// 121..170, and with an empty table it is 1..50. Table and key are pasted into the
			// SQL, so callers pass only fixed names.
			return Convert.ToInt32(Site.Sql("select coalesce(max(" + key + "), 0) + " + (1 + Site.Random.Next(50)) + " from scic." + table));
		}

		static long Count(string sql, params object[] values)
		{
			// Converts to long because the tests compare counts against long literals such as 0L
			// and 1L.
			return Convert.ToInt64(Site.Sql(sql, values));
		}

		static string Href(Page page, string id)
		{
			// The id attribute must come before href in the same tag. The href is HTML-decoded so
			// &amp; in query strings becomes &. A missing link fails the test and shows the page.
			Match m = Regex.Match(page.Html, "<a id=\"" + id + "\"[^>]*href=\"([^\"]*)\"");
			Assert.True(m.Success, "no link " + id + " in " + page);
			return WebUtility.HtmlDecode(m.Groups[1].Value);
		}

		// The input tag of a grid row's control, found from the row's key in column 0.
		static string RowInput(Page page, int key, string control)
		{
			// Singleline lets .*? cross from the key cell to the first later input or anchor tag
			// whose attributes contain the control name. When nothing matches, the result is an
			// empty string.
			return Regex.Match(page.Html, "<td>" + key + "</td>.*?(<(?:input|a) [^>]*" + control + "[^>]*>)", RegexOptions.Singleline).Groups[1].Value;
		}

		static Dictionary<string, string> Fields(string list)
		{
			// Turns "a=1;b=2" into {a:1, b:2}. A value containing ';' or '=' would be split
			// wrongly, and a repeated field name throws.
			return list.Split(';').Select(f => f.Split('=')).ToDictionary(f => f[0], f => f[1]);
		}

		[Fact]
		public void ATabListsVerifiedProjectsLinkingToTheirRecords()
		{
			// A second, unverified project with the same name and itm_number plus "U" must not
			// show up on any tab.
			string name, project = Project(out name);
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, issue_bz) values (@p0, @p1, 0)", project + "U", name);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page frame = site.Get(Href(start, "HLnk_Cxxm"));
			foreach (string tab in new[] { "Pjpy_ListEdit", "Xzcf_ListEdit", "Zlsg_ListEdit", "Aqsg_ListEdit", "Htgl_DetailEdit" })
			{
				// tab.Substring(0, 4) gives the tab link suffix, for example HLnk_Pjpy. The href
				// is resolved against the frame URL because it is relative.
				Page tabFrame = site.Get(new Uri(frame.Url, Href(frame, "HLnk_" + tab.Substring(0, 4))).ToString());
				// Each tab page holds its list in an iframe, so the list itself is fetched from
				// the decoded src.
				string src = WebUtility.HtmlDecode(Regex.Match(tabFrame.Html, "<iframe[^>]*src=\"([^\"]*)\"").Groups[1].Value);
				Page list = site.Get(new Uri(tabFrame.Url, src).ToString());
				list = site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", name } });
				Assert.Contains("href=\"" + tab + ".aspx?Itm_Number=" + project + "\"", list.Html);
				Assert.DoesNotContain(project + "U", list.Html);
			}
		}

		[Theory]
		[InlineData("Pjpy", "pjpyqkb", "prize", "Prize_ID", "cred_type", "NONULLDROPDOWNLIST_cred_type=优质工程", "NONULLDROPDOWNLIST_cred_nam=琼花杯;NONULLDROPDOWNLIST_cred_dept=昆山市建设局;NONULLTEXTBOX_cred_dat=2024-05-01;TB_cred_detail=获奖", "TB_pzwh")]
		[InlineData("Xzcf", "xzcfqkb", "penalty", "Penalty_ID", "cfzl", null, "NONULLTEXTBOX_cfzl=罚款;NONULLDROPDOWNLIST_cfbm=昆山市建设局;NONULLTEXTBOX_cfrq=2024-05-02", "TB_pzwh")]
		[InlineData("Zlsg", "zlsgqkb", "zlaccident", "Accident_ID", "sgbt", null, "NONULLTEXTBOX_sgbt=质量事故;NONULLTEXTBOX_sgfsrq=2024-05-03;NONULLDROPDOWNLIST_djbm=苏州市建设局", "TB_sgfsdd")]
		[InlineData("Aqsg", "aqsgqkb", "aqaccident", "Accident_ID", "sgbt", null, "NONULLTEXTBOX_sgbt=安全事故;NONULLTEXTBOX_sgfsrq=2024-05-04;NONULLDROPDOWNLIST_djbm=苏州市建设局", "TB_sgfsdd")]
		public void RecordAndEditARecordInItsPopUp(string kind, string table, string links, string key, string firstRequired, string postBack, string fields, string editField)
		{
			string name, project = Project(out name);
			Site site = Site.Admin();
			Page list = site.Get("Cxxm/Page/" + kind + "_ListEdit.aspx?Itm_Number=" + project);
			// The add link must open the form in a pop-up through window.open.
			Assert.Contains("window.open(this.href", Regex.Match(list.Html, "<a id=\"HLnk_Add" + kind + "\"[^>]*>").Value);
			Page form = site.Get(new Uri(list.Url, Href(list, "HLnk_Add" + kind)).ToString());
			Assert.Contains("value=\"" + name + "\"", form.Html);

			// Saving the untouched form must be refused with an alert naming firstRequired, and no
			// row may be written.
			Page refused = site.Submit(form, "Btn_Save");
			Assert.Contains("<script>alert(\"" + firstRequired + "不能为空！\");</script>", refused.Html);
			Assert.Equal(0L, Count("select count(*) from scic." + table + " where itm_number = @p0", project));

			if (postBack != null)
				form = site.Submit(form, null, Fields(postBack), postBack.Split('=')[0]);
			Page saved = site.Submit(form, "Btn_Save", Fields(fields));
			// A successful save reloads the opener's list for this project and closes the pop-up.
			Assert.Contains("window.opener.document.location='" + kind + "_ListEdit.aspx?Itm_Number=" + project + "';window.close();", saved.Html);
			// The key's lower-case form is the column name, for example Prize_ID becomes prize_id.
			// The new row must be unverified and unpublished.
			string idCol = key.ToLower();
			int id = Convert.ToInt32(Site.Sql("select " + idCol + " from scic." + table + " where itm_number = @p0 and issue_bz = 0 and sfgs_bz = 0", project));
			// The save copies the project's units and persons into the link tables, in LinkNo
			// order: construction unit before JL, and XM before GS.
			Assert.Equal("SG" + project + ",JL" + project, Site.Sql("select group_concat(Enterprise_ID order by LinkNo) from scic." + links + "_enterp where " + idCol + " = @p0", id));
			Assert.Equal("XM" + project + ",GS" + project, Site.Sql("select group_concat(Person_ID order by LinkNo) from scic." + links + "_person where " + idCol + " = @p0", id));

			list = site.Get(list.Url.PathAndQuery);
			string edit = WebUtility.HtmlDecode(Regex.Match(RowInput(list, id, "HLnk_Edit"), "href=\"([^\"]*)\"").Groups[1].Value);
			Assert.Equal(kind + "_DetailEdit.aspx?Itm_Number=" + project + "&" + key + "=" + id, edit);
			form = site.Get(new Uri(list.Url, edit).ToString());
			site.Submit(form, "Btn_Save", new Dictionary<string, string> { { editField, "改" + id } });
			// Substring(3) drops "TB_" to get the column, for example TB_pzwh becomes pzwh. The
			// count of 1 that follows shows the edit updated the row rather than adding one.
			Assert.Equal("改" + id, Site.Sql("select " + editField.Substring(3) + " from scic." + table + " where " + idCol + " = @p0", id));
			Assert.Equal(1L, Count("select count(*) from scic." + table + " where itm_number = @p0", project));
		}

		[Fact]
		public void ChoosingAPrizeTypeReloadsThePrizeNames()
		{
			string name, project = Project(out name);
			Site site = Site.Admin();
			Page form = site.Get("Cxxm/Page/Pjpy_DetailEdit.aspx?Itm_Number=" + project);
			Assert.Contains(">扬子杯<", form.Html);
			// Posts the prize type as the event target. The name list then holds only the blank
			// entry and 市文明工地, and the earlier 扬子杯 is gone.
			form = site.Submit(form, null, new Dictionary<string, string> { { "NONULLDROPDOWNLIST_cred_type", "文明工地" } }, "NONULLDROPDOWNLIST_cred_type");
			string names = Regex.Match(form.Html, "<select name=\"NONULLDROPDOWNLIST_cred_nam\".*?</select>", RegexOptions.Singleline).Value;
			Assert.Equal(new[] { "", "市文明工地" }, Regex.Matches(names, "value=\"([^\"]*)\"").Select(m => m.Groups[1].Value));
		}

		[Theory]
		[InlineData("Pjpy", "pjpyqkb", "prize_id", "prize")]
		[InlineData("Xzcf", "xzcfqkb", "penalty_id", "penalty")]
		[InlineData("Zlsg", "zlsgqkb", "accident_id", "zlaccident")]
		[InlineData("Aqsg", "aqsgqkb", "accident_id", "aqaccident")]
		public void DeleteARecordWithItsLinks(string kind, string table, string idCol, string links)
		{
			string name, project = Project(out name);
			int id = NewId(table, idCol);
			// Seeds one record with one enterprise link and one person link, so the delete must
			// clear all three tables.
			Site.Sql("insert into scic." + table + " (" + idCol + ", itm_number, issue_bz, sfgs_bz) values (@p0, @p1, 0, 0);" +
				"insert into scic." + links + "_enterp (" + idCol + ", Enterprise_ID) values (@p0, 'E');" +
				"insert into scic." + links + "_person (" + idCol + ", Person_ID) values (@p0, 'P')", id, project);
			Site site = Site.Admin();
			Page list = site.Get("Cxxm/Page/" + kind + "_ListEdit.aspx?Itm_Number=" + project);
			string delete = RowInput(list, id, "LnkBtn_Delete");
			Assert.Contains("return confirm(&#39;确定删除吗?&#39;)", delete);
			// The confirm prompt runs only in a browser, so the test posts the __doPostBack target
			// directly. The capture stops at the first '&', that is, at the closing &#39;.
			list = site.Submit(list, null, null, Regex.Match(delete, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value);
			Assert.DoesNotContain("<td>" + id + "</td>", list.Html);
			Assert.Equal(0L, Count("select (select count(*) from scic." + table + " where " + idCol + " = @p0) + (select count(*) from scic." + links +
				"_enterp where " + idCol + " = @p0) + (select count(*) from scic." + links + "_person where " + idCol + " = @p0)", id));
		}

		[Theory]
		[InlineData("Pjpy", "pjpyqkb", "prize_id")]
		[InlineData("Xzcf", "xzcfqkb", "penalty_id")]
		[InlineData("Zlsg", "zlsgqkb", "accident_id")]
		[InlineData("Aqsg", "aqsgqkb", "accident_id")]
		public void VerifyThenPublishAndUnverifyClearsPublish(string kind, string table, string key)
		{
			string name, project = Project(out name);
			int id = NewId(table, key);
			Site.Sql("insert into scic." + table + " (" + key + ", itm_number, issue_bz, sfgs_bz) values (@p0, @p1, 0, 0)", id, project);
			// Reads the two flags as one string, issue_bz then sfgs_bz. "10" means verified and
			// not published.
			string flags = "select concat(issue_bz, sfgs_bz) from scic." + table + " where " + key + " = @p0";
			Site site = Site.Admin();
			Page list = site.Get("Cxxm/Page/" + kind + "_ListEdit.aspx?Itm_Number=" + project);
			// Publishing is disabled while the record is unverified.
			Assert.Contains("disabled", RowInput(list, id, "ChB_Sfgs"));

			// The checkbox is posted under the name Site.Name takes from the row's tag.
			list = site.Submit(list, "Btn_SaveVerify", new Dictionary<string, string> { { Site.Name(RowInput(list, id, "ChB_Verify")), "on" } });
			Assert.Contains("更新审核状态操作完成！", list.Html);
			Assert.Equal("10", Site.Sql(flags, id));
			string sfgs = RowInput(list, id, "ChB_Sfgs");
			Assert.DoesNotContain("disabled", sfgs);

			list = site.Submit(list, "Btn_SaveVerify", new Dictionary<string, string> { { Site.Name(sfgs), "on" } });
			Assert.Equal("11", Site.Sql(flags, id));

			// Posting the verify box empty unverifies the record, and the "00" expected next shows
			// that unverifying also clears publish.
			site.Submit(list, "Btn_SaveVerify", new Dictionary<string, string> { { Site.Name(RowInput(list, id, "ChB_Verify")), "" } });
			Assert.Equal("00", Site.Sql(flags, id));
		}

		[Fact]
		public void RightsDecideWhatTheRecordListsOffer()
		{
			string name, project = Project(out name);
			// The open row takes the next key after verified. The multi-row insert uses @p0 and
			// @p1 for the keys and @p2 for the project.
			int verified = NewId("pjpyqkb", "prize_id"), open = verified + 1;
			Site.Sql("insert into scic.pjpyqkb (prize_id, itm_number, issue_bz, sfgs_bz) values (@p0, @p2, 1, 0), (@p1, @p2, 0, 0)", verified, open, project);
			// The user has view and edit rights but no verify right on prizes, view-only rights on
			// penalties, and no rights at all on Zlsg.
			Site site = User("PJPY:110", "XZCF:100");

			Page prizes = site.Get("Cxxm/Page/Pjpy_ListEdit.aspx?Itm_Number=" + project);
			Assert.Contains("id=\"HLnk_AddPjpy\"", prizes.Html);
			Assert.DoesNotContain("Btn_SaveVerify", prizes.Html);
			Assert.Contains("disabled", RowInput(prizes, open, "ChB_Verify"));
			// A verified row offers neither edit nor delete, even with the edit right.
			Assert.DoesNotContain("href=\"", RowInput(prizes, verified, "HLnk_Edit"));
			Assert.DoesNotContain("href=\"", RowInput(prizes, verified, "LnkBtn_Delete"));
			Assert.Contains("Prize_ID=" + open, RowInput(prizes, open, "HLnk_Edit"));
			Assert.Contains("confirm", RowInput(prizes, open, "LnkBtn_Delete"));

			Page penalties = site.Get("Cxxm/Page/Xzcf_ListEdit.aspx?Itm_Number=" + project);
			Assert.DoesNotContain("HLnk_AddXzcf", penalties.Html);
			// With view only, the list has no add link and no 编辑 column.
			Assert.DoesNotContain("<td>编辑</td>", penalties.Html);

			Page accidents = site.Get("Cxxm/Page/Zlsg_ListEdit.aspx?Itm_Number=" + project);
			Assert.Contains("您没有查看质量事故信息的权限！", accidents.Html);
			Assert.DoesNotContain("<form", accidents.Html);
		}

		[Fact]
		public void KeepAndVerifyAProjectsContract()
		{
			string name, project = Project(out name);
			Site site = Site.Admin();
			Page list = site.Get("Cxxm/Page/Cxxm_ListEdit.aspx?PageType=HTGL");
			list = site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", name } });
			Assert.Contains("href=\"Htgl_DetailEdit.aspx?Itm_Number=" + project + "\"", list.Html);
			Page form = site.Get(new Uri(list.Url, "Htgl_DetailEdit.aspx?Itm_Number=" + project).ToString());
			Assert.Contains("value=\"" + name + "\"", form.Html);

			// Project writes no htglqkb row, so the row read below is created by these saves.
			Assert.Contains("<script>alert(\"sjgq不能为空！\");</script>", site.Submit(form, "Btn_Save").Html);
			Page saved = site.Submit(form, "Btn_Save", Fields("NONULLTEXTBOX_sjgq=300天;NONULLTEXTBOX_sjkgrq=2024-01-01;NONULLTEXTBOX_sjjgrq=2024-11-01;NONULLTEXTBOX_sjwczj=123.5"));
			Assert.Contains("保存成功！", saved.Html);
			// A second save changing only TB_sjwcmj keeps the earlier fields. The area comes back
			// with two decimals as 88.00, and the row stays unverified.
			site.Submit(saved, "Btn_Save", new Dictionary<string, string> { { "TB_sjwcmj", "88" } });
			Assert.Equal("300天|88.00|0", Site.Sql("select concat_ws('|', sjgq, sjwcmj, issue_bz) from scic.htglqkb where itm_number = @p0", project));

			// Ticking ChB_Verify posts back by itself and sets issue_bz to 1 without pressing
			// Btn_Save.
			Page verified = site.Submit(saved, null, new Dictionary<string, string> { { "ChB_Verify", "on" } }, "ChB_Verify");
			Assert.Equal(1L, Count("select issue_bz from scic.htglqkb where itm_number = @p0", project));
			Assert.Contains("location='Cxxm_ListEdit.aspx?PageType=HTGL'", site.Submit(verified, "Btn_Cancel").Html);
		}

		[Fact]
		public void AContractIsReadOnlyWithoutTheEditRightOrOnceVerified()
		{
			string name, project = Project(out name);
			Site.Sql("insert into scic.htglqkb (itm_number, sjgq, issue_bz) values (@p0, '100天', 0)", project);
			string url = "Cxxm/Page/Htgl_DetailEdit.aspx?Itm_Number=" + project;

			// With right HTGL:100 the form is shown read-only: a notice, a readonly field, no save
			// button and a disabled verify box.
			Page viewer = User("HTGL:100").Get(url);
			Assert.Contains("您没有编辑该合同信息的权限", viewer.Html);
			Assert.Contains("readonly", Regex.Match(viewer.Html, "<input[^>]*name=\"NONULLTEXTBOX_sjgq\"[^>]*>").Value);
			Assert.DoesNotContain("name=\"Btn_Save\"", viewer.Html);
			Assert.Contains("disabled", Regex.Match(viewer.Html, "<input[^>]*name=\"ChB_Verify\"[^>]*>").Value);

			Site editor = User("HTGL:110");
			Assert.Contains("name=\"Btn_Save\"", editor.Get(url).Html);
			// Each Get re-reads the row, so once issue_bz is set to 1 even the editor loses the
			// save button.
			Site.Sql("update scic.htglqkb set issue_bz = 1 where itm_number = @p0", project);
			Assert.DoesNotContain("name=\"Btn_Save\"", editor.Get(url).Html);
		}
	}
}
