<%@ Page language="c#" Codebehind="AddInfo.aspx.cs" AutoEventWireup="false" Inherits="eInfo.sys.AddInfo" %>
<HTML>
	<HEAD>
		<title>上传文档</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<h4>上传文档</h4>
			<table>
				<tr>
					<td>文档名称：</td>
					<td><asp:TextBox id="txbName" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txbName" ErrorMessage="请输入文档名称"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td>文档类别：</td>
					<td><asp:DropDownList id="DropDListType" runat="server"></asp:DropDownList></td>
				</tr>
				<tr>
					<td>文档日期：</td>
					<td><asp:TextBox id="txtFileDate" runat="server"></asp:TextBox>（如 2024-03-15）
						<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtFileDate" ErrorMessage="请输入文档日期"></asp:RequiredFieldValidator></td>
				</tr>
				<tr>
					<td>文档描述：</td>
					<td><asp:TextBox id="txtDes" runat="server" TextMode="MultiLine" Rows="4" Columns="40"></asp:TextBox></td>
				</tr>
				<tr>
					<td>文件：</td>
					<td><input id="myFile" type="file" runat="server"></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="btnSubmit" runat="server" Text="上传"></asp:Button></td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
