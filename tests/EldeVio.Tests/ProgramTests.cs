/*
 * Starts EldeVio.exe under mono as a separate process, with TMPDIR and XDG_DATA_HOME pointed at a
 * scratch folder so its temp files and log land there. Each test then checks the exit code, the
 * console output and the log.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EldeVio.Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own random scratch
		/// folder.
		/// </summary>
		private readonly string _scratch = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		[Fact]
		public void CommandLineModeLogsItsArgumentsAndRemovesTheTempFolder()
		{
			int exitCode;
			string output = Run(out exitCode, "/install", "/quiet");

			Assert.Equal(0, exitCode);
			foreach (string text in new[] { output, ReadLog() })
			{
				Assert.Contains("Starting in command line mode", text);
				Assert.Contains("/install /quiet", text);
			}
			// EldeVio stays, but the run's own subfolder inside it must be gone.
			Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(_scratch, "EldeVio")));
		}

		[Fact]
		public void FailedExtractionIsReportedOnTheConsoleAndLogged()
		{
			// A plain file where the temp folder should be makes the extraction fail
			string blocker = Path.Combine(_scratch, "EldeVio");
			Directory.CreateDirectory(_scratch);
			File.WriteAllText(blocker, string.Empty);
			// Records the exception that creating the folder throws, so its type and message can
			// be matched in the output and the log.
			var expected = Assert.ThrowsAny<IOException>(() => Directory.CreateDirectory(blocker));

			int exitCode;
			string output = Run(out exitCode, "/install");

			Assert.NotEqual(0, exitCode);
			Assert.Contains(expected.Message, output);
			Assert.Contains(expected.GetType().FullName + ": " + expected.Message, ReadLog());
			Assert.Contains("ExecutableEmbeddedResourceExtractor.DeploySupportingExecutables", ReadLog());
		}

		// Runs EldeVio.exe as a user would, from a folder without the libraries it embeds
		private string Run(out int exitCode, params string[] args)
		{
			string bin = Path.Combine(_scratch, "bin");
			Directory.CreateDirectory(bin);
			foreach (string file in new[] { "EldeVio.exe", "Altatec.SDS.Client.Installation.UI.dll" })
			{
				File.Copy(file, Path.Combine(bin, file));
			}

			// Turning off inlining keeps each method as its own stack frame, which the log check
			// for DeploySupportingExecutables relies on.
			var startInfo = new ProcessStartInfo("mono", "-O=-inline " + Path.Combine(bin, "EldeVio.exe") + " " + string.Join(" ", args))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			startInfo.EnvironmentVariables["TMPDIR"] = _scratch;
			startInfo.EnvironmentVariables["XDG_DATA_HOME"] = _scratch;
			using (var process = Process.Start(startInfo))
			{
				// Output is read to the end before WaitForExit, so a full pipe cannot block the
				// child.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				return output;
			}
		}

		private string ReadLog()
		{
			// The search is recursive because the log sits several folders below XDG_DATA_HOME.
			return File.ReadAllText(Directory.GetFiles(_scratch, "*.log", SearchOption.AllDirectories)[0]);
		}
	}
}
