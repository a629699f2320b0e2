<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="eInfo.login" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>电子信息系统 - 登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table align="center" style="MARGIN-TOP: 100px">
				<tr><td colspan="2" align="center"><h3>电子信息系统</h3></td></tr>
				<tr>
					<td>用户名：</td>
					<td><asp:TextBox id="Username" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Username" ErrorMessage="请输入用户名"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td>密&nbsp;&nbsp;码：</td>
					<td><asp:TextBox id="Password" runat="server" TextMode="Password"></asp:TextBox>
						<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td>
				</tr>
				<tr><td colspan="2" align="center"><asp:ImageButton id="ImageButton1" runat="server" ImageUrl="../images/blank.gif" AlternateText="登录" Width="60" Height="22"></asp:ImageButton></td></tr>
			</table>
		</form>
	</body>
</HTML>
