// Stand-in for the remote time web service that WebTime asks (its address stays as the game writes
// it): a tiny HTTP server on 127.0.0.1, reached as the HTTP proxy (http_proxy=http://127.0.0.1:PORT).
// Whatever is asked, it answers "0=" and the current Unix time in milliseconds, the form that
// WebTime cuts its 10-digit seconds from. OffsetDays moves its clock, to reach another day.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class TimeServer
{
	readonly TcpListener listener;
	public int Port { get; private set; }
	public double OffsetDays { get; set; }

	public TimeServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			using (client)
			using (var stream = client.GetStream())
			{
				try
				{
					var reader = new StreamReader(stream, Encoding.ASCII);
					string line;
					while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
					long ms = DateTimeOffset.UtcNow.AddDays(OffsetDays).ToUnixTimeMilliseconds();
					var body = Encoding.ASCII.GetBytes("0=" + ms);
					var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
				}
				catch (IOException) { }
			}
		}
	}

	/// <summary>TimeServer [port] [offsetDays]: serves until the process is ended.</summary>
	static void Main(string[] args)
	{
		var server = new TimeServer(args.Length > 0 ? int.Parse(args[0]) : 8765);
		if (args.Length > 1) server.OffsetDays = double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture);
		Console.WriteLine("time server on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
