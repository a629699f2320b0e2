/*
 * Data-access class for a SQL Server database: each public method builds its own SqlConnection
 * from the ConnectionString app setting, runs one statement, batch or stored procedure, and closes
 * it again. The class has no fields and shares no state between calls, so any instance serves any
 * request. It covers user accounts (tuser), the menu tree, InfoType categories, Info records,
 * backup and restore, and free-form queries. Most methods catch every exception and return null,
 * false or a partial string, but Login, DelModuleInfo and the Int16 parsing in the module methods
 * can throw to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Configuration;

namespace eInfo.data
{
	public class DB
	{
		/// <summary>
		/// 获取系统用户信息
		/// </summary>
		/// <param name="UserId"></param>
		/// <returns></returns>
		public System.Data.DataTable GetUserInfo(string UserId)
		{
			// The adapter opens and closes the connection itself during Fill, which is why no Open
			// or Close appears here. A null id is sent as an empty string, so the query still runs
			// and returns an empty table rather than failing; any error returns null.
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			String str="select name,admin,password from tuser where userid=@userid";

			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				// The parameter size is 50, so a longer id is cut to 50 characters when sent.
				od.SelectCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@userid"].Value =UserId==null?"":UserId;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"user");
				return ds1.Tables["user"];
			}
			catch
			{
				return null;
			}
		}

		//检查用户是否存在
		public bool checkUserExist(string userid)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			String str="select userid from tuser where userid=@userid";

			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				od.SelectCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@userid"].Value =userid==null?"":userid;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"user");
				// The table is checked for null and for zero rows; one or more matching rows means
				// the id exists.
				if(ds1.Tables["user"]!=null && ds1.Tables["user"].Rows.Count!=0)
				{
					return true;
				}
				return false;
			}
			catch
			{
				// Any exception, such as an unreachable database, returns true, so a failure reads
				// as the id already existing.
				return true;
			}
		}
		/// <summary>
		/// 插入用户信息
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <param name="admin"></param>
		/// <returns></returns>
		public bool InsertUserInfo(string userid,string name,string password,string admin)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			String str="insert into tuser(userid,name,admin,password) values(@userid ,@name,@admin,@password )" ;
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
			myCommand.Parameters["@userid"].Value =userid;

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			// admin arrives as a string but is bound to an Int parameter; the value is converted
			// during execution, inside the try, so a non-numeric admin makes the method return
			// false.
			myCommand.Parameters.Add(new SqlParameter("@admin",SqlDbType.Int ,4));
			myCommand.Parameters["@admin"].Value =admin;

			myCommand.Parameters.Add(new SqlParameter("@password",SqlDbType.VarChar,100));
			myCommand.Parameters["@password"].Value =password;

		
			try
			{
				// Any failure in opening or executing returns false; the connection is closed on
				// both paths.
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
				return true;
			}
			catch
			{
				myConnection.Close();
				return false;
			}
		}


		
		/// <summary>
		/// 更新用户信息
		/// </summary>
		/// <param name="userid"></param>
		/// <param name="name"></param>
		/// <param name="password"></param>
		/// <param name="admin"></param>
		/// <param name="olduserid"></param>
		/// <returns></returns>
		public bool UpdateUserInfo(string userid,string name,string password,string admin,string olduserid)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// The row is found by olduserid and userid is overwritten as well, so one call can
			// rename an account. If olduserid matches nothing, no row changes and the method still
			// returns true, because the affected row count is not checked.
			String str="update tuser set userid=@userid,name=@name,admin=@admin,password=@password where userid=@olduserid";
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
			myCommand.Parameters["@userid"].Value =userid;

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			myCommand.Parameters.Add(new SqlParameter("@admin",SqlDbType.Int ,4));
			myCommand.Parameters["@admin"].Value =admin;

			myCommand.Parameters.Add(new SqlParameter("@password",SqlDbType.VarChar,100));
			myCommand.Parameters["@password"].Value =password;

			myCommand.Parameters.Add(new SqlParameter("@olduserid",SqlDbType.VarChar,50));
			// Only olduserid gets the null-to-empty substitution; the other values are bound as
			// given.
			myCommand.Parameters["@olduserid"].Value =olduserid==null?"":olduserid;

		
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
				return true;
			}
			catch
			{
				myConnection.Close();
				return false;
			}
		}
		

		/// <summary>
		/// 删除系统用户
		/// </summary>
		/// <param name="userid"></param>
		/// <returns></returns>
		public bool DelUserInfo(string userid)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Returns true even when no row had that id, since success only means the statement
			// ran.
			String str="delete from tuser where userid=@userid";
			SqlCommand myCommand =new SqlCommand(str,myConnection);
			myCommand.Parameters.Add(new SqlParameter("@userid",SqlDbType.VarChar,50));
			myCommand.Parameters["@userid"].Value =userid==null?"":userid;

			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}

		//用户登录
		public string[] Login(string loginid,string password)
		{
			// Returns three strings: [0] the user's name, or the marker usererror or pwderror when
			// the login fails; [1] a message chosen from @reason; [2] the admin flag as text.
			string[] mess;
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			//创建存储过程命令
			SqlCommand proccmd=new SqlCommand("Login",myConnection);
			proccmd.CommandType=CommandType.StoredProcedure;

			//创建输入参数
			SqlParameter para1=new SqlParameter("@loginid",SqlDbType.VarChar,50);
			para1.Value=loginid;
			proccmd.Parameters.Add(para1);

			SqlParameter para2=new SqlParameter("@password",SqlDbType.VarChar,50);
			para2.Value=password;
			proccmd.Parameters.Add(para2);

			//创建输出参数
			SqlParameter para3=new SqlParameter("@name",SqlDbType.VarChar,100);
			para3.Direction=ParameterDirection.Output;
			proccmd.Parameters.Add(para3);

			SqlParameter para4=new SqlParameter("@reason",SqlDbType.VarChar,50);
			para4.Direction=ParameterDirection.Output;
			proccmd.Parameters.Add(para4);

			SqlParameter para5=new SqlParameter("@admin",SqlDbType.Int,4);
			para5.Direction=ParameterDirection.Output;
			proccmd.Parameters.Add(para5);

			// Open sits outside the try, so a connection failure throws to the caller. The finally
			// closes the connection even when the procedure fails, and that exception still
			// propagates.
			myConnection.Open();
			try
			{
				proccmd.ExecuteNonQuery();
			}
			finally
			{
				myConnection.Close();
			}
			//获取存储过程的返回值
			string name=para3.Value.ToString();
			string admin=para5.Value.ToString();
			string str="";
			// Only access, noUser and pError are recognised. Any other reason leaves the message
			// empty and keeps the name the procedure returned; for example, noUser yields
			// {usererror, message, admin}.
			if(para4.Value.ToString()=="access")
				str="成功登录";
			else if(para4.Value.ToString()=="noUser")
				{
				str="用户名错误";
				name="usererror";
			}
			else if(para4.Value.ToString()=="pError")
			{
				str="密码错误";
				name="pwderror";
			}
			mess=new string[3];
			mess[0]=name;
			mess[1]=str;
			mess[2]=admin;
			return mess;
			
		}


		/// <summary>
		/// 取出所有目录节点
		/// </summary>
		/// <returns></returns>
		public string getAllNodes()
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Builds one entry per menu row, ordered by parent then seq, in the form
			// id,name,parentid; so menuId 5, fatherid 1 and name News give 5,News,1; with the name
			// placed before the parent id, unlike the column order in the query.
			String str = "select menuId, fatherid ,name from menu  order by fatherid, seq " ;
			String retStr="";
			try
			{
				SqlDataAdapter myDa=new SqlDataAdapter(str,myConnection);
				DataSet ds=new DataSet();
				myDa.Fill(ds,"menu");
				DataTable dt=ds.Tables["menu"];
				for(int i=0;i<dt.Rows.Count;i++)
				{
					String id = dt.Rows[i][0].ToString();
					String parentid = dt.Rows[i][1].ToString();
					String name = dt.Rows[i][2].ToString();
					retStr=retStr+ id+","+name+","+parentid+";";
				}
				return retStr;
			}
			catch
			{
				// On error the string built so far is returned, which is empty if the query itself
				// failed, so the result is never null.
				return retStr;
			}
		}

		
		/// <summary>
		/// 根据MenuId获取父节点名
		/// </summary>
		/// <param name="MenuId"></param>
		/// <returns></returns>
		public string GetFName(string MenuId)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Self-join: a is the given item and b is its parent, so the parent's name is
			// returned. With no row (an unknown id, or a parent missing from the table) Rows[0]
			// throws and the catch returns null, as it does for any database error.
			String str="select b.name  from menu a,menu b  where  a.fatherid=b.MenuId  and a.MenuId= @MenuId";
			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				od.SelectCommand.Parameters.Add(new SqlParameter("@MenuId",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@MenuId"].Value =MenuId;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"menu");
				return ds1.Tables["menu"].Rows[0][0].ToString();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// 获取节点信息
		/// </summary>
		/// <param name="MenuId"></param>
		/// <returns></returns>
		public System.Data.DataTable GetModuleInfo(string MenuId)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Returns an empty table for an unknown id and null only when the query fails.
			String str="select name,fatherid ,seq,menulink from menu where MenuId=@MenuId";
			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				od.SelectCommand.Parameters.Add(new SqlParameter("@MenuId",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@MenuId"].Value =MenuId;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"menu");
				return ds1.Tables["menu"];
			}
			catch
			{
				
				return null;
			}
		}


		/// <summary>
		/// 更新模块
		/// </summary>
		/// <param name="MenuId"></param>
		/// <param name="fatherid"></param>
		/// <param name="seq"></param>
		/// <param name="name"></param>
		/// <param name="menulink"></param>
		/// <returns></returns>
		public bool UpdateModuleInfo(string MenuId,string fatherid,string seq,string name,string menulink)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// MenuId itself is not changed; only name, parent, position and link are updated.
			String str="update menu set name=@name ,fatherid=@fatherid,seq=@seq ,menulink=@menulink where MenuId=@MenuId";
			SqlCommand myCommand =new SqlCommand(str,myConnection);
			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			myCommand.Parameters.Add(new SqlParameter("@fatherid",SqlDbType.Int ,4));
			// fatherid and seq are parsed with Int16.Parse before the try, so a non-numeric value,
			// or one outside -32768 to 32767, throws to the caller instead of returning false.
			myCommand.Parameters["@fatherid"].Value =Int16.Parse(fatherid);

			myCommand.Parameters.Add(new SqlParameter("@seq",SqlDbType.Int ,4));
			myCommand.Parameters["@seq"].Value =Int16.Parse(seq);

			myCommand.Parameters.Add(new SqlParameter("@menulink",SqlDbType.VarChar,100));
			myCommand.Parameters["@menulink"].Value =menulink;

			myCommand.Parameters.Add(new SqlParameter("@MenuId",SqlDbType.VarChar,50));
			myCommand.Parameters["@MenuId"].Value =MenuId;
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// 插入模块
		/// </summary>
		/// <param name="fatherid"></param>
		/// <param name="seq"></param>
		/// <param name="name"></param>
		/// <param name="menulink"></param>
		/// <returns></returns>
		public bool InsertModuleInfo(string fatherid,string seq,string name,string menulink)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// menuId is not in the column list, so its value comes from the database side.
			String str="insert menu(name,fatherid,seq,menulink) values(@name ,@fatherid,@seq ,@menulink)" ;
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			myCommand.Parameters.Add(new SqlParameter("@fatherid",SqlDbType.Int ,4));
			// Same Int16 parsing as in UpdateModuleInfo, and likewise outside the try.
			myCommand.Parameters["@fatherid"].Value =Int16.Parse(fatherid);

			myCommand.Parameters.Add(new SqlParameter("@seq",SqlDbType.Int ,4));
			myCommand.Parameters["@seq"].Value =Int16.Parse(seq);
			
			myCommand.Parameters.Add(new SqlParameter("@menulink",SqlDbType.VarChar,100));
			myCommand.Parameters["@menulink"].Value =menulink;



			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// 删除模块
		/// </summary>
		/// <param name="menuId"></param>
		/// <returns></returns>
		public bool DelModuleInfo(string menuId)
		{
			int nodeId;
			// Parsing to int first means only a number reaches the concatenated SQL below; a
			// non-numeric id returns false without touching the database.
			if(!int.TryParse(menuId,out nodeId))
				return false;

			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			
			String str="delete from  menu where menuId="+nodeId;
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			//利用事务机制
			myConnection.Open();
			// All five statements run on one command tied to this transaction, so either the node
			// and its whole subtree are removed or, on any error, none of it is.
			SqlTransaction mytran=myConnection.BeginTransaction();
			myCommand.Transaction =mytran;
			try
			{
				//首先删除本节点
				myCommand.ExecuteNonQuery();
				//生成一个临时表
				str="create table #T(menuid int,fatherID int,Name VARCHAR(100))";
				myCommand.CommandText =str;
				myCommand.ExecuteNonQuery();
				//生成当前节点的子节点列表
				str="insert into #T exec sp_getChild  'menu','menuID','fatherid','Name','"+nodeId+"'";
				myCommand.CommandText =str;
				myCommand.ExecuteNonQuery();
				//删除所有的子节点
				str="delete from menu where menuid in (select menuID from #T)";
				myCommand.CommandText =str;
				myCommand.ExecuteNonQuery();
				//删除临时表
				str="drop table #T";
				myCommand.CommandText =str;
				myCommand.ExecuteNonQuery();
	
				
				mytran.Commit();

				myConnection.Close();
				
			}
			catch
			{
				// Rollback undoes the node delete as well as any child deletes; the finally then
				// closes the connection.
				mytran.Rollback();
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			
			return true;
		}


		/// <summary>
		/// 栏目信息
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public System.Data.DataTable GetInfoTypeInfo(string Id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Returns an empty table for an unknown id and null on error.
			String str="select id,name from InfoType where id=@id";
			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				od.SelectCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@id"].Value =Id;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"InfoType");
				return ds1.Tables["InfoType"];
			}
			catch
			{
				return null;
			}
		}
				/// <summary>
		/// 插入栏目
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool InsertInfoTypeInfo(string name)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			String str="insert into InfoType(name) values(@name)" ;
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

		
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
				return true;
			}
			catch
			{
				myConnection.Close();
				return false;
			}
		}


		
		/// <summary>
		/// 更新栏目信息
		/// </summary>
		/// <param name="name"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UpdateInfoTypeInfo(string name,string id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			String str="update InfoType set name=@name where id=@id";
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			myCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
			myCommand.Parameters["@id"].Value =id;

		
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
				return true;
			}
			catch
			{
				myConnection.Close();
				return false;
			}
		}
		

		/// <summary>
		/// 删除栏目
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool DelInfoTypeInfo(string id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Removes only the category row; Info rows whose type refers to it are not touched
			// here.
			String str="delete from Infotype where id=@id";
			SqlCommand myCommand =new SqlCommand(str,myConnection);
			myCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
			myCommand.Parameters["@id"].Value =id;

			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}
		/// <summary>
		/// 删除信息
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool DelInfo(string id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// As with the other deletes, true means the statement ran, not that a row was removed.
			String str="delete from Info where id=@id";
			SqlCommand myCommand =new SqlCommand(str,myConnection);
			myCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
			myCommand.Parameters["@id"].Value =id;

			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
			return true;
		}
		

		public System.Data.DataTable GetInfo(string Id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Joins an item with its category. The result has two name columns (item first, then
			// category) and filedate twice, once passed through dbo.return_ny and once raw as
			// date, so read the category name by position. An item whose type matches no category
			// yields no row.
			String str="select a.name,b.name,a.des,dbo.return_ny(a.filedate) as filedate,a.filesize,a.content,a.filename,  a.filedate as date from info a,infotype b  where a.type=b.id and a.id=@id";
			try
			{
				SqlDataAdapter od=new SqlDataAdapter(str,myConnection);
				od.SelectCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
				od.SelectCommand.Parameters["@id"].Value =Id;
				DataSet ds1=new DataSet();
				od.Fill(ds1,"type");
				return ds1.Tables["type"];
			}
			catch
			{
				return null;
			}
		}
		
		/// <summary>
		/// 更新信息内容
		/// </summary>
		/// <param name="name"></param>
		/// <param name="des"></param>
		/// <param name="type"></param>
		/// <param name="date"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool UpdateInfo(string name,string des,string type,string date,string id)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Only name, des, type and filedate change; content, filesize and filename keep their
			// stored values. type and date are strings bound to Int and DateTime parameters and
			// are converted during execution, inside the try, so an unconvertible value returns
			// false.
			String str="update Info set name=@name,des=@des,type=@type ,filedate=@filedate where id=@id";
			
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add(new SqlParameter("@name",SqlDbType.VarChar,100));
			myCommand.Parameters["@name"].Value =name;

			myCommand.Parameters.Add(new SqlParameter("@des",SqlDbType.VarChar,500));
			myCommand.Parameters["@des"].Value =des;

			myCommand.Parameters.Add(new SqlParameter("@type",SqlDbType.Int ,4));
			myCommand.Parameters["@type"].Value =type;

			myCommand.Parameters.Add(new SqlParameter("@filedate",SqlDbType.DateTime ));
			myCommand.Parameters["@filedate"].Value =date;

			myCommand.Parameters.Add(new SqlParameter("@id",SqlDbType.VarChar,50));
			myCommand.Parameters["@id"].Value =id;
		
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				myConnection.Close();
				return true;
			}
			catch
			{
				myConnection.Close();
				return false;
			}
		}
		public bool DBback(string path,string DBname)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// The batch switches to master first. BACKUP DATABASE accepts the name and path as
			// variables, so both are bound as parameters. The path is resolved on the SQL Server
			// machine, not on the web server.
			String str="use master;";
			str+="backup database @dbname to disk = @path;";
			SqlCommand myCommand =new SqlCommand(str,myConnection);
			myCommand.Parameters.Add("@dbname",SqlDbType.Char);
			myCommand.Parameters["@dbname"].Value=DBname;

			myCommand.Parameters.Add("@path",SqlDbType.Char);
			myCommand.Parameters["@path"].Value=path;
			try
			{
				myCommand.Connection.Open();
				//执行对数据库进行备份
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}

			return true;
		}


		public bool DBRestore(string path,string DBname)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Switching to master matters here: a database cannot be restored while this session
			// is using it. Other open connections to the target also block the restore, which then
			// fails and returns false.
			String str="use master;";
			str+="restore database @dbname from disk = @path;";
			SqlCommand myCommand =new SqlCommand(str,myConnection);

			myCommand.Parameters.Add("@dbname",SqlDbType.Char);
			myCommand.Parameters["@dbname"].Value=DBname;

			myCommand.Parameters.Add("@path",SqlDbType.Char);
			myCommand.Parameters["@path"].Value=path;

			try
			{
				myCommand.Connection.Open();

				//利用sql server中的sql语句实现对数据库的恢复
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch
			{
				myConnection.Close();
				return false;
			}
            return true;
		}



		public System.Data.DataTable getFirstMenu(string admin)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);

			string sql;
            // Top-level items are the children of the single root row whose fatherid is -1; if
            // several such rows exist, the subquery returns more than one value, the query fails
            // and null is returned. admin 0 gets every top-level item; any other value, including
            // null, uses the second query, which also excludes the item with the fixed name.
            if(admin=="0")
            {
			    sql="select menuid,name,menulink from menu where fatherid=(select menuid from menu where fatherid=-1) order by seq";
			}
			else
			{
			    sql="select menuid,name,menulink from menu where fatherid=(select menuid from menu where fatherid=-1) and name!='系统管理' order by seq";
			}
			try
			{
				SqlDataAdapter od=new SqlDataAdapter(sql,myConnection);
				DataSet ds1=new DataSet();
				od.Fill(ds1,"menu");
				return ds1.Tables["menu"];
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// 获取子目录
		/// </summary>
		/// <param name="fatherid"></param>
		/// <returns></returns>
		public System.Data.DataTable getChild(string fatherid)
		{
			SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Calls sp_getChild with the menu table's name, its id, parent and name columns, and
			// the start id; the procedure's result set becomes the returned table. DelModuleInfo
			// relies on the same procedure.
			SqlCommand myCommand =new SqlCommand("sp_getChild",myConnection);
			myCommand.CommandType =CommandType.StoredProcedure;
			//输入参数

			SqlParameter para1=new SqlParameter("@TName",SqlDbType.NVarChar,40);
			para1.Value="menu";
			myCommand.Parameters.Add(para1);

			SqlParameter para2=new SqlParameter("@IDName",SqlDbType.NVarChar,40);
			para2.Value="menuID";
			myCommand.Parameters.Add(para2);

			SqlParameter para3=new SqlParameter("@PIDName",SqlDbType.NVarChar,40);
			para3.Value="fatherid";
			myCommand.Parameters.Add(para3);

			SqlParameter para4=new SqlParameter("@Name",SqlDbType.NVarChar,40);
			para4.Value="Name";
			myCommand.Parameters.Add(para4);

			SqlParameter para5=new SqlParameter("@ID",SqlDbType.NVarChar,20);
			para5.Value=fatherid;
			myCommand.Parameters.Add(para5);

			try
			{
				SqlDataAdapter od=new SqlDataAdapter(myCommand);
				DataSet ds1=new DataSet();
				od.Fill(ds1,"menu");
				DataTable menuTable=ds1.Tables["menu"];
				myConnection.Close();
				return menuTable;
			}
			catch
			{
				return null;
			}
			finally
			{
				myConnection.Close();
			}
		}


		/// <summary>
		/// 执行查询返回DataView
		/// </summary>
		/// <param name="strQuery"></param>
		/// <returns></returns>
		public System.Data.DataView SearchDV(string strQuery)
		{
			// Runs the given SQL text unchanged, and any failure returns null. The table name
			// passed to Fill plays no role, because the first table is returned by index.
			try
			{
				SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
				SqlDataAdapter myAdapter =new SqlDataAdapter(strQuery,myConnection);
				DataSet ds =new DataSet();
				myAdapter.Fill(ds,"11");
				return ds.Tables[0].DefaultView;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// 执行查询返回DataTable
		/// </summary>
		/// <param name="strQuery"></param>
		/// <returns></returns>
		public System.Data.DataTable SearchDT(string strQuery)
		{
			// Same as SearchDV but returns the table itself; SchInfo uses it to fill its category
			// list.
			try
			{
				SqlConnection myConnection =new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
				SqlDataAdapter myAdapter =new SqlDataAdapter(strQuery,myConnection);
				DataSet ds =new DataSet();
				myAdapter.Fill(ds,"11");
				return ds.Tables[0];
			}
			catch
			{
				return null;
			}
		}
	}
}
