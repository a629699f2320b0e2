/*
 * Seeds a parent menu node and a child node straight through DB. It then checks the parent's edit
 * form, the list, the left menu and the selection tree. Last, it checks that deleting the parent
 * also removes its child while the built-in entries stay.
 */
using System;
using eInfo.data;
using Xunit;

namespace eInfo.Tests
{
	public class MenuTests
	{
		[Fact]
		public void NodeIsEditedListedAndDeletedWithItsChildren()
		{
			var db = new DB();
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			db.InsertModuleInfo("2", "3", "p" + tag, "p.aspx");
			// getAllNodes yields semicolon-separated, comma-separated records. The record that
			// holds ",p<tag>," as a field gives its first field as the id, which becomes the
			// child's parent.
			string id = Array.Find(db.getAllNodes().Split(';'), n => n.Contains(",p" + tag + ",")).Split(',')[0];
			db.InsertModuleInfo(id, "1", "c" + tag, "c.aspx");

			var web = Web.SignIn("admin", "admin");
			web.Get("/eInfo/sys/EditMenu.aspx?menuId=" + id);
			Assert.Contains("value=\"p" + tag + "\"", web.Html);
			Assert.Contains("value=\"p.aspx\"", web.Html);
			Assert.Contains("value=\"2\"", web.Html);
			Assert.Contains("value=\"信息管理\"", web.Html);
			Assert.Contains("<option selected=\"selected\" value=\"3\">3</option>", web.Html);
			Assert.Contains("<option value=\"1\">1</option>", web.Html);

			// After the save, the list must show the new sequence in the renamed row, and the left
			// menu must carry the new name.
			web.Post("MenuName", "n" + tag, "Seq", "5", "Submit", "保存");
			Assert.EndsWith("/ListMenu.aspx", web.Url.AbsolutePath);
			Assert.Contains("<td>5</td>", web.Row("n" + tag));
			Assert.NotNull(web.Row("c" + tag));
			Assert.Contains("n" + tag, web.Get("../left.aspx"));

			string tree = web.Get("sys/select.aspx");
			// Every node record must appear in the tree page as it stands.
			foreach (string node in db.getAllNodes().Split(';'))
				Assert.Contains(node, tree);

			web.Get("ListMenu.aspx");
			web.Click("n" + tag, "ib_delete");
			Assert.Null(web.Row("n" + tag));
			Assert.Null(web.Row("c" + tag));
			Assert.NotNull(web.Row("上传文档"));
			Assert.NotNull(web.Row("系统管理"));
		}
	}
}
