/*
 * Feeds an expandable list with categories as groups and their products as children, kept as two
 * parallel lists taken from one dictionary so that headers[i] and children[i] belong together.
 * Group rows show a name and product count, and child rows show a name, an image and a background
 * in the selection or plain colour. Colours are read from the application state as strings and
 * parsed on every bind. Images that are not bundled resources go through the app's download
 * repository and are placed only if the row still shows that url.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Adapters.CategoryAdapter
{
    using View = Android.Views.View;
    using Activity = Android.App.Activity;
    /// <summary>
    /// Categories as groups and their products as children, in the dictionary's order, which is
    /// the order of the topic's category query. A selected product is drawn in the selection
    /// colour.
    /// </summary>
    public class CategoryAdapter : BaseExpandableListAdapter
    {
        private readonly Activity context;
        private readonly List<CategoryHeaderModel> headers;
        private readonly List<List<CategoryChildModel>> children;
        private readonly SalesAppApplicationState state;

        public CategoryAdapter(Activity context, Dictionary<CategoryHeaderModel, List<CategoryChildModel>> data)
        {
            this.context = context;
            // A dictionary's Keys and Values enumerate in matching order, which keeps the two
            // lists aligned; keys added later are not seen, but the inner lists and models stay
            // shared, so a changed Selected shows once the list redraws.
            headers = data.Keys.ToList();
            children = data.Values.ToList();
            state = ((SalesAppApplication)context.ApplicationContext).State;
        }

        public override int GroupCount
        {
            get { return headers.Count; }
        }

        public override bool HasStableIds
        {
            get { return false; }
        }

        public CategoryChildModel GetModel(int groupPosition, int childPosition)
        {
            return children[groupPosition][childPosition];
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return children[groupPosition].Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return headers[groupPosition].Name;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return children[groupPosition][childPosition].Name;
        }

        /// <summary>
        /// Ids are plain positions, so they follow the row and not the data, which is why
        /// HasStableIds is false.
        /// </summary>
        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // A child id is only its position inside its group, so the first child of every group
            // gets 0.
            return childPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.view_category_list_header, parent, false);
            }
            var header = headers[groupPosition];
            // ParseColor expects a colour string such as "#RRGGBB"; a state value it cannot parse
            // throws here while the row is bound.
            var fontColor = Color.ParseColor(state.ProductCatalogueCategoryTableFontColor);
            convertView.SetBackgroundColor(Color.ParseColor(state.ProductCatalogueCategoryTableBackgroundColor));
            var name = convertView.FindViewById<TypefaceTextView>(Resource.Id.CategoryHeader);
            var counter = convertView.FindViewById<TypefaceTextView>(Resource.Id.CategoryHeaderCounter);
            name.Text = header.Name;
            name.SetFontColor(fontColor);
            counter.Text = header.ProductCount.ToString();
            counter.SetFontColor(fontColor);
            return convertView;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // A recycled row is rewritten in full below, background and image included, so nothing
            // of the product it showed before remains.
            if (convertView == null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.view_category_list_child, parent, false);
            }
            var model = children[groupPosition][childPosition];
            // Example: a product with Selected true gets the selection colour; with false, the
            // plain table background.
            var background = model.Selected ? state.ProductCatalogueProductTableSelectionColor : state.ProductCatalogueProductTableBackgroundColor;
            convertView.SetBackgroundColor(Color.ParseColor(background));
            var text = convertView.FindViewById<TypefaceTextView>(Resource.Id.ChildText);
            text.Text = model.Name;
            text.SetFontColor(Color.ParseColor(state.ProductCatalogueProductTableFontColor));
            SetImage(convertView.FindViewById<ImageView>(Resource.Id.ChildImage), model.ImageUrl);
            return convertView;
        }

        /// <summary>
        /// Bundled images load at once; others are downloaded first. A recycled row keeps the url
        /// it shows in its tag, so a late download for an earlier product is dropped.
        /// </summary>
        private void SetImage(ImageView image, string url)
        {
            // The tag is set before either early return, so a row reused for a product without an
            // image, or with a bundled one, no longer matches a download still running for its old
            // url.
            image.Tag = url;
            // Cleared so a recycled row does not show the previous product's picture while the new
            // download runs.
            image.SetImageDrawable(null);
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            if (url.StartsWith("android.resource://"))
            {
                image.SetImageURI(Android.Net.Uri.Parse(url));
                return;
            }
            SalesAppApplication.AppData.Downloads.Get(url).ContinueWith(task =>
            {
                // A failed download leaves the row blank and is not retried.
                if (task.IsFaulted)
                {
                    return;
                }
                // The continuation runs off the UI thread, so the view is changed only through
                // RunOnUiThread.
                context.RunOnUiThread(() =>
                {
                    // Example: a row starts a download for product A, is then reused for product B
                    // so its tag becomes B's url; when A finishes the tags differ and A's image is
                    // dropped.
                    if (image.Tag != null && image.Tag.ToString() == url)
                    {
                        image.SetImageURI(Android.Net.Uri.Parse(task.Result.Path));
                    }
                });
            });
        }
    }
}
