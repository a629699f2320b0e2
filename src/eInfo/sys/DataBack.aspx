<%@ Page language="c#" Codebehind="DataBack.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.DataBack" %>
<HTML>
	<HEAD>
		<title>数据库恢复</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>数据库恢复</h4>
			<table>
				<tr>
					<td>数据库：</td>
					<td><asp:DropDownList id="dbDropDownList" runat="server" AutoPostBack="True"></asp:DropDownList></td>
				</tr>
				<tr>
					<td>备份文件：</td>
					<td><asp:TextBox id="file" runat="server"></asp:TextBox>（DBBACKUP 目录下）
						<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="file" ErrorMessage="请输入备份文件名"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="Submit" runat="server" Text="恢复"></asp:Button>
						<asp:Label id="infoLabel" runat="server" ForeColor="Red"></asp:Label></td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
