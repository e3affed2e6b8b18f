// Stand-in for the framework's service manager: only what the launcher sets and reads.
namespace SDS.Client.Framework.ServiceManagement
{
	public static class ServiceManager
	{
		public const string ServiceInstallerFilename = "ServiceInstaller.exe";

		public static string ServiceInstallerPath { get; set; }
	}
}
