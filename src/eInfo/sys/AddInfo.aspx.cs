/*
 * Stores an uploaded document, with its name, description, category and date, as a row in the info
 * table. On first load, Page_Load fills the category list from infotype; a postback keeps those
 * items. btnSubmit_Click then checks the posted file's size, reads its bytes into memory and
 * inserts them with the form values through a parameterised command. It redirects to
 * EditListInfo.aspx only when the insert succeeds.
 */
namespace eInfo.sys{
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.IO;
using eInfo.data;

	public class AddInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.DropDownList DropDListType;
		protected System.Web.UI.WebControls.TextBox txbName;
		protected System.Web.UI.WebControls.TextBox txtDes;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtFileDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		/// <summary>
		/// Set from the posted file on each click; every request gets a new page instance, so
		/// nothing carries over.
		/// </summary>
		private int FileLength = 0;
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Loading only on the first request stops a postback from adding the categories a
            // second time.
            if (IsPostBack)
                return;
            eInfo.data.DB mydb = new eInfo.data.DB();
            DataTable dt = mydb.SearchDT("select id,name from infotype order by id ");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The item text is the name column and the value is the id column, so
                // SelectedValue is the type id that the insert later uses.
                ListItem mylist = new ListItem(dt.Rows[i][1].ToString(), dt.Rows[i][0].ToString());
                DropDListType.Items.Add(mylist);
            }
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		///  修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			///实现上传资料功能，将数据保存在数据库。

			String strName = txbName.Text.Trim();			//资料名称
			String strDes = txtDes.Text.Trim();				//资料描述
			// The connection is only opened in the branch that inserts, so the rejected-size paths
			// never touch the database.
			SqlConnection myCon = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);			

			String filePath=myFile.Value;					//提取资料文件
			HttpPostedFile file = myFile.PostedFile;
			FileLength = file.ContentLength;
			// A length of zero means no file was chosen; lengths above 102400000 bytes are also
			// rejected, and both cases only write an alert.
			if(FileLength==0)
			{
				Response.Write("<script>alert('对不起，请选择要上传的资料')</script>");
			}
			else if(FileLength>102400000)
			{
				Response.Write("<script>alert('对不起，图片大小不能大于100M')</script>");
			}
			else
			{
				// Keeps the text after the last slash or backslash, so "C:\docs\a.pdf" becomes
				// "a.pdf"; with no separator, LastIndexOfAny gives -1 and the whole name is kept.
				filePath=filePath.Substring(filePath.LastIndexOfAny(new char[]{'\\','/'})+1);
				byte [] fileData = new byte[FileLength];
				System.IO.Stream stream = file.InputStream;
				stream.Read(fileData,0,FileLength);
				
				String sqlString="Insert Into info(name,des,filename,type,content,filesize,filedate) Values(@name,@des,@filename,@type,@content,@filesize,@filedate)";
				SqlCommand comInfo=new SqlCommand(sqlString,myCon);
				comInfo.Parameters.Add("@name",SqlDbType.VarChar,100).Value=strName;
				comInfo.Parameters.Add("@des",SqlDbType.VarChar,500).Value = strDes;
				comInfo.Parameters.Add("@content",SqlDbType.Binary,FileLength).Value = fileData;
				comInfo.Parameters.Add("@filename",SqlDbType.VarChar,100).Value = filePath;	//文件名称
				comInfo.Parameters.Add("@type",SqlDbType.Int,4).Value =DropDListType.SelectedValue ;
				comInfo.Parameters.Add("@filesize",SqlDbType.BigInt,8).Value =FileLength ;			//文档大小
				// The date is read from the raw posted field rather than from the control's Text
				// property.
				comInfo.Parameters.Add("@filedate",SqlDbType.DateTime).Value =Request.Form["txtFileDate"].ToString();	//资料日期

				myCon.Open();
				try
				{
					comInfo.ExecuteNonQuery();
				}
				catch
				{
					Response.Write("<script>alert('对不起，保存失败')</script>");
					// The finally block still closes the connection before this return leaves the
					// method.
					return;
				}
				finally
				{
					myCon.Close();
				}
				Response.Write("<script>alert('保存成功')</script>");
				Response.Redirect("EditListInfo.aspx");
			}
		}
	}
}
