using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace eInfo.Tests
{
	/// <summary>
	/// A browser for the tests: keeps cookies, follows redirects and posts a page's form back with
	/// the fields a browser would send (hidden, text, checked boxes, selected options).
	/// </summary>
	public class Web
	{
		static readonly string Root = Environment.GetEnvironmentVariable("EINFO_URL") ?? "http://127.0.0.1:8080";
		public readonly CookieContainer Cookies = new CookieContainer();
		readonly HttpClient http;
		public Uri Url;
		public string Html;

		public Web() => http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });

		public static Web SignIn(string user, string password)
		{
			var web = new Web();
			web.Get("/eInfo/login.aspx");
			web.Post("Username", user, "Password", password, "ImageButton1.x", "1", "ImageButton1.y", "1");
			return web;
		}

		public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Root), path)));

		public byte[] Bytes(string path) => http.GetByteArrayAsync(new Uri(Url, path)).Result;

		// Posts the current form with these name/value pairs in place of the page's own; a value of
		// null leaves the field out. A file goes in as ("name", fileName, bytes) through PostFile.
		public string Post(params string[] fields) => PostFile(null, null, null, fields);

		public string PostFile(string fileField, string fileName, byte[] data, params string[] fields)
		{
			var form = new MultipartFormDataContent();
			var values = new System.Collections.Generic.Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, @"<input[^>]*>|<select.*?</select>|<textarea.*?</textarea>", RegexOptions.Singleline))
			{
				string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
				if (name == null) continue;
				if (tag.StartsWith("<select"))
				{
					var option = Regex.Match(tag, "<option[^>]*selected[^>]*>");
					values[name] = Attr(option.Success ? option.Value : Regex.Match(tag, "<option[^>]*>").Value, "value");
				}
				else if (tag.StartsWith("<textarea"))
					values[name] = WebUtility.HtmlDecode(Regex.Match(tag, ">(.*)</textarea>", RegexOptions.Singleline).Groups[1].Value);
				else if (type == "hidden" || type == "text" || type == "password" || (type == "checkbox" && tag.Contains("checked")))
					values[name] = Attr(tag, "value") ?? "";
			}
			for (int i = 0; i < fields.Length; i += 2)
				values[fields[i]] = fields[i + 1];
			foreach (var v in values)
				if (v.Value != null)
					form.Add(new StringContent(v.Value), v.Key);
			if (fileField != null)
			{
				var file = new ByteArrayContent(data);
				file.Headers.Add("Content-Disposition", "form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"");
				form.Add(file);
			}
			string action = WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
			return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = form });
		}

		// The table row of this page that holds the text, or null.
		public string Row(string text)
		{
			foreach (Match m in Regex.Matches(Html, "<tr.*?</tr>", RegexOptions.Singleline))
				if (m.Value.Contains(">" + text + "<")) return m.Value;
			return null;
		}

		// Clicks the image button whose name ends so in the row that holds the text.
		public string Click(string text, string suffix)
		{
			string name = Regex.Match(Row(text), "name=\"([^\"]*" + Regex.Escape(suffix) + ")\"").Groups[1].Value;
			return Post(name + ".x", "1", name + ".y", "1");
		}

		// Follows the postback link with this text in the row that holds rowText, as a browser's click does.
		public string PostBack(string rowText, string linkText)
		{
			var m = Regex.Match(Row(rowText), "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;),(?:'|&#39;)([^'&]*)(?:'|&#39;)\\)\">" + Regex.Escape(linkText) + "<");
			return Post("__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value);
		}

		string Send(HttpRequestMessage request)
		{
			var response = http.SendAsync(request).Result;
			Url = response.RequestMessage.RequestUri;
			return Html = response.Content.ReadAsStringAsync().Result;
		}

		static string Attr(string tag, string name)
		{
			var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}
	}
}
