using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

using Newtonsoft.Json;

using BelroNex.Mono;
using BelroNex.Mono.Model;


namespace SalesApp
{
	/**
	 * Manager for a specific user data.
	 * 
	 * The user data manager is created when a user is logged in. It holds all information related to topics.
	 * 
	 * #### Methods
	 * 
	 * The UserData class offers a range of methods to access data models, most notably the `Topics` query.
	 * 
	 **/
	public class UserData : AbstractDataManager
	{
		/// <summary>
		/// Keyed by user id, so each user has its own last-sync time.
		/// </summary>
		IntervalRun syncInterval;

		public UserData(AppData appData, User user)
		{	
			AppData = appData;
			User = user;
			
			// sync interval runner prohibiting too frequent auto-syncs
			syncInterval = new IntervalRun("SyncInterval|" + user.Id, TimeSpan.FromHours(1)); // sync every hour
			
			// run migrations
			Migrations.MigrationManager.Run(this);
			
			// activate activity manager
			ActivityManager = new ActivityManager(this);
			
			// start synchronizer
			Synchronizer = new UserDataSynchronizer(this);
			Synchronizer.SyncProgressUpdated += (progress) => {
				// determine if we can run the sync interval timer
				if (progress == 1)
				{
					// Only a finished sync (progress 1) resets the hourly timer; a partial or
					// failed sync leaves auto-sync due.
					syncInterval.MarkAsRan();
				}
			};
			
			// Runs after Synchronizer and ActivityManager exist, at the end of setup.
			Migrations.UserSplitMigration.UnpackIfNeeded(this);
		}
		
		public AppData AppData			{ get; private set; }
		
		
		public ActivityManager ActivityManager
		{
			get; private set;
		}
		
		public UserDataSynchronizer Synchronizer	{ get; private set; }
		
		public User User					{ get; private set; }
		
		Activity activeTopicActivity;
		Topic activeTopic;

		public override string DatabaseName
		{ 
			// Each user gets a separate store named by id, e.g. id "42" gives "user-42".
			get { return string.Format("user-{0}", User.Id); }
		}

		public override void SetupTypes()
		{
			// register all types
			RegisterType<Topic>();
			RegisterType<Activity>();
			RegisterType<Child>();
			RegisterType<View>();
			
			RegisterType<Update>();
			RegisterType<UpdateAttachment>();
			
			RegisterType<Category>();
			RegisterType<Document>();
			RegisterType<UrlDocument>();
			RegisterType<Product>();
			RegisterType<Modules.ProductCatalogue.DocumentRequest>();
			
			RegisterType<ImageGalleryImage>();
			RegisterType<ImageGallery>();
			
			RegisterType<DbfactArticle>();
			RegisterType<DbfactGroup>();
			RegisterType<DbfactKind>();
			RegisterType<DbfactRelation>();
			
			RegisterType<DbfactOrderRequest>();
		}
		
		/**
		 * The internal identifier for the last set ActiveTopic. This will be different from `ActiveTopic.Id` when
		 * an ActiveTopic has not been set yet. In this case, this holds the identifier for the last active topic,
		 * if any.
		 **/
		public string LastActiveTopic
		{
			get { return User.LastTopic; }
			// Every set saves the User immediately, so the last topic survives restarts.
			set { User.LastTopic = value; User.Save(); }
		}

		/** The active topic object **/
		public Topic ActiveTopic
		{
			get { return activeTopic; }
			set {
				activeTopic = value;
				
				// forget document and order request we were working on
				documentRequest = null;
				dbfactOrderRequest = null;
				
				// end previous activity, if one exists
				if (activeTopicActivity != null)
					activeTopicActivity.End();
				
				// activate new
				if (activeTopic != null)
				{
					activeTopicActivity = ActivityManager.CreateNew(activeTopic, "Topic/Active")
						.AddInfo("application", AppInfo.Name)
						.AddInfo("version", AppInfo.Version)
						.AddInfo("os", AppInfo.OSVersion);
					
					activeTopic.MarkActive();
				}
				
				// store activity in user settings
				LastActiveTopic = ActiveTopic == null ? "" : ActiveTopic.Id;
			}
		}
		
		public event System.Action CurrentLanguageChanged;
		private string currentLanguage;
		public string CurrentLanguage
		{
			get { return currentLanguage; }
			set {
				currentLanguage = value;
				
				// Only a request already being worked on takes the language here; one made later
				// takes it when DocumentRequest creates it.
				if (documentRequest != null)
					DocumentRequest.Set("language", CurrentLanguage, true);
					
				if (CurrentLanguageChanged != null)
					CurrentLanguageChanged();
			}
		}
		
		public bool HaveActiveDocumentRequest { get { return DocumentRequest != null; } }
		private Modules.ProductCatalogue.DocumentRequest documentRequest;
		public Modules.ProductCatalogue.DocumentRequest DocumentRequest
		{
			get {
				if(documentRequest == null)
				{
					documentRequest = RequestForTopic(ActiveTopic);
					documentRequest.Set("language", CurrentLanguage, true);
				}
				return documentRequest;
			}
			set {
				documentRequest = value;
			}
		}
		
		private Modules.ProductCatalogue.DocumentRequest RequestForTopic(Topic topic)
		{
			// Reuses the first open request for the topic; a new one is created and stored only
			// when none is open.
			var requests = GetAll<Modules.ProductCatalogue.DocumentRequest>().Where(r => r.Topic == topic.Id && r.Closed == false).Take(1);
			
			if(requests.FirstOrDefault() == null)
			{
				// create new request
				var request = new Modules.ProductCatalogue.DocumentRequest { Id = Guid.NewGuid().ToString(), Topic = topic.Id};
				Add(request, false);
				
				return request;
				
			} 
			return requests.FirstOrDefault();
		}
		
