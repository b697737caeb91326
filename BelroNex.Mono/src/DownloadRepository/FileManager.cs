using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BelroNex.DownloadRepository
{
	/// <summary>
	/// The downloaded files, one per hash, in one folder.
	/// </summary>
	public class FileManager
	{
		private readonly string root;

		public FileManager (string root)
		{
			this.root = root;
		}

		public string FilePath (string hash)
		{
			return Path.Combine (root, hash);
		}

		public bool Exists (string hash)
		{
			return File.Exists (FilePath (hash));
		}

		public void EnsurePath (string hash)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (FilePath (hash)));
		}

		/// <summary>
		/// Written to a temporary file first, so a reader never sees half a file.
		/// </summary>
		public void Save (string hash, byte[] bytes)
		{
			EnsurePath (hash);
			string temp = FilePath (hash) + ".part";
			File.WriteAllBytes (temp, bytes);
			File.Move (temp, FilePath (hash), true);
		}

		public void Delete (string hash)
		{
			File.Delete (FilePath (hash));
		}

		public IEnumerable<string> Hashes ()
		{
			return Directory.Exists (root) ? Directory.GetFiles (root).Where (f => !f.EndsWith (".part")).Select (Path.GetFileName) : Enumerable.Empty<string> ();
		}
	}
}
