// Stand-in for the game engine (UnityEngine): a download that reads local files at once; there is no network.
using System;
using System.IO;
using NVorbis;

namespace UnityEngine
{
	public class WWW
	{
		readonly string path;
		readonly byte[] bytes;	// null when the download failed

		// A file:// url or a plain path is read from disk; any other url fails.
		public WWW(string url)
		{
			if (url.StartsWith("file://")) path = Uri.UnescapeDataString(url.Substring("file://".Length));
			else if (!url.Contains("://")) path = url;
			if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
		}

		// The file decoded as Ogg Vorbis, null when it cannot be.
		public AudioClip oggVorbis
		{
			get
			{
				if (bytes == null) return null;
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
