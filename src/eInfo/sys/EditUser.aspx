<%@ Page language="c#" Codebehind="EditUser.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.EditUser" %>
<HTML>
	<HEAD>
		<title>修改用户</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>修改用户</h4>
			<table>
				<tr>
					<td>用户名：</td>
					<td><asp:TextBox id="id" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="id" ErrorMessage="请输入用户名"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td>姓名：</td>
					<td><asp:TextBox id="name" runat="server"></asp:TextBox></td>
				</tr>
				<tr>
					<td>密码：</td>
					<td><asp:TextBox id="password" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:CheckBox id="CheckBoxAdmin" runat="server" Text="管理员"></asp:CheckBox></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="Submit" runat="server" Text="保存"></asp:Button></td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
