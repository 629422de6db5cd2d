/*
 * Integration tests for the enterprise records pages. Each test seeds its own enterprise with
 * direct SQL into the webplat and scic tables, then drives the edit or view frames through Site
 * and Page. It checks both the returned HTML and the rows left in the database. Tabs are always
 * reached the way a browser would: follow the frame's HL_Qy_<tab> link, then load that page's
 * iframe.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class EnterpriseRecordsTests
	{
		// An FJQY enterprise (本地企业) with its enterprise account "qy<n>"; returns its Enterprise_ID.
		static string NewEnterprise(out int login)
		{
			// Random.Next(8999999) gives 0 to 8999998, so login is always seven digits, from
			// 1000000 to 9999998, and the id has a fixed length, e.g. 320583FJQY1234567.
			login = 1000000 + new Random().Next(8999999);
			string id = "320583FJQY" + login;
			// The fixed password 'pw' and the 通过审核 status let the ownership test sign in as "qy" +
			// login.
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核')", login, "qy" + login);
			// enterp_nam "记录<n>" is the value the ZZLB and XZCF tests look for in the edit form.
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, LoginID, enterp_nam, QyType, QyFl, issue_bz) values (@p0, @p1, @p2, 'FJQY', '本地企业', 1)", id, login, "记录" + login);
			return id;
		}

		// Opens the frame as the start page or the enterprise list links it, clicks the tab and loads the content frame.
		static Page Tab(Site site, string frame, string tab)
		{
			Page f = site.Get(frame);
			// The href is HTML-encoded, so &amp; is turned back into & before it is resolved
			// against the frame's own Url.
			Match link = Regex.Match(f.Html, "id=\"HL_Qy_" + tab + "\" href=\"([^\"]*)\"");
			Assert.True(link.Success, "no tab " + tab + " on " + f);
			f = site.Get(new Uri(f.Url, link.Groups[1].Value.Replace("&amp;", "&")).ToString());
			// The first iframe src on the tab page is the content page. If no iframe matches, the
			// group is "" and the Uri resolves to the tab page itself.
			return site.Get(new Uri(f.Url, Regex.Match(f.Html, "<iframe[^>]*src=\"([^\"]*)\"").Groups[1].Value).ToString());
		}

		static Page EditTab(Site site, string tab, string id)
		{
			// Every edit tab is reached through the JBQK page of the ADMIN-mode frame; the tab
			// link then leads to the wanted content page.
			return Tab(site, "QyAndRy/Page/QyEditFrame.aspx?QyType=FJQY&OperateType=ADMIN&Page=JBQK&Enterprise_ID=" + id, tab);
		}

		static string EditLink(Page page, string row)
		{
			// Takes the href of the anchor whose text begins with 编辑 in the row. With no such
			// anchor, the empty href resolves to the page's own Url.
			return new Uri(page.Url, Regex.Match(row, "href=\"([^\"]*)\">编辑").Groups[1].Value.Replace("&amp;", "&")).ToString();
		}

		[Fact]
		public void QualificationsAreAddedEditedReviewedAndDeleted()
		{
			int login;
			string id = NewEnterprise(out login);
			Site site = Site.Admin();
			Page page = EditTab(site, "ZZLB", id);
			Assert.Contains("value=\"记录" + login + "\"", page.Html);
			// One 主项 and one 增项 are made. Each is made by pressing BT_New and then BT_Save with
			// the three NONULL drop-downs filled.
			foreach (var q in new[] { Site.F("NONULLDropDownList_MainFlag", "主项", "NONULLDropDownList_type_id", "房屋建筑工程施工总承包", "NONULLDropDownList_level_id", "一级"),
				Site.F("NONULLDropDownList_MainFlag", "增项", "NONULLDropDownList_type_id", "市政公用工程施工总承包", "NONULLDropDownList_level_id", "二级") })
				Assert.Contains("保存成功!", site.Submit(site.Submit(page, "BT_New"), "BT_Save", q).Html);
			page = EditTab(site, "ZZLB", id);
			Page edit = site.Get(EditLink(page, Site.Row(page, ">增项<")));
			// The edit form must preselect the level saved earlier, here 二级.
			Assert.Contains("<option selected=\"selected\" value=\"二级\">", edit.Html);
			site.Submit(edit, "BT_Save", Site.F("NONULLDropDownList_level_id", "三级"));
			Assert.Equal("三级", Site.Sql("select level_id from scic.qyzzqkb where Enterprise_ID = @p0 and MainFlag = '增项'", id));

			page = EditTab(site, "ZZLB", id);
			// Site.Name finds the input in the 主项 row whose name ends in _CheckBox_qyzz_bz.
			// Ticking it and pressing BtnVerify reviews that row as admin.
			Assert.Contains("更新审核状态操作完成！", site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "主项"), "_CheckBox_qyzz_bz"), "on")).Html);
			Assert.Equal("admin", Site.Sql("select check_man from scic.qyzzqkb where Enterprise_ID = @p0 and MainFlag = '主项' and issue_bz = 1", id));
			page = EditTab(site, "ZZLB", id);
			// A reviewed row must offer no delete postback target, so DeleteTarget gives "".
			Assert.Equal("", Site.DeleteTarget(Site.Row(page, "主项")));
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, ">增项<")));
			// Only the reviewed 主项 is left after the 增项 is deleted.
			Assert.Equal(1L, Site.Sql("select count(*) from scic.qyzzqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void TheLastMainQualificationCannotBeDeletedNorAnEmptyOneSaved()
		{
			int login;
			string id = NewEnterprise(out login);
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag, type_id, level_id) values (@p0, '主项', '甲', '一级')", id);
			Site site = Site.Admin();
			Page page = EditTab(site, "ZZLB", id);
			// The single seeded 主项 must be refused deletion with this message.
			Assert.Contains("至少有一个主项，不能删除！", site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "主项"))).Html);
			// Only MainFlag is given, so the required type_id check must stop the save.
			Page refused = site.Submit(site.Submit(page, "BT_New"), "BT_Save", Site.F("NONULLDropDownList_MainFlag", "增项"));
			Assert.Contains("type_id不能为空！", refused.Html);
			// No location= script may appear, so the refused save does not navigate away; the
			// count below confirms nothing was inserted.
			Assert.DoesNotContain("location=", refused.Html);
			Assert.Equal(1L, Site.Sql("select count(*) from scic.qyzzqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void ACertificateIsSavedWithItsImageShownReviewedAndDeleted()
		{
			int login;
			string id = NewEnterprise(out login);
			Site site = Site.Admin();
			Page page = site.Submit(EditTab(site, "GLZS", id), "BT_New");
			Assert.Contains("enctype=\"multipart/form-data\"", page.Html);
			// LinkButtonSC posts back with the chosen certificate and unit, and the form must then
			// show a file input.
			page = site.Submit(page, null, Site.F("NONULLDropDownList_zsmc", "安全生产许可证", "TextBox_zsbfdw", "省厅"), "LinkButtonSC");
			Assert.Contains("type=\"file\"", page.Html);
			Assert.Contains("保存成功!", site.Submit(page, "BT_Save", null, null, ("txtUpFile", "zs.gif", Site.Gif)).Html);
			// 42 must match the byte length of Site.Gif, since the stored size is checked against
			// the uploaded bytes.
			Assert.Equal(42L, Site.Sql("select zs_FileSize from scic.qyglzsb where Enterprise_ID = @p0 and zs_FileName = 'zs.gif' and zsbfdw = '省厅'", id));

			page = EditTab(site, "GLZS", id);
			Page look = site.Submit(site.Get(EditLink(page, Site.Row(page, "zs.gif"))), null, null, "LinkButtonLook");
			string src = Regex.Match(look.Html, "<img id=\"Image1\" src=\"([^\"]*)\"").Groups[1].Value;
			// A new HttpClient carries none of site's cookies, so the image URL must serve the
			// uploaded bytes without the session.
			Assert.Equal(Site.Gif, new HttpClient().GetByteArrayAsync(new Uri(look.Url, src)).Result);

			// An unreviewed certificate is inserted directly so that it can be deleted later.
			Site.Sql("insert into scic.qyglzsb (Enterprise_ID, zsmc, zsbfdw) values (@p0, '安全生产许可证', '待删')", id);
			page = EditTab(site, "GLZS", id);
			site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "zs.gif"), "_CheckBox_glzs_bz"), "on"));
			page = EditTab(site, "GLZS", id);
			Assert.Equal("", Site.DeleteTarget(Site.Row(page, "zs.gif")));
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删")));
			// "1/1" means one row is left and its issue_bz is 1: the reviewed certificate stayed
			// and the other one went.
			Assert.Equal("1/1", Site.Sql("select concat(count(*), '/', sum(issue_bz)) from scic.qyglzsb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void PrizesAreAddedEditedReviewedPublishedAndDeleted()
		{
			int login;
			string id = NewEnterprise(out login);
			Site site = Site.Admin();
			Page page = EditTab(site, "QYRY", id);
			// 待删奖 exists only to be deleted at the end.
			foreach (string name in new[] { "文明单位", "待删奖" })
				site.Submit(site.Submit(page, "btnNew"), "btnSave", Site.F("NONULLTextbox_cred_nam", name, "NONULLTextBox_cred_dat", "2024-03-01", "NONULLDropDownList_cred_dept", "苏州市建设局"));
			page = EditTab(site, "QYRY", id);
			Page edit = site.Get(EditLink(page, Site.Row(page, "文明单位")));
			Assert.Contains("<option selected=\"selected\" value=\"苏州市建设局\">", edit.Html);
			// Only cred_detail is posted; the save must succeed on the values already loaded into
			// the form.
			Assert.Contains("保存成功!", site.Submit(edit, "btnSave", Site.F("Textbox_cred_detail", "年度")).Html);

			page = EditTab(site, "QYRY", id);
			site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "文明单位"), "_CheckBox_pjpy_bz"), "on"));
			page = EditTab(site, "QYRY", id);
			// Btn_Gs with the row's _CheckBox_sfgs_bz ticked publishes the prize, which needs its
			// own button after the review.
			Assert.Contains("更新公示状态操作完成！", site.Submit(page, "Btn_Gs", Site.F(Site.Name(Site.Row(page, "文明单位"), "_CheckBox_sfgs_bz"), "on")).Html);
			// The delete is posted from the page fetched before Btn_Gs was pressed.
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删奖")));
			// Prizes are linked to enterprises through prize_enterp. "年度/1/1" is the detail saved
			// above, then reviewed, then published.
			Assert.Equal("年度/1/1", Site.Sql("select concat(cred_detail, '/', issue_bz, '/', sfgs_bz) from scic.pjpyqkb p join scic.prize_enterp e on e.prize_id = p.prize_id where e.Enterprise_ID = @p0", id));
			Assert.Equal(1L, Site.Sql("select count(*) from scic.prize_enterp where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void PenaltiesAreAddedEditedReviewedPublishedAndDeleted()
		{
			int login;
			string id = NewEnterprise(out login);
			Site site = Site.Admin();
			Page page = EditTab(site, "XZCF", id);
			Assert.Contains("value=\"记录" + login + "\"", page.Html);
			foreach (string cfzl in new[] { "罚款", "待删罚" })
				Assert.Contains("保存成功!", site.Submit(site.Submit(page, "btnNew"), "btnSave", Site.F("NONULLTextBox_cfzl", cfzl, "NONULLDropDownList_cfbm", "昆山市建设局", "TextBox_cfrq", "2024-06-01")).Html);
			page = EditTab(site, "XZCF", id);
			Page edit = site.Get(EditLink(page, Site.Row(page, "罚款")));
			Assert.Contains("<option selected=\"selected\" value=\"昆山市建设局\">", edit.Html);
			site.Submit(edit, "btnSave", Site.F("TextBox_cfqk", "安全"));

			page = EditTab(site, "XZCF", id);
			Assert.Contains("更新审核状态操作完成！", site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "罚款"), "_CheckBox_xzcf_bz"), "on")).Html);
			page = EditTab(site, "XZCF", id);
			Assert.Equal("", Site.DeleteTarget(Site.Row(page, "罚款")));
			// The publish and the delete below are both posted from the page fetched after the
			// review.
			site.Submit(page, "Btn_Gs", Site.F(Site.Name(Site.Row(page, "罚款"), "_CheckBox_sfgs_bz"), "on"));
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删罚")));
			// "安全/1/1/admin" checks the edited cfqk, the review, the publish and the reviewer in
			// one value.
			Assert.Equal("安全/1/1/admin", Site.Sql("select concat(cfqk, '/', issue_bz, '/', sfgs_bz, '/', check_man) from scic.xzcfqkb x join scic.penalty_enterp e on e.penalty_id = x.penalty_id where e.Enterprise_ID = @p0", id));

			page = EditTab(site, "XZCF", id);
			// Posting the review checkbox empty un-reviews the penalty. The "0/0" below shows this
			// clears sfgs_bz as well as issue_bz.
			site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "罚款"), "_CheckBox_xzcf_bz"), ""));
			Assert.Equal("0/0", Site.Sql("select concat(issue_bz, '/', sfgs_bz) from scic.xzcfqkb x join scic.penalty_enterp e on e.penalty_id = x.penalty_id where e.Enterprise_ID = @p0", id));
		}

		[Fact]
		public void TheViewTabsListTheRecordsAndEachCompanyPenaltyOnce()
		{
			int login;
			string id = NewEnterprise(out login);
			string n = login.ToString();
			// Prize and penalty ids are inserted explicitly, so the next free ones are taken as
			// max + 1, or 1 on an empty table.
			int prize = Convert.ToInt32(Site.Sql("select coalesce(max(prize_id), 0) + 1 from scic.pjpyqkb"));
			int penalty = Convert.ToInt32(Site.Sql("select coalesce(max(penalty_id), 0) + 1 from scic.xzcfqkb"));
			// Two projects, A and B, name this enterprise as sgdwid, so the enterprise is
			// reachable twice through its projects. The XZCF check at the end must still find the
			// penalty once.
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag, type_id, level_id, zzzsh) values (@p0, '主项', '房屋建筑工程施工总承包', '一级', @p1);" +
				"insert into scic.qyglzsb (Enterprise_ID, zsmc, zsbfdw) values (@p0, '安全生产许可证', @p1);" +
				"insert into scic.pjpyqkb (prize_id, cred_nam) values (@p2, @p1); insert into scic.prize_enterp (prize_id, Enterprise_ID) values (@p2, @p0);" +
				"insert into scic.xzcfqkb (penalty_id, cfzl) values (@p3, @p1); insert into scic.penalty_enterp (penalty_id, Enterprise_ID) values (@p3, @p0);" +
				"insert into scic.cxxmjbqkb (itm_number, gcmc, sgdwid) values (@p4, 'A', @p0), (@p5, 'B', @p0)", id, "记" + n, prize, penalty, "VA" + n, "VB" + n);
			// Unlike the other tests, this Site is built by neither Admin nor SignIn.
			Site site = new Site();
			string frame = "QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID=" + id;
			Page zz = Tab(site, frame, "ZZLB");
			// The ZZLB list must not show the certificate number zzzsh. The detail page reached
			// from the single-quoted 房屋 link must show it.
			Assert.DoesNotContain("记" + n, zz.Html);
			Assert.Contains(">记" + n + "<", site.Get(new Uri(zz.Url, Regex.Match(zz.Html, "href='([^']*)'>房屋").Groups[1].Value.Replace("&amp;", "&")).ToString()).Html);
			Page zs = Tab(site, frame, "GLZS");
			Page one = site.Get(new Uri(zs.Url, Regex.Match(zs.Html, "href='([^']*)'>安全").Groups[1].Value.Replace("&amp;", "&")).ToString());
			// A certificate with no uploaded image shows this message when LinkButtonLook is
			// pressed.
			Assert.Contains("该证书尚未上传图片", site.Submit(one, null, null, "LinkButtonLook").Html);
			Assert.Contains("<td>记" + n + "</td>", Tab(site, frame, "QYRY").Html);
			// Exactly one penalty cell is allowed, despite the two seeded projects.
			Assert.Single(Regex.Matches(Tab(site, frame, "XZCF").Html, "<td>记" + n + "</td>"));
		}

		[Fact]
		public void OnlyTheOwnEnterpriseOrAnAdministratorMayEdit()
		{
			int login, other;
			string id = NewEnterprise(out login), otherId = NewEnterprise(out other);
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag, type_id, issue_bz) values (@p0, '主项', '已审', 1)", id);
			Page start;
			Site site = Site.SignIn("qy" + login, "pw", out start);
			// The enterprise account's own edit frame is taken from the link on the page SignIn
			// lands on.
			Page own = Tab(site, Regex.Match(start.Html, "href=\"(QyAndRy/Page/QyEditFrame[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&"), "ZZLB");
			Assert.Contains("BT_New", own.Html);
			// The enterprise account may add records but is offered no review button.
			Assert.DoesNotContain("BtnVerify", own.Html);
			Assert.Contains("disabled", Regex.Match(Site.Row(own, "已审"), "<input[^>]*_CheckBox_qyzz_bz[^>]*>").Value);
			// For a reviewed row, the checkbox is disabled and the 编辑 anchor has no href.
			Assert.DoesNotContain("href", Regex.Match(Site.Row(own, "已审"), "<a[^>]*>编辑").Value);
			Page others = site.Get("QyAndRy/Page/Qyzz_Detail.aspx?QYTYPE=FJQY&Enterprise_ID=" + otherId);
			Assert.Contains("您没有编辑该企业资质的权限", others.Html);
			Assert.DoesNotContain("BT_New", others.Html);
			foreach (string tab in new[] { "GLZS", "QYRY", "XZCF" })
			{
				// Opened through the ADMIN-mode frame URL instead of the start page link, even the
				// account's own enterprise is refused on these tabs. OperateType=ADMIN in the
				// query therefore gives an enterprise account no editing rights.
				Page page = EditTab(site, tab, id);
				Assert.Contains("您没有编辑该企业", page.Html);
				Assert.DoesNotContain("新增", page.Html);
			}
		}

		[Fact]
		public void TheUnfinishedFormsOpenFromTheMenuAndHideTheirButtonsForView()
		{
			Site site = Site.Admin();
			Page left = site.Get("QyAndRy/Page/Left.aspx");
			foreach (string form in new[] { "Qynjqk_Detail.aspx", "Qyjxsb_Detail.aspx", "Qyxy_Detail.aspx" })
			{
				// Left.aspx lists each form as link='<form>' rather than in an href.
				Assert.Contains("link='" + form + "'", left.Html);
				Page page = site.Get("QyAndRy/Page/" + form);
				Assert.Contains("btnSave", page.Html);
				// Adding OPERATETYPE=VIEW must hide the save button.
				Assert.DoesNotContain("btnSave", site.Get("QyAndRy/Page/" + form + "?OPERATETYPE=VIEW").Html);
			}
			Page xy = site.Submit(site.Get("QyAndRy/Page/Qyxy_Detail.aspx"), "btnNew");
			// After btnNew, the form swaps btnNew for btnCancel.
			Assert.DoesNotContain("btnNew", xy.Html);
			Assert.Contains("btnCancel", xy.Html);
		}
	}
}
