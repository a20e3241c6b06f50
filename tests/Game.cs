using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

// Runs the program as a person would: the server stand-in in this process, the Player as its own process,
// commands typed on its stdin; gives back what the Player printed.
public sealed class Game : IDisposable
{
	// the start as a person does it: the title appears, a tap, the boot runs to the town
	public const string Start = "wait 20\ntap ScreenTop\nwait 60";
	public readonly GameServer.Server Server = new GameServer.Server();
	readonly string prefs = Path.GetTempFileName();
	static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
	// where the game reads its app-info (VHS_APP_INFO_URL): the server's own unless set
	public string AppInfoUrl;

	// today: the server's day setting, as GAMESERVER_TODAY gives it ("+N": N days after the real today)
	public Game(string today = null)
	{
		Server.Today = today;
		Server.Start(GameServer.Server.FreePort(), Path.Combine(dir, "state.json"));
	}

	// Starts the Player signed in as `signIn`, types the commands, then quits; returns its output.
	public string Play(string signIn, params string[] commands)
	{
		ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "Player.exe") + "\"");
		si.UseShellExecute = false;
		si.RedirectStandardInput = si.RedirectStandardOutput = true;
		si.EnvironmentVariables["VHS_APP_INFO_URL"] = AppInfoUrl ?? "http://127.0.0.1:" + Server.Port + "/appinfo/";
		si.EnvironmentVariables["MOBAGE_USER_ID"] = signIn;
		si.EnvironmentVariables["UNITY_PLAYERPREFS"] = prefs;
		using (Process p = Process.Start(si))
		{
			StringBuilder output = new StringBuilder();
			p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Append(e.Data).Append('\n'); };
			p.BeginOutputReadLine();
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			p.StandardInput.Close();
			if (!p.WaitForExit(240000)) p.Kill();
			p.WaitForExit();
			lock (output) return output.ToString();
		}
	}

	// The last `show` in an output: from its "screen:" line to the end.
	public static string LastShow(string output)
	{
		int i = output.LastIndexOf("screen: ");
		return i < 0 ? "" : output.Substring(i);
	}

	public void Dispose()
	{
		Server.Stop();
		File.Delete(prefs);
	}
}

public static class Screen
{
	// The number a vhs_Number shows: its digit sprites (num_<type>_<digit>, c = comma) are listed last digit first.
	public static string Number(string show, string path)
	{
		string digits = "";
		foreach (string line in show.Split('\n'))
			if (line.StartsWith("sprite " + path + "/Number(Clone) "))
			{
				string d = line.Substring(line.LastIndexOf('_') + 1);
				digits = (d == "c" ? "," : d) + digits;
			}
		return digits;
	}
}
