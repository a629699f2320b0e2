/*
 * Backs up eInfo through DB.DBback, adds a user, then restores through the DataBack page and
 * checks that the user is gone while admin remains. Switching the database list changes the
 * suggested file name. A restore path leading out of the backup folder must fail.
 */
using System;
using System.IO;
using eInfo.data;
using Xunit;

namespace eInfo.Tests
{
	public class DataBackTests
	{
		[Fact]
		public void BackupIsRestoredThroughThePage()
		{
			var db = new DB();
			string uid = "b" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string backup = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/eInfo/DBBACKUP/eInfo.bak"));
			File.Delete(backup);
			Assert.True(db.DBback(backup, "eInfo"));
			Assert.True(File.Exists(backup));
			Assert.True(db.InsertUserInfo(uid, "备份后", "pw", "1"));

			var web = Web.SignIn("admin", "admin");
			web.Get("/eInfo/sys/DataBack.aspx");
			web.Post("__EVENTTARGET", "dbDropDownList", "dbDropDownList", "postgres");
			Assert.Contains("value=\"postgres.bak\"", web.Html);
			web.Post("__EVENTTARGET", "dbDropDownList", "dbDropDownList", "eInfo");
			Assert.Contains("value=\"eInfo.bak\"", web.Html);
			web.Post("Submit", "恢复");
			Assert.Contains("数据库恢复成功！", web.Html);
			Assert.False(db.checkUserExist(uid));
			Assert.True(db.checkUserExist("admin"));

			string outside = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(backup)), "outside.bak");
			Assert.True(db.DBback(outside, "eInfo"));
			// "../outside.bak" climbs out of DBBACKUP to a file that really exists, so the failure
			// comes from the path itself.
			web.Post("file", "../outside.bak", "Submit", "恢复");
			File.Delete(outside);
			Assert.Contains("数据库恢复失败！", web.Html);
		}
	}
}
