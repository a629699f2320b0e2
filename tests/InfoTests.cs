/*
 * End-to-end tests of the document pages through a signed-in Web session. Categories are added and
 * their option values read from the upload form. Documents are then uploaded, searched by name,
 * category and date range, edited, sorted, deleted and downloaded. Each instance has a fresh tag,
 * and rows are found by tagged names.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace eInfo.Tests
{
	public class InfoTests
	{
		readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
		readonly Web web = Web.SignIn("admin", "admin");

		string Category(string name)
		{
			new eInfo.data.DB().InsertInfoTypeInfo(name);
			web.Get("/eInfo/sys/AddInfo.aspx");
			// The category id is scraped from the option whose text is the name; if that option is
			// missing, the result is an empty string.
			return Regex.Match(web.Html, "<option[^>]*value=\"(\\d+)\">" + name + "<").Groups[1].Value;
		}

		void Upload(string name, string type, string date, string fileName, byte[] data)
		{
			web.Get("/eInfo/sys/AddInfo.aspx");
			web.PostFile("myFile", fileName, data, "txbName", name, "txtDes", "说明" + tag, "DropDListType", type, "txtFileDate", date, "btnSubmit", "上传");
		}

		void Search(string query, string name, string type, string begin, string end)
		{
			web.Get("/eInfo/sys/SchInfo.aspx" + query);
			// Each date is written year-month-day and split into the year box and the month and
			// day lists, with the parts posted exactly as written.
			string[] b = begin.Split('-'), e = end.Split('-');
			web.Post("txtName", name, "DropDListType", type, "txtBeginYear", b[0], "dropBeginMonth", b[1], "dropBeginDay", b[2],
				"txtEndYear", e[0], "dropEndMonth", e[1], "dropEndDay", e[2], "Submit", "查询");
		}

		// Follows the detail page's download link.
		byte[] Download() => web.Bytes(WebUtility.HtmlDecode(Regex.Match(web.Html, "<a href=\"([^\"]*)\">").Groups[1].Value));

		[Fact]
		public void DocumentIsUploadedFoundEditedAndDownloaded()
		{
			string first = Category("文档类" + tag), second = Category("其他类" + tag);
			byte[] data = Encoding.UTF8.GetBytes("报告内容 " + tag);
			// The space and ampersand in the file name check that the download link survives HTML
			// encoding, which Download undoes before following it.
			Upload("年报" + tag, first, "2024-03-15", "r " + tag + "&b.txt", data);
			Assert.EndsWith("/EditListInfo.aspx", web.Url.AbsolutePath);
			Assert.NotNull(web.Row("年报" + tag));

			// With type=modify the search lands on EditListInfo; without it, on ListInfo with
			// detail links. A range in another month must find nothing.
			Search("?type=modify", "年报" + tag, first, "2024-3-1", "2024-3-31");
			Assert.EndsWith("/EditListInfo.aspx", web.Url.AbsolutePath);
			Assert.Contains("2024-03-15", web.Row("年报" + tag));
			Search("", "年报" + tag, first, "2024-3-1", "2024-3-31");
			Assert.EndsWith("/ListInfo.aspx", web.Url.AbsolutePath);
			Assert.Contains("InfoDetail.aspx?id=", web.Row("年报" + tag));
			Search("", "年报" + tag, first, "2024-4-1", "2024-4-30");
			Assert.Null(web.Row("年报" + tag));
			web.Get("/eInfo/sys/SchInfo.aspx");
			// Empty years mean no date limit, matching DateUtil.ValidDate.
			web.Post("txtName", "年报" + tag, "DropDListType", first, "txtBeginYear", "", "txtEndYear", "", "Submit", "查询");
			Assert.EndsWith("/ListInfo.aspx", web.Url.AbsolutePath);
			Assert.NotNull(web.Row("年报" + tag));

			Search("?type=modify", "年报" + tag, first, "2024-3-1", "2024-3-31");
			web.PostBack("年报" + tag, "修改");
			Assert.EndsWith("/EditInfo.aspx", web.Url.AbsolutePath);
			Assert.Contains("value=\"年报" + tag + "\"", web.Html);
			web.Post("txbName", "季报" + tag, "txtDes", "新说明" + tag, "DropDListType", second, "txtFileDate", "2024-05-20", "btnSubmit", "保存");
			Assert.EndsWith("/ListInfo.aspx", web.Url.AbsolutePath);
			string row = web.Row("季报" + tag);
			Assert.Contains("其他类" + tag, row);
			Assert.Contains("2024-05-20", row);

			web.Get(Regex.Match(row, "href=\"([^\"]*)\"").Groups[1].Value);
			foreach (string shown in new[] { "季报" + tag, "其他类" + tag, "2024-05-20", data.Length + "字节", "新说明" + tag })
				Assert.Contains(shown, web.Html);
			Assert.Equal(data, Download());

			// A one-byte file under the same file name checks that the right, short document is
			// served; its id is the first all-digit cell.
			Upload("短" + tag, second, "2024-05-21", "r " + tag + "&b.txt", new byte[] { 7 });
			web.Get("InfoDetail.aspx?id=" + Regex.Match(web.Row("短" + tag), "<td>(\\d+)</td>").Groups[1].Value);
			Assert.Equal(new byte[] { 7 }, Download());
		}

		[Fact]
		public void NameWithAmpersandIsSearchedWholeAndListSortsAndDeletes()
		{
			string type = Category("文档类" + tag);
			Upload("甲&" + tag, type, "2024-01-10", "a.txt", new byte[] { 1 });
			Upload("乙" + tag, type, "2024-02-10", "b.txt", new byte[] { 2 });

			Search("?type=modify", "&" + tag, type, "2024-1-1", "2024-12-31");
			// The echoed term is HTML-encoded, and only the name containing "&" plus the tag
			// matches, so the ampersand is searched, not cut off.
			Assert.Contains("文档名称：&amp;" + tag + "；", web.Html);
			Assert.NotNull(web.Row("甲&" + tag));
			Assert.Null(web.Row("乙" + tag));

			Search("?type=modify", tag, type, "2024-1-1", "2024-12-31");
			// The default order puts the later upload first; posting back the header reverses it.
			Assert.True(web.Html.IndexOf("乙" + tag) < web.Html.IndexOf("甲&" + tag));
			web.PostBack("编号", "编号");
			Assert.True(web.Html.IndexOf("甲&" + tag) < web.Html.IndexOf("乙" + tag));

			web.Click("乙" + tag, "ib_delete");
			Assert.Null(web.Row("乙" + tag));
			Assert.NotNull(web.Row("甲&" + tag));
		}

		[Fact]
		public void MissingFileAndImpossibleDateAreRefusedWithSingleCategoryList()
		{
			string type = Category("文档类" + tag);
			// An empty file name sends no file, which the page refuses with a prompt.
			Upload("无文件" + tag, type, "2024-01-10", "", new byte[0]);
			Assert.Contains("请选择要上传的资料", web.Html);
			Upload("坏日期" + tag, type, "2024-02-30", "a.txt", new byte[] { 1 });
			Assert.Contains("保存失败", web.Html);
			// After a refused post the category must be listed exactly once, not added to the list
			// again.
			Assert.Single(Regex.Matches(web.Html, ">文档类" + tag + "<"));

			Search("", tag, type, "2023-2-30", "2024-1-1");
			Assert.Contains("开始日期输入有误", web.Html);
			Assert.Single(Regex.Matches(web.Html, ">文档类" + tag + "<"));
		}
	}
}
