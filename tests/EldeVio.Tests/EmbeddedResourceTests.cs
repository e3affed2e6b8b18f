/*
 * Checks two things. Deploying the supporting executables writes handle.exe and
 * ServiceInstaller.exe into a per-process folder under the temp path, byte for byte equal to the
 * copies in the working directory, and records their paths on PatchHelper and ServiceManager.
 * After the loader is set up, a name it does not embed still fails as usual.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SDS.Client.Framework.Helpers;
using SDS.Client.Framework.ServiceManagement;
using Xunit;

namespace EldeVio.Tests
{
	public class EmbeddedResourceTests
	{
		[Fact]
		public void SupportingExecutablesAreExtractedAndTheirPathsHandedOn()
		{
			ExecutableEmbeddedResourceExtractor.DeploySupportingExecutables();

			string folder = Path.Combine(Path.GetTempPath(), "EldeVio", Process.GetCurrentProcess().Id.ToString());
			Assert.Equal(Path.Combine(folder, PatchHelper.HandleExeName), PatchHelper.HandleExePath);
			Assert.Equal(Path.Combine(folder, ServiceManager.ServiceInstallerFilename), ServiceManager.ServiceInstallerPath);
			// The originals are read from the working directory, so the test must run beside both
			// executables.
			Assert.Equal(File.ReadAllBytes(PatchHelper.HandleExeName), File.ReadAllBytes(PatchHelper.HandleExePath));
			Assert.Equal(File.ReadAllBytes(ServiceManager.ServiceInstallerFilename), File.ReadAllBytes(ServiceManager.ServiceInstallerPath));
		}

		[Fact]
		public void LibraryThatIsNotEmbeddedIsLeftForTheRuntimeToReport()
		{
			AssemblyEmbeddedResourceLoader.Initalise();

			// The failure must be the runtime's usual FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => Assembly.Load("NotEmbedded"));
		}
	}
}
