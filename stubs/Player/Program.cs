// Stand-in for the host program: `mono Player.exe` starts the game and reads one command a line on stdin
// (tap PATH, type PATH TEXT, wait SECONDS, show, pause, resume, quit); between commands the game runs by itself.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Queue<string> lines = new Queue<string>();
		Thread reader = new Thread(() =>
		{
			string l;
			while ((l = Console.ReadLine()) != null) lock (lines) lines.Enqueue(l);
			lock (lines) lines.Enqueue("quit");
		});
		reader.IsBackground = true;
		PlayerHost.Start();
		reader.Start();
		while (!EngineHost.QuitRequested)
		{
			string line = null;
			lock (lines) if (lines.Count > 0) line = lines.Dequeue();
			if (line == null) { EngineHost.Frame(); Thread.Sleep(15); continue; }
			if (line.Trim() == "quit") break;
			string output = PlayerHost.Execute(line);
			if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
			Console.Out.Flush();
		}
	}
}
