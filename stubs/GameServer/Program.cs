// Stand-in for the game's server: `mono GameServer.exe [port]` serves the client on http://127.0.0.1:<port>/ (default 18080);
// VHS_MAINTENANCE=<message> starts it in maintenance (every call answers rc_maintenance with that message).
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
			string maintenance = Environment.GetEnvironmentVariable("VHS_MAINTENANCE");
			new Server { Maintenance = maintenance == "" ? null : maintenance }.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "state.json"));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
