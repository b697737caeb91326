/*
 * Main view settings read from JSON, with one capture-info switch.
 */
using Newtonsoft.Json;

namespace SalesApp.Modules.ProductCatalogue
{
	public class MainViewConfig : ViewConfig
	{
		public MainViewConfig () : base ()
		{
		}

		[JsonProperty("captureInfo")]
		public bool CaptureInfo {
			get;
			set;
		}
	}
}
