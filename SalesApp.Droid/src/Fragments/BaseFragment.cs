using Android.App;
using Android.Views;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Base of the app's fragments; the fragment counterpart of BaseActivity.
	/// </summary>
	public class BaseFragment : Android.Support.V4.App.Fragment
	{
		private ProgressDialog busyDialog;

		public SalesAppApplication SalesAppApplication
		{
			get { return (SalesAppApplication)Activity.ApplicationContext; }
		}

		/// <summary>
		/// Looks the view up in this fragment's view once and keeps it in the caller's field.
		/// </summary>
		public T GetView<T>(int id, ref T field) where T : View
		{
			if (field == null)
			{
				field = View.FindViewById<T>(id);
			}
			return field;
		}

		protected void ShowBusyDialog()
		{
			if (busyDialog == null || !busyDialog.IsShowing)
			{
				busyDialog = new ProgressDialog(Activity);
				busyDialog.SetMessage(Resources.GetString(Resource.String.progress_loading));
				busyDialog.SetCancelable(false);
				busyDialog.Show();
			}
		}

		/// <summary>
		/// May be called from a background task: Dismiss hands itself to the UI thread.
		/// </summary>
		protected void HideBusyDialog()
		{
			var dialog = busyDialog;
			busyDialog = null;
			if (dialog != null)
			{
				dialog.Dismiss();
			}
		}
	}
}
