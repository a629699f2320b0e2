<%@ Page language="c#" Codebehind="../../Webs/Manage/SchInfo.aspx.cs" AutoEventWireup="false" Inherits="Webs.Manage.SchInfo" %>
<HTML>
	<HEAD>
		<title>文档查询</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<h4>文档查询</h4>
			<table>
				<tr>
					<td>文档名称：</td>
					<td><asp:TextBox id="txtName" runat="server"></asp:TextBox></td>
				</tr>
				<tr>
					<td>文档类别：</td>
					<td><asp:DropDownList id="DropDListType" runat="server"></asp:DropDownList></td>
				</tr>
				<tr>
					<td>开始日期：</td>
					<td><asp:TextBox id="txtBeginYear" runat="server" Width="50"></asp:TextBox>年
						<asp:DropDownList id="dropBeginMonth" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月
						<asp:DropDownList id="dropBeginDay" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>日
						<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtBeginYear" Type="Integer" MinimumValue="1900" MaximumValue="2100" ErrorMessage="年份应在1900到2100之间"></asp:RangeValidator></td>
				</tr>
				<tr>
					<td>结束日期：</td>
					<td><asp:TextBox id="txtEndYear" runat="server" Width="50"></asp:TextBox>年
						<asp:DropDownList id="dropEndMonth" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>月
						<asp:DropDownList id="dropEndDay" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>日
						<asp:RangeValidator id="Rangevalidator2" runat="server" ControlToValidate="txtEndYear" Type="Integer" MinimumValue="1900" MaximumValue="2100" ErrorMessage="年份应在1900到2100之间"></asp:RangeValidator></td>
				</tr>
				<tr>
					<td></td>
					<td><asp:Button id="Submit" runat="server" Text="查询"></asp:Button>
						<asp:Label id="LblErr" runat="server" ForeColor="Red"></asp:Label></td>
				</tr>
			</table>
		</form>
	</body>
</HTML>
