using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Phone "Manage leads" screen: the leads this user has sent, newest first, each with its
	/// contact, date and the number of requested documents.
	/// </summary>
	public class LeadsFragment : BaseFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_leads_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			ShowLeads(Activity, View.FindViewById<LinearLayout>(Resource.Id.LeadsContent));
		}

		/// <summary>Adds a row for each sent lead to the content; the tablet's LeadsActivity shares it.</summary>
		public static void ShowLeads(Android.Content.Context context, LinearLayout content)
		{
			var inflater = LayoutInflater.From(context);
			// A lead is a document request that was closed by sending it.
			foreach (var lead in SalesAppApplication.UserData.GetAll<DocumentRequest>().Where(r => r.Closed).OrderByDescending(r => r.Date))
			{
				var row = inflater.Inflate(Resource.Layout.view_leads_list_item, content, false);
				row.FindViewById<TextView>(Resource.Id.LeadsName).Text = lead.GetString("name") ?? lead.GetString("email");
				row.FindViewById<TextView>(Resource.Id.Date).Text = DateUtils.Parse(lead.Date).ToString("g");
				row.FindViewById<TextView>(Resource.Id.RequestedDocuments).Text = string.Format("{0}: {1}", context.Resources.GetString(Resource.String.RequestedDocuments), lead.SelectedDocuments.Count());
				content.AddView(row);
			}
		}
	}
}
