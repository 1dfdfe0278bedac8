// Stand-in for the game engine (UnityEngine): a download that reads local files at once; there is no network.
using System;
using System.IO;
using System.Text;
using NVorbis;

namespace UnityEngine
{
	public class WWW
	{
		public readonly string text = "", error;
		public readonly byte[] bytes = new byte[0];
		readonly string path;

		// A file:// url or a plain path is read from disk; any other url fails.
		public WWW(string url)
		{
			if (url.StartsWith("file://")) path = Uri.UnescapeDataString(url.Substring("file://".Length));
			else if (!url.Contains("://")) path = url;

			if (path == null) error = "no network: " + url;
			else if (!File.Exists(path)) error = "file not found: " + path;
			else
			{
				bytes = File.ReadAllBytes(path);
				text = Encoding.UTF8.GetString(bytes);
			}
		}

		public bool isDone { get { return true; } }

		// The file decoded as Ogg Vorbis, null when it cannot be.
		public AudioClip oggVorbis
		{
			get
			{
				if (error != null) return null;
				try
				{
					using (VorbisReader reader = new VorbisReader(new MemoryStream(bytes), true))
						return new AudioClip { name = Path.GetFileNameWithoutExtension(path), length = (float)reader.TotalTime.TotalSeconds };
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
	}
}
