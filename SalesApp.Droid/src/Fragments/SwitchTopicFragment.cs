using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Activities;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Topic chooser: a tile per subscribed topic, a tile to subscribe with a topic code when the
	/// app allows it, and a remove mode. Choosing a topic makes it active and rebuilds home.
	/// Phones show it over home; tablets in SwitchTopicActivity.
	/// </summary>
	public class SwitchTopicFragment : BaseFragment
	{
		private GridView topicGridView;
		private TypefaceButton removeTopicButton;
		private TopicSegmentAdapter topicAdapter;
		private bool removeMode;

		protected UserData UserData
		{
			get { return SalesAppApplication.UserData; }
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_switch_topic_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			topicGridView = View.FindViewById<GridView>(Resource.Id.TopicGridView);
			removeTopicButton = View.FindViewById<TypefaceButton>(Resource.Id.RemoveTopicButton);
			removeTopicButton.SetBackgroundFocusColor(Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategorySeparatorColor), Color.ParseColor(SalesAppApplication.State.GrayButtonFocus));
			removeTopicButton.SetFontColor(Color.Black);
			removeTopicButton.Click += OnRemoveTopicButtonClick;
			ReloadTopics();
		}

		private void ReloadTopics()
		{
			var colorModel = new TopicSegmentColorModel();
			colorModel.BackgroundColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);
			colorModel.BorderColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			colorModel.NameColor = Color.Black;
			colorModel.PlusColor = Color.White;
			colorModel.PlusBackgroundColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			// The adapter appends the add tile to the list it is given.
			topicAdapter = new TopicSegmentAdapter(Activity, UserData.Topics.OrderBy(t => t.Name).ToList(), SalesAppApplication.AppData.App.CanAddTopics, colorModel);
			topicAdapter.OnTopicSelected += OnTopicSelected;
			topicAdapter.OnAddTopic += OnAddTopic;
			topicAdapter.OnRemoveTopic += OnRemoveTopic;
			removeMode = false;
			topicGridView.Adapter = topicAdapter;
		}

		private void OnRemoveTopicButtonClick(object sender, EventArgs e)
		{
			removeMode = !removeMode;
			topicAdapter.RemoveMode = removeMode;
		}

		/// <summary>
		/// The sender is the chosen Topic. HomeActivity builds its screen for the start topic in
		/// OnCreate, and the start topic is the last active one, so the old home is replaced.
		/// </summary>
		private void OnTopicSelected(object sender, EventArgs e)
		{
			UserData.ActiveTopic = (Topic)sender;
			var oldHome = SalesAppApplication.State.OldHomeAcitivty;
			StartActivity(new Intent(Activity, typeof(HomeActivity)));
			if (oldHome != null)
			{
				oldHome.Finish();
			}
			Activity.Finish();
		}

		private void OnRemoveTopic(object sender, EventArgs e)
		{
			var topic = (Topic)sender;
			new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.RemoveAlertTitle)
				.SetMessage(Resource.String.RemoveAlertContent)
				.SetPositiveButton(Resource.String.RemoveAlertYes, (s, ev) =>
				{
					topic.Remove();
					topicAdapter.RemoveActiveTopic();
				})
				.SetNegativeButton(Resource.String.RemoveAlertNo, (s, ev) => { })
				.Show();
		}

		/// <summary>
		/// Asks for a topic code, subscribes with it and syncs, so the new topic gets its tile.
		/// </summary>
		private void OnAddTopic(object sender, EventArgs e)
		{
			var codeView = Activity.LayoutInflater.Inflate(Resource.Layout.view_topic_code_popup, null);
			new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.TopicCodePopupTitle)
				.SetView(codeView)
				.SetPositiveButton(Resource.String.Ok, (s, ev) => Subscribe(codeView.FindViewById<EditText>(Resource.Id.CodeEditText).Text))
				.SetNegativeButton(Resource.String.Cancel, (s, ev) => { })
				.Show();
		}

		private void Subscribe(string code)
		{
			var activity = Activity;
			var userData = UserData;
			ShowBusyDialog();
			Topic.Subscribe(userData, code).ContinueWith(task => activity.RunOnUiThread(() =>
			{
				if (task.IsFaulted || task.Result == null)
				{
					HideBusyDialog();
					Toast.MakeText(activity, Resources.GetString(Resource.String.NotFindTopic), ToastLength.Long).Show();
					return;
				}
				UserDataSynchronizer.ProgressDelegate progressUpdated = null;
				Action synced = null;
				synced = () => activity.RunOnUiThread(() =>
				{
					userData.Synchronizer.SyncProgressUpdated -= progressUpdated;
					userData.Synchronizer.SyncError -= synced;
					HideBusyDialog();
					ReloadTopics();
				});
				progressUpdated = progress =>
				{
					if (progress >= 1)
					{
						synced();
					}
				};
				userData.Synchronizer.SyncProgressUpdated += progressUpdated;
				userData.Synchronizer.SyncError += synced;
				userData.Synchronize(true);
			}));
		}
	}
}
