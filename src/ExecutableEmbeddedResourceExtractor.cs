/*
 * Writes helper executables embedded in this assembly into a per-process temp folder and publishes
 * their paths to PatchHelper and ServiceManager. DeploySupportingExecutables must run before
 * anything reads those paths: it registers the exit cleanup, creates the folder, then extracts
 * each file. On process exit the whole folder is removed through PatchHelper.DeleteFolder.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using SDS.Client.Framework.ServiceManagement;
using SDS.Client.Framework.Helpers;
namespace EldeVio
{
	static class ExecutableEmbeddedResourceExtractor
	{
		/// <summary>
		/// One folder per process under the user's temp folder, so concurrent instances neither
		/// overwrite nor delete each other's files.
		/// </summary>
		private static readonly string _tempDirectoryPath = Path.Combine(Path.GetTempPath(), "EldeVio", Process.GetCurrentProcess().Id.ToString());

		public static void DeploySupportingExecutables()
		{
			// Registered before any file is written, so the folder is already scheduled for
			// removal when extraction starts.
			AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;

			// File.WriteAllBytes does not create missing directories, so the folder has to exist
			// before WriteEmbeddedFileToDisk runs.
			EnsureTempDirectory();

			PatchHelper.HandleExePath = WriteEmbeddedFileToDisk(PatchHelper.HandleExeName);
			ServiceManager.ServiceInstallerPath = WriteEmbeddedFileToDisk(ServiceManager.ServiceInstallerFilename);
		}

		private static string WriteEmbeddedFileToDisk(string filename)
		{
			using (Stream stream = GetResourceStream(filename))
			{
				byte[] bytesFromStream = new byte[stream.Length];
				stream.Read(bytesFromStream, 0, bytesFromStream.Length);

				// The file keeps its resource suffix as its name, and an existing file of that
				// name is overwritten.
				string physicalFilename = Path.Combine(_tempDirectoryPath, filename);

				File.WriteAllBytes(physicalFilename, bytesFromStream);

				return physicalFilename;
			}
		}

		private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
		{
			DeleteSupportingExecutables();
		}

		private static void DeleteSupportingExecutables()
		{
			PatchHelper.DeleteFolder(_tempDirectoryPath);
		}

		private static void EnsureTempDirectory()
		{
			if (!Directory.Exists(_tempDirectoryPath))
			{
				Directory.CreateDirectory(_tempDirectoryPath);
			}
		}

		private static Stream GetResourceStream(string resourceNameEndsWith)
		{
			var thisAssembly = Assembly.GetExecutingAssembly();
			var resourceNames = thisAssembly.GetManifestResourceNames();
			// Suffix match: a resource stored under a namespace-prefixed name still matches the
			// bare filename, and the first match in the manifest order wins.
			var resourceName = resourceNames.FirstOrDefault(name => name.EndsWith(resourceNameEndsWith));
			if (resourceName == null)
			{
				// Unlike the assembly loader, a missing resource here is fatal rather than
				// reported as null.
				throw new InvalidOperationException(string.Format("Embedded resource {0} was not found", resourceNameEndsWith));
			}

			return thisAssembly.GetManifestResourceStream(resourceName);
		}
	}
}
