// Stand-in for the studio's server (MAIL_URL's host): answers the app's userMessage POST on 127.0.0.1.
// The app reaches it through the standard http_proxy setting, so requests arrive in proxy form, with
// the studio's host in their absolute URI and Host header; a plain HTTP/1.1 reader takes any host.
// It keeps every message it received (one line each, in the file given, and on its output) and says
// that it received it. It never answers with a bonus.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

public static class MasterServer
{
	public const string Reply = "<NetMessage><mOK>true</mOK><mMessage>Message received.</mMessage></NetMessage>";

	/// <summary>MasterServer [port] [file]: by default port 8088 and masterserver-messages.txt.</summary>
	public static void Main(string[] pArgs)
	{
		int port = pArgs.Length > 0 ? int.Parse(pArgs[0]) : 8088;
		string file = pArgs.Length > 1 ? pArgs[1] : "masterserver-messages.txt";
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("listening on 127.0.0.1:" + port + ", keeping messages in " + Path.GetFullPath(file));
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				try
				{
					Answer(client.GetStream(), file);
				}
				catch (IOException e)
				{
					Console.WriteLine("broken request: " + e.Message);
				}
			}
		}
	}

	/// <summary>Reads one request (request line, headers, Content-Length body) and answers it.</summary>
	static void Answer(NetworkStream pStream, string pFile)
	{
		string[] requestLine = ReadLine(pStream).Split(' ');
		int length = 0;
		for (string header = ReadLine(pStream); header.Length > 0; header = ReadLine(pStream))
		{
			if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
			{
				length = int.Parse(header.Substring(15).Trim());
			}
		}
		byte[] body = new byte[length];
		for (int read = 0; read < length; )
		{
			int n = pStream.Read(body, read, length - read);
			if (n == 0)
			{
				throw new IOException("body cut short");
			}
			read += n;
		}
		string target = requestLine.Length > 1 ? requestLine[1] : string.Empty;
		bool userMessage = requestLine[0] == "POST" && target.EndsWith("/userMessage");
		if (userMessage)
		{
			var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
			string line = DateTime.UtcNow.ToString("o") + " email=" + form["email"] + " appCode=" + form["appCode"]
				+ " content=" + (form["content"] ?? string.Empty).Replace("\n", "\\n");
			File.AppendAllText(pFile, line + Environment.NewLine);
			Console.WriteLine("received " + line);
		}
		else
		{
			Console.WriteLine("unknown " + string.Join(" ", requestLine));
		}
		byte[] reply = Encoding.UTF8.GetBytes(userMessage ? Reply : string.Empty);
		string head = (userMessage ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
			+ reply.Length + "\r\nConnection: close\r\n\r\n";
		pStream.Write(Encoding.ASCII.GetBytes(head));
		pStream.Write(reply);
	}

	static string ReadLine(NetworkStream pStream)
	{
		StringBuilder line = new StringBuilder();
		for (int b = pStream.ReadByte(); b != '\n'; b = pStream.ReadByte())
		{
			if (b < 0)
			{
				throw new IOException("connection closed");
			}
			if (b != '\r')
			{
				line.Append((char)b);
			}
		}
		return line.ToString();
	}
}
