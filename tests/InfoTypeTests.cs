/*
 * Drives the category list pages through a signed-in admin session: it adds two categories,
 * filters them by keyword, renames one, sorts by the name column and deletes one. A random
 * six-character tag keeps names unique for each run, so keyword searches match only rows this test
 * created.
 */
using System;
using Xunit;

namespace eInfo.Tests
{
	public class InfoTypeTests
	{
		[Fact]
		public void CategoriesAreAddedFoundRenamedSortedAndDeleted()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			string a = "类a" + tag, b = "类b" + tag, c = "类c" + tag;
			var web = Web.SignIn("admin", "admin");
			foreach (string name in new[] { a, b })
			{
				web.Get("/eInfo/sys/ListType.aspx");
				web.Post("imagebutton1.x", "1", "imagebutton1.y", "1");
				Assert.EndsWith("/AddInfoType.aspx", web.Url.AbsolutePath);
				web.Post("name", name, "Submit", "保存");
			}
			// The bare tag matches both new names, while a's full name must filter b out.
			web.Get("ListType.aspx?keyword=" + tag);
			Assert.NotNull(web.Row(a));
			Assert.NotNull(web.Row(b));

			web.Get("ListType.aspx?keyword=" + a);
			Assert.NotNull(web.Row(a));
			Assert.Null(web.Row(b));

			web.PostBack(a, "编辑");
			Assert.EndsWith("/EditInfoType.aspx", web.Url.AbsolutePath);
			web.Post("name", c, "Submit", "保存");
			web.Get("ListType.aspx?keyword=" + tag);
			Assert.NotNull(web.Row(c));
			Assert.Null(web.Row(a));

			// Each postback on the name header flips the sort order, which is seen by comparing
			// where b and c appear in the page.
			web.PostBack("名称", "名称");
			Assert.True(web.Html.IndexOf(b) < web.Html.IndexOf(c));
			web.PostBack("名称", "名称");
			Assert.True(web.Html.IndexOf(c) < web.Html.IndexOf(b));

			web.Click(b, "ib_delete");
			Assert.Null(web.Row(b));
			Assert.NotNull(web.Row(c));
		}
	}
}
