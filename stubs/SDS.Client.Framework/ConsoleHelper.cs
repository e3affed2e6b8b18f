// Stand-in for the framework's console helper: a GUI exe has no console of its own, so standard
// output is opened again and flushed on every write.
using System;
using System.IO;

namespace Altatec.SDS.Applications.Common.ConsoleMode
{
	public static class ConsoleHelper
	{
		public static void SupportWritingToConsole()
		{
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
	}
}