		/** Query all Topic models available **/
		public ModelQuery<Topic> Topics { get { return GetAll<Topic>(); } }

		public string ClientId
		{
			get {
				// The id is kept in Defaults, not in this user's store, so all users on the device
				// share it.
				string clientId = Defaults.Instance.GetValue("ClientId");
				if (clientId == null)
				{
					clientId = System.Guid.NewGuid().ToString();
					Defaults.Instance.SetValue("ClientId", clientId);
				}
				return clientId;
			}
		}

		public void EnsureStarted()
		{
		}
		
		
		// -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- --
		// -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- -- --
		// Extra convenience methods
		
		
		
#region DBFACT
		/**
		 * Returns a query for all DBFACT indexed articles (not associated with a topic) 
		 **/
		public ModelQuery<DbfactArticle> DBFactArticles
		{
			get { return GetAll<DbfactArticle>(); }
		}
		
		public ModelQuery<DbfactArticle> DBFactArticlesForActiveTopic
		{
			get { return GetAll<DbfactArticle>(); }
		}
		
		public ModelQuery<DbfactRelation> DBFactRelationsForActiveTopic
		{
			get { return GetAll<DbfactRelation>(); }
		}
		
		public DbfactArticle GetArticleById(string id)
		{
			return DBFactArticles.Where(art => art.Id == id).Take(1).FirstOrDefault();
		}
#endregion
		
		
		/**
		 * Whether a user can switch topics; if the topic data was imported from SDK 1.0, this will be false.
		 */
		public bool CanSwitchTopics
		{
			get {
				// False only when the app cannot add topics and this user has none.
				return AppData.App.CanAddTopics || GetAll<Topic>().Count() > 0;
			}
		}
		
		// decide which topic we should start with, either last visited, or the app's initial topic
		public Topic StartWith
		{
			get {
				App app = AppData.App;
				
				// Taken only when the user has topics, so First() finds one, and none was last active.
				if (app.InitialTopic == null && !app.CanAddTopics && GetAll<Topic>().Count() > 0
					&& (LastActiveTopic == null || !Exists<Topic>(LastActiveTopic)))
				{
					// special case, we started SDK 2.0 for a user who had an app that used SDK 1.0 topics,
					// the topics could not be converted to 2.0, so just pick the first for this user
						
					Topic t = GetAll<Topic>().First();
					app.InitialTopic = t.Id;
					return t;
				}
				
				// the topic was last active, e.g. user navigated away, pick this topic
				string last_active = LastActiveTopic;
				// Priority: last active topic, then the app's initial topic, else null.
				if (last_active != null && Exists<Topic>(last_active))
				{
					return Get<Topic>(last_active);
				}
				
				// app specifies this topic as the entry point - if specified
				if (app.InitialTopic != null && Exists<Topic>(app.InitialTopic))
				{
					return Get<Topic>(app.InitialTopic); 
				}
				
				return null;
			}
		}
		
		
		/**
		 * Starts the synchronizer for the user data manager, which fetches app updates.
		 **/
		public void Synchronize(bool force = true)
		{
			// force defaults to true; passing false honors the hourly interval.
			if (force || syncInterval.ShouldRun)
			{
				Synchronizer.Start();
			}
		}

		
		public void UploadUpdates()
		{
			Synchronizer.UploadUpdates();
		}
		
#region Order Request
		
		/**
		 * Returns the DbfactOrderRequest, creating one if there is no current.
		 */
		public DbfactOrderRequest DbfactOrderRequest
		{
			get {
				if(dbfactOrderRequest == null)
				{
					dbfactOrderRequest = DbfactOrderRequestForTopic(ActiveTopic);
				}
				return dbfactOrderRequest;
			}
			set {
				dbfactOrderRequest = value;
			}
		}
		
		private DbfactOrderRequest dbfactOrderRequest;
		
		private DbfactOrderRequest DbfactOrderRequestForTopic(Topic topic)
		{
			// Same lookup as the document request: first open order request for the topic, or a
			// new empty one stored.
			var requests = GetAll<DbfactOrderRequest>().Where(r => r.Topic == topic.Id && r.Closed == false).Take(1);
			
			if(requests.FirstOrDefault() == null)
			{
				// create new request
				var request = new DbfactOrderRequest { Id = Guid.NewGuid().ToString(), Topic = topic.Id, Items = new List<OrderItem>()};
				Add(request, false);
				return request;
				
			} 
			return requests.FirstOrDefault();
		}
		
#endregion
		

		/// <summary>
		/// Counts updates and attachments still flagged NeedsSubmit, e.g. 2 updates and 3
		/// attachments give 5.
		/// </summary>
		public int UnsyncedUpdateCount { get { return UnsyncedUpdates.Count() + UnsyncedUpdateAttachments.Count(); } }
		internal void SignalUnsyncedCountChanged()
		{
			AppData.App.UpdateUnsyncedCount(User, UnsyncedUpdateCount);
		}
		public ModelQuery<Update> UnsyncedUpdates
		{
			get {
				return GetAll<Update>().Where(u => u.NeedsSubmit == true);
			}
		}
		public ModelQuery<UpdateAttachment> UnsyncedUpdateAttachments
		{
			get {
				return GetAll<UpdateAttachment>().Where(u => u.NeedsSubmit == true);
			}
		}
	}
}
