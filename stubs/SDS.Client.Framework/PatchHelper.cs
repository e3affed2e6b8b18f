// Stand-in for the framework's patch helper: only what the launcher sets and calls.
using System.IO;

namespace SDS.Client.Framework.Helpers
{
	public static class PatchHelper
	{
		public const string HandleExeName = "handle.exe";

		public static string HandleExePath { get; set; }

		public static void DeleteFolder(string path)
		{
			Directory.Delete(path, true);
		}
	}
}
