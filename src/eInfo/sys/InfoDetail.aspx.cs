/*
 * Shows one info record, chosen by the "id" request parameter, and writes its stored bytes out as
 * a file under ../temp/ so the page can link to it. Columns are read by position: 0 name, 1 type,
 * 2 description, 3 date, 4 size, 5 content bytes and 6 file name. The public url field holds the
 * link markup and stays empty when nothing is written.
 */
namespace eInfo.sys{
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using eInfo.data;
using eInfo.file;
using System.IO;


	public class InfoDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LbName;
		protected System.Web.UI.WebControls.Label LbType;
		protected System.Web.UI.WebControls.Label LbSize;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label LbDate;
		public string url="";
		/// <summary>
		/// 页面及数据初始化
		/// </summary>
		/// <param name="sender">触发对象</param>
		/// <param name="e">触发事件</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			DB mydb=new DB();
			if (Request.Params["id"]!=null)
			{
				string strid=Request.Params["id"];
				if (!IsPostBack)
				{
					DataTable dt =mydb.GetInfo(strid);
					// A missing or empty result leaves every label untouched and url empty.
					if (dt==null || dt.Rows.Count==0)
						return;
					LbName.Text = dt.Rows[0][0].ToString();
					LbType.Text =dt.Rows[0][1].ToString();
					LbDate.Text =dt.Rows[0][3].ToString();
					LbSize.Text =dt.Rows[0][4].ToString()+ "字节";
					TextBox1.Text =dt.Rows[0][2].ToString();
					String filename=dt.Rows[0][6].ToString();
					// Stripping everything up to the last separator leaves only a bare name before
					// it is combined with the temp folder.
					filename=filename.Substring(filename.LastIndexOfAny(new char[]{'\\','/'})+1);
					MFile mfile=new eInfo.file.MFile();	//检查目录并创建目录
					String dir=Server.MapPath("../temp/");
					bool flag=mfile.CheckDir(dir);
					if(!(flag))
					{
						mfile.CreateFolder(dir);
					}
					byte[] mbin=(byte[])dt.Rows[0][5];	//用二通制文件流保存文档信息
					string basePath = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					string savePath = Path.GetFullPath(Path.Combine(dir, filename));
					// A file is written only when the resolved path lies strictly inside the temp
					// folder. "report.doc" passes; ".." resolves to the parent folder, and an
					// empty name resolves to the folder itself, so both fail this check.
					if (savePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && savePath.Length > basePath.Length)
					{
						// FileMode.Create overwrites any earlier copy that has the same name.
						FileStream fs =new FileStream(savePath,FileMode.Create,FileAccess.Write);
						BinaryWriter w = new BinaryWriter(fs);
						w.Write(mbin);
						w.Close();
						fs.Close();

						url="<a href=\"../temp/"+filename+"\">"+LbName.Text+"("+filename+")</a>"; //以链接方式打开显示文档
					}
				}
				else
				{
					// On a postback, the name, size, description and date are cleared, but LbType
					// keeps its text.
					LbName.Text ="";
					LbSize.Text ="";
					TextBox1.Text ="";
					LbDate.Text ="";
				}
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
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion
	}
}
