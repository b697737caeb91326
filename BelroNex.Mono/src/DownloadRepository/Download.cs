using System.Threading.Tasks;

namespace BelroNex.DownloadRepository
{
	/// <summary>
	/// A finished download: the local file's Path, or a Message and an empty Path when it failed.
	/// </summary>
	public class Download
	{
		public Download (string url, string path, string message)
		{
			Url = url;
			Path = path;
			Message = message;
		}

		public string Url { get; private set; }
		public string Path { get; private set; }
		public string Message { get; private set; }

		public static Task<Download> Failed (string message)
		{
			return Task.FromResult (new Download (null, null, message));
		}
	}
}
