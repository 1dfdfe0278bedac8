// The host program: registers the levels, loads level 0 and runs frames from typed commands,
// one a line (see README.md). Options: --memory MB sets the card's video memory, --card NAME its
// name (the vendor its first word), --web URL makes it a web build at that page, --editor plays
// it as in the editor, --auto turns on the automatic graphics settings, --stream S streams the
// levels after level 0 in one after another, S seconds each.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			EngineHost.echoLog = true;
			GameLevels.Register();
			string url = null;
			bool auto = false;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--memory") SystemInfo.graphicsMemorySize = int.Parse(args[++i]);
				else if (args[i] == "--card") SystemInfo.graphicsDeviceVendor = (SystemInfo.graphicsDeviceName = args[++i]).Split(' ')[0];
				else if (args[i] == "--web") url = args[++i];
				else if (args[i] == "--editor") Application.isEditor = true;
				else if (args[i] == "--auto") auto = true;
				else if (args[i] == "--stream") EngineHost.streamSeconds = Number(args[++i]);
			}
			EngineHost.LoadFirstLevel(0);
			if (auto) PerformanceManager.instance.autoChangeSettings = true;
			if (url != null)
			{
				Evvivan.instance.isWebPlayer = true;
				Application.absoluteURL = url;
			}

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				try { Run(line); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
				{
					Console.WriteLine("? " + line + ": " + e.Message);
				}
			}
		}

		static void Run(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(w[0].Length).Trim();
			switch (w[0])
			{
				case "frames": EngineHost.Frames(int.Parse(w[1])); break;
				case "seconds": EngineHost.Seconds(Number(w[1])); break;
				case "fps": EngineHost.frameTime = 1 / Number(w[1]); break;
				case "hold": EngineHost.Hold(rest); break;
				case "release": EngineHost.Release(rest); break;
				case "press": EngineHost.Press(rest); break;
				// The name may be two words ("Mouse X"); the value comes last.
				case "axis": EngineHost.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(w[w.Length - 1])); break;
				case "mouse": EngineHost.Mouse(w[1] == "down"); break;
				case "click": EngineHost.Click(rest); break;
				case "touch":
					EngineHost.Touch(Object(w[1]), Object(w[2]), w.Length > 3 ? Number(w[3]) : (float?)null);
					break;
				case "part": EngineHost.Part(Object(w[1]), Object(w[2])); break;
				case "screen":
					foreach (string text in EngineHost.ScreenText) Console.WriteLine("  | " + text.Replace("\n", "\n  | "));
					break;
				case "show": Console.Write(EngineHost.Show(Object(rest))); break;
				case "load":
					if (int.TryParse(rest, out int index)) Application.LoadLevel(index);
					else Application.LoadLevel(rest);
					break;
				default: Console.WriteLine("? unknown command: " + line); break;
			}
		}

		static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

		static GameObject Object(string name)
		{
			GameObject go = EngineHost.Find(name);
			if (go == null) throw new ArgumentException("no object " + name);
			return go;
		}
	}
}
