// Stand-in for the membership service that checks bonus codes, not the service. It listens on 127.0.0.1
// at the port given and takes requests as a proxy would (the full URL in the request line), so the
// scripts keep their URL and reach it through http_proxy. The code unlocks paid content, so every code
// is refused: /api.php with a hash and a code answers "result=0|", anything else gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("Membership stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
	using var client = listener.AcceptTcpClient();
	try
	{
		var stream = client.GetStream();
		var reader = new StreamReader(stream, Encoding.ASCII);
		string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		var url = requestLine.Length > 1 ? new Uri(new Uri("http://localhost/"), requestLine[1]) : null;
		var query = HttpUtility.ParseQueryString(url?.Query ?? string.Empty);
		bool check = url != null && url.AbsolutePath == "/api.php" && query["hash"] != null && query["code"] != null;
		string body = check ? "result=0|" : "Not Found";
		string head = (check ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
			"\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head + body));
	}
	catch (IOException)
	{
	}
}
