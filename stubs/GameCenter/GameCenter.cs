// Stand-in for the game's server: a small HTTP server on the loopback address given on its command
// line (http://127.0.0.1:PORT/). tools/stats.php prints each usage ping posted to it, one a line;
// tools/crosspromotion.php answers the promotion that the game's flag reads, with an icon (a blank
// PNG placeholder) that it serves itself at tools/icon.png.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class GameCenter
{
	private static readonly string[] statsFields = { "di", "dm", "dn", "dt", "p", "g", "a", "t" };

	public static void Main(string[] args)
	{
		start(args[0], Console.Out);
		Console.WriteLine("listening on " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>
	/// Answers requests on that address until stopped; what it received goes to log.
	/// </summary>
	public static HttpListener start(string address, TextWriter log)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(address);
		listener.Start();
		Task.Run(() => {
			while(listener.IsListening){
				HttpListenerContext context;
				try{
					context = listener.GetContext();
				}catch(HttpListenerException){
					return;
				}
				answer(context, address, log);
			}
		});
		return listener;
	}

	private static void answer(HttpListenerContext context, string address, TextWriter log)
	{
		string path = context.Request.Url.AbsolutePath;
		byte[] body;
		if(path == "/tools/stats.php"){
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			StringBuilder line = new StringBuilder("stats:");
			foreach(string field in statsFields){
				line.Append(" " + field + "=" + form[field]);
			}
			log.WriteLine(line);
			body = Encoding.UTF8.GetBytes("ok");
		}else if(path == "/tools/crosspromotion.php"){
			log.WriteLine("crosspromotion: " + context.Request.Url.Query);
			body = Encoding.UTF8.GetBytes("<crosspromotion><big><icon>" + address + "tools/icon.png</icon><link>" + address + "tools/promotion</link></big></crosspromotion>");
		}else if(path == "/tools/icon.png"){
			body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png"));
		}else{
			context.Response.StatusCode = 404;
			body = Encoding.UTF8.GetBytes("not found");
		}
		context.Response.OutputStream.Write(body);
		context.Response.Close();
	}
}
