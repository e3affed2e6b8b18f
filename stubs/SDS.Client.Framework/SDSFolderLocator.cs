// Stand-in for the framework's folder locator: the client installer's log folder under local application data.
using System;
using System.IO;

namespace Altatec.SDS.Common
{
	public static class SDSFolderLocator
	{
		public static string ClientInstallerLogsPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SDS", "ClientInstaller", "Logs"); }
		}
	}
}
