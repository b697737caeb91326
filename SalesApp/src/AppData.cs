using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using BelroNex.Mono;
using BelroNex.Mono.Model;


using BelroNex.DownloadRepository;


namespace SalesApp
{
	public class AppConfig
	{
		/**
		 * Default app configuration, accessible offline.
		 * 
		 * Updates are applied if this configuration has a newer timestamp then the local one.
		 **/
		public static readonly string APP_CONFIG = @"{""_id"":""52a48752ec96172b9bdd912e"",""auth_password"":"""",""auth_username"":"""",""auth_userid"":"""",""auth_mode"":""full_login"",""id"":""copilot"",""context"":""admin"",""name"":""CoPilot"",""distribution"":{""type"":""appstore_generic""},""broadcasts"":[],""account"":{""personalMailMessage"":false,""languages"":{""en"":""English""},""viewconfigs"":{""ProductCatalogueInfo"":{""sections"":[{""fields"":[{""label"":""E-mail"",""kind"":""email"",""id"":""email""},{""label"":""Name"",""kind"":""name"",""id"":""name""},{""label"":""Comment"",""kind"":""text"",""id"":""comment""}],""layout"":""narrow"",""mutable"":true,""name"":""Send information""}]},""ProductCatalogue"":{""captureInfo"":false}},""context"":""admin"",""_id"":""51f8dadb1bfe0245218f887e""},""backend"":""https://admin.conversations.backend.example"",""timestamp"":1419597291899}";
	}

	/**
	 * The main data manager for the app, containing the app configuration and top-level authentication.
	 * 
	 * When the manager is created, it starts the configured backend and other central processes.
	 * 
	 * #### Attributes
	 * 
	 *  - App: `Model.App` - the app object
	 *  - ActiveUser: `Model.User` - the currently logged in user, if any
	 * 
	 * #### Methods
	 * 
	 * AppData offers a range of methods to access data models, most notably the `Topics` query.
	 * 
	 **/
	public class AppData : AbstractDataManager
	{
#region default methods

		private AppData()
		{}

		public static AppData CreateNew()
		{
			// Construction only goes through here so Initialize runs exactly once on every
			// instance before it is handed out.
			AppData data = new AppData();
			data.Initialize();

			return data;
		}

		public override string DatabaseName
		{
			get { return "app"; }
		}

		public override void SetupTypes()
		{
			// register all types
			RegisterType<App>();
			RegisterType<User>();
		}

#endregion

		internal Backend Backend		{ get; private set; }
		public AuthenticationManager Authentication { get; private set; }

		public DownloadRepository Downloads     { get; private set; }

		/** The app model object **/
		public App App		{ get; private set; }

		/** The data manager for the user last logged in, can be `null` **/
		public UserData ActiveUserData { get; private set; }

		/** Queries all user models in the app. */
		public ModelQuery<User> Users { get { return GetAll<User>(); } }

#region app state controlling code
		/// <summary>
		/// Order matters: Authentication must exist before the LoggedIn/LoggedOut handlers are
		/// attached, and those handlers must be attached before UpdateAppConfig, which may call
		/// Register and activate a user, so the first LoggedIn already builds UserData.
		/// </summary>
		private void Initialize()
		{
			// do this before anything else is set up, so we can access any old data in new form by the time we are asked.
			Migrations.UserSplitMigration.RunIfNeeded(this);
			
			Logger.Debug("AppData", "Initialize");
			Authentication = new AuthenticationManager(this);
			Downloads = new DownloadRepository("downloads");


			Backend = new Backend(this);
			
			// AUTHENTICAION -- -- -- -- --
			// activate user handling
			Authentication.LoggedOut += () => {
				ActiveUserData = null;
			};
			
			Authentication.LoggedIn += (user) => {
				ActiveUserData = new UserData(this, user);
				
				// and start the user data synch
				ActiveUserData.Synchronize(true);
			};
			
#region Load app configuration
			
			// determine app
			this.App = GetAll<App>().FirstOrDefault();
			// With no stored App the built-in config is saved as new; otherwise it replaces the
			// stored one only when its timestamp is strictly greater, so an equal or older
			// built-in config never overwrites server data.
			if(this.App == null)
			{
				// build default store
				this.App = JsonConvert.DeserializeObject<App>(AppConfig.APP_CONFIG);
				// is_new selects Add instead of Update, because the App has no stored row yet.
				UpdateAppConfig(this.App, true);

			} else
			{
				// check if app configuration needs update
				App newApp = JsonConvert.DeserializeObject<App>(AppConfig.APP_CONFIG);
				if(this.App.Timestamp < newApp.Timestamp)
				{
					UpdateAppConfig(newApp);
				}
			}
			
			Analytics.AddCustomVariable("App", App.Id);

#endregion
			// -- -- -- -- -- -- END INITIALIZE
		}

		/**
		 * Used internally by +Initialize+ and when receiving a new app configuration from server.
		 **/
		internal void UpdateAppConfig(App newApp, bool is_new = false)
		{
			// update app with new data
			App.UpdateWith(newApp);
			
			// as we've saved the old app state, save it here.
			RunInTransaction(() => {
				
				// unpack broadcast meta information
				if (App.Broadcasts != null)
					foreach(Broadcast b in App.Broadcasts)
					b.UnpackMeta();
				
				// register authentication, if set.
				if (App.UsesGlobalAuthentication) {
					// The new user is activated only when no user is active yet, so registering
					// the global user never replaces a current login.
					Authentication.Register(App.Backend, App.AuthenticationUserId, App.AuthenticationUserName, App.AuthenticationPassword, App.Name, !Authentication.HasActive);
				}
			
				if (is_new)
					Add(App, false);
				else
					Update(App, false);
			});
		}
#endregion
	}
}
