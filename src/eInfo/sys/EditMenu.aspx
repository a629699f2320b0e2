<%@ Page language="c#" Codebehind="EditMenu.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.EditMenu" %>
<HTML>
	<HEAD>
		<title>编辑菜单</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>编辑菜单</h4>
			<table>
				<tr>
					<td>菜单名称：</td>
					<td><asp:TextBox id="MenuName" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="MenuName" ErrorMessage="请输入菜单名称"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td>链接：</td>
					<td><asp:TextBox id="url" runat="server"></asp:TextBox></td>
				</tr>
				<tr>
					<td>上级菜单：</td>
					<td><asp:TextBox id="fatherName" runat="server" ReadOnly="True"></asp:TextBox>
						<asp:TextBox id="fatherId" runat="server" Width="40"></asp:TextBox>
						<input type="button" value="选择" onclick="window.open('select.aspx','select','width=300,height=400,scrollbars=yes')"></td>
				</tr>
				<tr>
					<td>顺序：</td>
					<td><asp:DropDownList id="Seq" runat="server"></asp:DropDownList></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="Submit" runat="server" Text="保存"></asp:Button></td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
