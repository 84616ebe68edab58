// Stand-in for the game's server: listens where BaseURL in src/Resources/Setting.xml points, prints each
// request it receives with its fields, and answers OK.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace GameServer
{
	public static class Program
	{
		public static void Main()
		{
			Console.OutputEncoding = Encoding.UTF8;
			string url = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setting.xml")).Root.Element("BaseURL").Value;
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			Console.WriteLine("listening at " + url);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				HttpListenerRequest request = context.Request;
				string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
				string query = request.Url.Query.TrimStart('?');
				var fields = (query + "&" + body).Split('&').Where(f => f.Length > 0).Select(WebUtility.UrlDecode);
				Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + string.Join(" ", fields));
				byte[] ok = Encoding.UTF8.GetBytes("OK");
				context.Response.OutputStream.Write(ok, 0, ok.Length);
				context.Response.Close();
			}
		}
	}
}
