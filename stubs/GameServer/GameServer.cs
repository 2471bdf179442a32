// Stand-in of the game's server (not the real one): a plain console program on 127.0.0.1 that lets the game run.
// It listens at NetClient's port (10001), reads and writes NetClient's frames (a little-endian int32 length, then a
// Container) with the game's own MyProtoBuffer and message classes, and answers from the state it keeps: the users
// and their saves (in the data folder), made and changed with the game's own GVar and SaveSystem.
// At the next port (10002) it serves the shipped game data files over HTTP for "Download Game data".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GameServer
{
	public static int port = 10001;
	public static string dataFolder = "server-data";
	public static string csvFolder = null;
	static TcpListener listener;
	static TcpListener http;
	// The wars' pace: unset, a war lasts two days from each Monday 00:00 UTC; set (--war-length, in seconds), a war lasts
	// that long and the next starts as long after its end.
	public static TimeSpan warLength = TimeSpan.Zero;

	public static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--data")
				dataFolder = args[i + 1];
			else if (args[i] == "--csv")
				csvFolder = args[i + 1];
			else if (args[i] == "--war-length")
				warLength = TimeSpan.FromSeconds(double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture));
		}
		Accounts.Open(dataFolder);
		ShippedData.Open(csvFolder);

		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		http = new TcpListener(IPAddress.Loopback, port + 1);
		http.Start();
		new Thread(() =>
		{
			try
			{
				ServeFiles(http);
			}
			catch (SocketException)
			{
			}
		}) { IsBackground = true }.Start();
		Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + port + " (game data on :" + (port + 1) + "), data in " + Path.GetFullPath(dataFolder));

		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Session session = new Session(client);
			new Thread(session.Run) { IsBackground = true }.Start();
		}
	}

	// Stops listening, for a server run inside a test's own process: Main's wait for a client ends in a SocketException.
	public static void Stop()
	{
		listener.Stop();
		http.Stop();
	}

	// GET /csv/<CSVType>.csv answers the shipped data file of that type.
	static void ServeFiles(TcpListener http)
	{
		while (true)
		{
			using (TcpClient client = http.AcceptTcpClient())
			{
				try
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					string text = null;
					if (request.Length > 1 && request[0] == "GET" && request[1].StartsWith("/csv/") && request[1].EndsWith(".csv"))
					{
						CSVType type;
						if (Enum.TryParse(request[1].Substring(5, request[1].Length - 9), out type))
							text = ShippedData.Get(type);
					}
					byte[] body = Encoding.UTF8.GetBytes(text ?? "not found");
					string head = (text != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head);
					stream.Write(headBytes, 0, headBytes.Length);
					stream.Write(body, 0, body.Length);
					Console.WriteLine("HTTP " + string.Join(" ", request) + " -> " + (text != null ? "200" : "404"));
				}
				catch (IOException)
				{
				}
			}
		}
	}
}
