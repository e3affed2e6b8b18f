// Stand-in for the installer's command line: it only logs the arguments it was given.
using SDS.Client.Framework;

namespace Altatec.SDS.Client.Installation.UI.CommandLine
{
	public class ArgumentProcessor
	{
		private readonly string[] _args;

		public ArgumentProcessor(string[] args)
		{
			_args = args;
		}

		public void Process()
		{
			AppLog.WriteLine("Arguments: " + string.Join(" ", _args));
		}
	}
}
