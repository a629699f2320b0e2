<%@ Page language="c#" Codebehind="AddInfoType.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.AddInfoType" %>
<HTML>
	<HEAD>
		<title>添加类别</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>添加类别</h4>
			类别名称：<asp:TextBox id="name" runat="server"></asp:TextBox>
			<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="name" ErrorMessage="请输入类别名称"></asp:RequiredFieldValidator>
			<asp:Button id="Submit" runat="server" Text="保存"></asp:Button>
		</form>
	</body>
</HTML>
