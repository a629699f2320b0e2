/*
 * Checks sign-in from the browser side. A good login reaches the main frame and shows the user's
 * header. Unknown names and wrong passwords are refused with their own messages, and protected
 * pages send anonymous visitors to login. The left menu hides the system entries from non-admin
 * users.
 */
using System.Net;
using Xunit;

namespace eInfo.Tests
{
	public class SignInTests
	{
		[Fact]
		public void GoodSignInLandsOnMainFrameSignedIn()
		{
			var web = Web.SignIn("admin", "admin");
			Assert.EndsWith("/eInfo/main.htm", web.Url.AbsolutePath);
			string top = web.Get("../CommData/top.aspx");
			Assert.Contains("管理员", top);
			Assert.Contains("王经理", top);

			// Expiring the session cookie drops the signed-in state, so the header falls back to
			// its default text.
			foreach (Cookie cookie in web.Cookies.GetCookies(web.Url))
				if (cookie.Name == "ASP.NET_SessionId") cookie.Expired = true;
			Assert.Contains("欢迎您", web.Get("../CommData/top.aspx"));
		}

		[Fact]
		public void UnknownUserAndWrongPasswordAreRefused()
		{
			var web = Web.SignIn("nobody", "admin");
			Assert.Contains("用户不存在", web.Html);
			web.Post("Username", "admin", "Password", "wrong", "ImageButton1.x", "1", "ImageButton1.y", "1");
			Assert.Contains("密码不正确", web.Html);
			web.Get("/eInfo/sys/AddUser.aspx");
			Assert.EndsWith("/eInfo/login.aspx", web.Url.AbsolutePath);

			var db = new eInfo.data.DB();
			// Renaming the database login function makes even correct credentials fail on the
			// server. The finally block renames it back even if the post throws, so later sign-ins
			// still work.
			db.SearchDT("alter function login rename to login_off");
			try { web.Post("Username", "admin", "Password", "admin", "ImageButton1.x", "1", "ImageButton1.y", "1"); }
			finally { db.SearchDT("alter function login_off rename to login"); }
			Assert.Contains("登录失败", web.Html);
		}

		[Fact]
		public void MenuShowsSystemEntriesToAdministratorsOnly()
		{
			string menu = Web.SignIn("admin", "admin").Get("/eInfo/left.aspx");
			Assert.Contains("系统管理", menu);
			Assert.Contains("sys/ListUser.aspx", menu);
			Assert.Contains("sys/AddInfo.aspx", menu);

			// Role "1" is given to this user, who must then see ordinary entries but no system
			// entries.
			new eInfo.data.DB().InsertUserInfo("menuuser", "普通", "pw", "1");
			menu = Web.SignIn("menuuser", "pw").Get("/eInfo/left.aspx");
			Assert.Contains("sys/AddInfo.aspx", menu);
			Assert.DoesNotContain("系统管理", menu);
			Assert.DoesNotContain("sys/ListUser.aspx", menu);
		}
	}
}
