/*
 * Walks one user through being added, a rejected duplicate, an edit, a sign-in with the new
 * password and deletion. A random eight-character id keeps runs from colliding.
 */
using System;
using Xunit;

namespace eInfo.Tests
{
	public class UserTests
	{
		[Fact]
		public void UserIsAddedEditedSignsInAndIsDeleted()
		{
			string uid = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var web = Web.SignIn("admin", "admin");
			web.Get("/eInfo/sys/AddUser.aspx");
			web.Post("id", uid, "name", "李四", "password", "p1", "CheckBoxAdmin", "on", "Submit", "保存");
			Assert.EndsWith("/ListUser.aspx", web.Url.AbsolutePath);
			Assert.Contains("管理员", web.Row(uid));
			Assert.Contains("李四", web.Row(uid));

			web.Get("AddUser.aspx");
			// Adding the same id again must be refused and must leave the stored name unchanged.
			web.Post("id", uid, "name", "重复", "password", "p1", "Submit", "保存");
			Assert.Contains("用户名已存在", web.Html);
			Assert.Contains("李四", web.Get("ListUser.aspx"));
			Assert.DoesNotContain("重复", web.Html);

			web.Get("EditUser.aspx?userid=" + uid);
			// Renaming the user to an existing id is refused the same way as a duplicate add.
			web.Post("id", "admin", "Submit", "保存");
			Assert.Contains("用户名已存在", web.Html);
			// With CheckBoxAdmin given null, the saved user must lose the admin role.
			web.Post("id", uid, "name", "王五", "password", "p2", "CheckBoxAdmin", null, "Submit", "保存");
			Assert.EndsWith("/ListUser.aspx", web.Url.AbsolutePath);
			Assert.Contains("王五", web.Row(uid));
			Assert.Contains("普通用户", web.Row(uid));

			Assert.EndsWith("/main.htm", Web.SignIn(uid, "p2").Url.AbsolutePath);

			web.Click(uid, "ib_delete");
			Assert.Null(web.Row(uid));
			Assert.NotNull(web.Row("admin"));
		}
	}
}
