// Stand-in for the game's server: `mono GameServer.exe [port [--today yyyy-MM-dd|+N]]` serves the client on
// http://127.0.0.1:<port>/ (default 18080); the server's today is the option's day, else GAMESERVER_TODAY's, else the real one;
// VHS_MAINTENANCE=<message> starts it in maintenance (every call answers rc_maintenance with that message); a line
// `today yyyy-MM-dd|+N` typed while it runs moves its today.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
			int today = Array.IndexOf(args, "--today");
			string maintenance = Environment.GetEnvironmentVariable("VHS_MAINTENANCE");
			var server = new Server { Today = today >= 0 && today + 1 < args.Length ? args[today + 1] : Environment.GetEnvironmentVariable("GAMESERVER_TODAY"),
				Maintenance = maintenance == "" ? null : maintenance };
			server.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "state.json"));
			// typed while it runs: `today yyyy-MM-dd|+N` moves the server's today (a later day comes without waiting for it)
			for (string line; (line = Console.ReadLine()) != null; )
				if (line.StartsWith("today "))
					server.SetToday(line.Substring(6).Trim());
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
