// Stand-in for the framework's application log: one file in the given folder, echoed to standard output.
using System;
using System.IO;

namespace SDS.Client.Framework
{
	public static class AppLog
	{
		private static string _logFilePath;

		public static void Create(string folder)
		{
			Directory.CreateDirectory(folder);
			_logFilePath = Path.Combine(folder, "ClientInstaller.log");
			File.AppendAllText(_logFilePath, string.Empty);
		}

		public static void WriteLine(string text)
		{
			string line = DateTime.Now.ToString("s") + " " + text;
			File.AppendAllText(_logFilePath, line + Environment.NewLine);
			Console.WriteLine(line);
		}

		public static void WriteException(Exception exception)
		{
			File.AppendAllText(_logFilePath, exception + Environment.NewLine);
		}
	}
}
