// Stand-in for the installer's WPF application: an empty window titled EldeVio. WPF types stay
// inside the method bodies, since Mono loads this type in command line mode too and has no WPF.
namespace Altatec.SDS.Client.Installation.UI
{
	public class Application
	{
		private string _title;

		public void InitializeComponent()
		{
			_title = "EldeVio";
		}

		public void Run()
		{
			new System.Windows.Application().Run(new System.Windows.Window { Title = _title });
		}
	}
}
