/*
 * Integration tests of the DB class against the seeded database: the three login outcomes, a
 * Chinese user name round trip, a non-numeric id failing as a conversion, and a menu subtree
 * listed and deleted alone. Fresh Guid fragments keep names unique across runs.
 */
using System;
using System.Data;
using eInfo.data;
using Xunit;

namespace eInfo.Tests
{
	public class DBTests
	{
		readonly DB db = new DB();

		[Fact]
		public void LoginHasThreeOutcomes()
		{
			// Success yields three elements, the last being "0"; each failure yields a code in
			// element 0 and a message in element 1.
			var ok = db.Login("admin", "admin");
			Assert.Equal(new[] { "王经理", "成功登录", "0" }, ok);
			Assert.Equal("usererror", db.Login("nobody", "x")[0]);
			Assert.Equal("用户名错误", db.Login("nobody", "x")[1]);
			Assert.Equal(new[] { "pwderror", "密码错误" }, new[] { db.Login("admin", "bad")[0], db.Login("admin", "bad")[1] });
		}

		[Fact]
		public void ChineseUserNameComesBackUnchanged()
		{
			string id = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Assert.True(db.InsertUserInfo(id, "张三丰", "pw", "1"));
			Assert.True(db.checkUserExist(id));
			DataTable dt = db.GetUserInfo(id);
			Assert.Equal("张三丰", dt.Rows[0]["name"]);
			Assert.Equal(1, dt.Rows[0]["admin"]);
			Assert.True(db.DelUserInfo(id));
			Assert.False(db.checkUserExist(id));
		}

		[Fact]
		public void NonNumericIdFailsAsConversion()
		{
			Assert.Null(db.GetInfoTypeInfo("abc"));
		}

		int NewNode(string father, string name)
		{
			Assert.True(db.InsertModuleInfo(father, "1", name, "x.aspx"));
			string nodes = db.getAllNodes();
			// getAllNodes separates entries with ';' as id,name,parent, so the new node is found
			// by its name and parent tail, and its id is read from the front.
			string entry = Array.Find(nodes.Split(';'), n => n.EndsWith("," + name + "," + father));
			Assert.NotNull(entry);
			return int.Parse(entry.Split(',')[0]);
		}

		[Fact]
		public void MenuSubtreeIsListedAndDeletedWholeAndAlone()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int top = NewNode("2", "t" + tag);
			int child = NewNode(top.ToString(), "c" + tag);
			int grandchild = NewNode(child.ToString(), "g" + tag);
			int sibling = NewNode("2", "s" + tag);

			DataTable dt = db.getChild(top.ToString());
			// getChild returns the whole subtree below top, grandchild included, but not the
			// sibling.
			Assert.Equal(new[] { child, grandchild }, new[] { (int)dt.Rows[0][0], (int)dt.Rows[1][0] });
			Assert.Equal(2, dt.Rows.Count);

			Assert.True(db.DelModuleInfo(top.ToString()));
			string nodes = db.getAllNodes();
			// Removing the sibling's own name first means any remaining tag match can only be a
			// node of the deleted subtree.
			Assert.DoesNotContain(tag + ",", nodes.Replace("s" + tag + ",", ""));
			Assert.Contains(sibling + ",s" + tag + ",2;", nodes);
			Assert.False(db.DelModuleInfo("abc"));
			Assert.True(db.DelModuleInfo(sibling.ToString()));
		}

		[Fact]
		public void FirstMenuHidesSystemEntryFromNonAdministrators()
		{
			Assert.Contains(db.getFirstMenu("0").Select(), r => (string)r["name"] == "系统管理");
			Assert.DoesNotContain(db.getFirstMenu("1").Select(), r => (string)r["name"] == "系统管理");
			Assert.DoesNotContain(db.getFirstMenu(null).Select(), r => (string)r["name"] == "系统管理");
		}
	}
}
