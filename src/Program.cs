/*
 * Entry point of the installer. Any command-line argument selects console mode, which runs the
 * argument processor. Otherwise the WPF installer UI starts. The order in Main matters: the
 * embedded-assembly resolver is hooked first so later assembly requests can be served from
 * resources. Logging is created before the exception handler that writes to it. Helper executables
 * are extracted before either mode runs.
 */
using SDS.Client.Framework;
using System;
using System.Windows;
using Altatec.SDS.Client.Installation.UI.CommandLine;
using Altatec.SDS.Applications.Common.ConsoleMode;
using Altatec.SDS.Applications.Common.Exceptions;
using SDSFolders=Altatec.SDS.Common.SDSFolderLocator;
namespace EldeVio
{
	public static class Program
	{
		private static Altatec.SDS.Client.Installation.UI.Application _application;
		private static bool _inConsoleMode;

		[STAThread]
		public static void Main(string[] args)
		{
			// Null or empty args select the UI.
			_inConsoleMode = args != null && args.Length > 0;

			AssemblyEmbeddedResourceLoader.Initalise();

			IntialiseLogging();
			IntialiseExceptionHandling();

			ExecutableEmbeddedResourceExtractor.DeploySupportingExecutables();

			Run(args);
		}

		private static void IntialiseExceptionHandling()
		{
			// The handler is given the mode flag, the message-box callback and both log writers.
			ExceptionHandler.Initialise(_inConsoleMode, ShowErrorInMessageBox, AppLog.WriteLine, AppLog.WriteException);
		}

		private static void Run(string[] args)
		{
			if(_inConsoleMode)
			{
				ConsoleHelper.SupportWritingToConsole();
				AppLog.WriteLine("Starting in command line mode");

				new ArgumentProcessor(args).Process();
			}
			else
			{
				_application = new Altatec.SDS.Client.Installation.UI.Application();
				_application.InitializeComponent();
				_application.Run();
			}
		}

		private static void IntialiseLogging()
		{
			AppLog.Create(SDSFolders.ClientInstallerLogsPath);
		}

		private static void ShowErrorInMessageBox(string message)
		{
			MessageBox.Show(message, "EldeVio", MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
