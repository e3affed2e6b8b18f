// Stand-in for the framework's exception handler: logs an unhandled error, then reports its message
// on the console in command line mode or through showError otherwise.
using System;

namespace Altatec.SDS.Applications.Common.Exceptions
{
	public static class ExceptionHandler
	{
		public static void Initialise(bool inConsoleMode, Action<string> showError, Action<string> writeLine, Action<Exception> writeException)
		{
			AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
			{
				var exception = (Exception)e.ExceptionObject;
				writeException(exception);
				(inConsoleMode ? writeLine : showError)(exception.Message);
			};
		}
	}
}
