/*
 * Base for scan modules, plus the factory that builds them. Create maps a name to a subclass, and
 * both "qrcode" and any unknown name give the QR code module. It assigns Config before calling
 * Initialize, which reads Config.
 */
using Android.Content;

using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Utils
{
	public abstract class InfoModule
	{
		public InfoViewConfig Config { get; private set; }
		
		public abstract void Initialize();
		public abstract void ParseCode(string text);

		/// <summary>
		/// Reads the application's static UserData on every access, so every module reaches the
		/// same shared instance.
		/// </summary>
		public UserData UserData {
			get {
				return SalesAppApplication.UserData;
			}
		}

		public static InfoModule Create(string name, Context context, InfoViewConfig config) {
			InfoModule infoModule;
			
			switch (name) {
			case "pdf417":
				infoModule = new GenericPDF417InfoModule ();
				break;
			case "badgeEntry":
				infoModule = new BadgeEntryInfoModule ();
				break;
			case "qrscandit":
				infoModule = new GenericQRScanditInfoModule ();
				break;
			case "qrcode":
				infoModule = new GenericQRCodeInfoModule ();
				break;
			default:
				infoModule = new GenericQRCodeInfoModule ();
				break;
			}
			
			infoModule.Config = config;
			infoModule.Initialize ();
			
			return infoModule ;
		}
	}
}
