using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using SalesApp.Droid;
using Android.Widget;
using SalesApp.Droid.Widgets;
using Android.Graphics.Drawables;
using Android.Graphics;
using SalesApp.Modules.ProductCatalogue;
using BelroNex.DownloadRepository;
using System.Threading.Tasks;

namespace SalesApp.Droid.Adapters.MediaThumbAdapter
{
	using View = Android.Views.View;
	using Activity = Android.App.Activity;
	// the wrapper is used when deciding what to present to the user, so we can track his selection and display it
	public class MediaThumbAdapter : BaseAdapter<WrappedThing>
	{

		private LayoutInflater inflater;
		private List<WrappedThing> thingList;
		private Activity context;
		private Color highlightColor;
		private DocumentRequest request;
		private int counter = 0;
		private object lockObject = new object ();

		public event EventHandler<int> RefreshBadge = delegate {};
		public event EventHandler<int> ShowMediaPreview = delegate{};
		public event EventHandler<int> UnselectDoc = delegate{} ;

		/// <summary>
		/// The request is read once here, so cell drawing sees only the request that was active
		/// when the adapter was built.
		/// </summary>
		public MediaThumbAdapter(Activity context, List<WrappedThing> thingList, Color color) {
			this.thingList = thingList;
			this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			this.context = context;
			this.highlightColor = color;
			if (AppData.ActiveUserData.HaveActiveDocumentRequest) {
				this.request = AppData.ActiveUserData.DocumentRequest;
			}
		}

		/// <summary>
		/// Constructor used by the runtime when it recreates the managed wrapper around an existing
		/// Java object.
		/// </summary>
		public MediaThumbAdapter(IntPtr ptr, JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip) {
		}

		/// <summary>
		/// When all thubnails are loaded, this action will be executed
		/// </summary>
		/// <value>The loading finished.</value>
		public Action LoadingFinished {
			get;
			set;
		}

		public override int Count {
			get {
				if (thingList != null) {
					return thingList.Count;
				}
				return 0;
			}
		}

		protected AppData AppData {
			get{ return SalesAppApplication.AppData; }
		}

		protected UserData UserData {
			get{ return SalesAppApplication.UserData; }
		}

		public override long GetItemId(int position) {
			return position;
		}

		/// <summary>
		/// Views are recycled, so the tag and the selected state are set again on every call to
		/// match the current position.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent) {
			if (convertView == null) {
				convertView = inflater.Inflate(Resource.Layout.MediaThumbCell, parent, false);
			}
            MediaThumb mediaThumb = convertView.FindViewById<MediaThumb>(Resource.Id.thumb);
			mediaThumb.SetBackgroundColor(highlightColor);
            // Handlers are removed before they are added, so a recycled thumb keeps one
            // subscription each however often it is bound.
            mediaThumb.SetSelect -= OnMediaSelect;
            mediaThumb.SetSelect += OnMediaSelect;
		    mediaThumb.SetUnSelect -= OnMediaUnSelect;
		    mediaThumb.SetUnSelect += OnMediaUnSelect;
			mediaThumb.Tag = position;
			Thing thing = thingList [position].Thing;
			if (thing is Document) {
				Document doc = (Document)thing;
				DrawDocumentCell (doc, mediaThumb, position);
			} else if (thing is ImageGallery) {
				ImageGallery gallery = (ImageGallery)thing;
				DrawImageGalleryCell (gallery, mediaThumb, position);
			} else if (thing is UrlDocument) {
				UrlDocument urlDocumnet = (UrlDocument)thing;
				mediaThumb.Tag = position;
				DrawUrlDocumentCell (urlDocumnet, mediaThumb, position);
			}
			return convertView;
		}

		public override WrappedThing this[int position] {
			get {
				return thingList [position];
			}
		}

        /// <summary>
        /// This is async void, so callers cannot await it, and an exception here is not returned to
        /// the caller. The badge refreshes once, after every item has been handled.
        /// </summary>
        public async void SelectAll()
        {
            foreach(var wrappedDocument in thingList)
            {
                Thing thing = wrappedDocument.Thing;
                if (thing is Document)
                {
                    Document doc = thing as Document;
                    if (!doc.DisableShare)
                    {
                        UserData.DocumentRequest.Select(doc);
                        wrappedDocument.Selected = true;
                        // Each delay yields back to the UI thread between items, so 20 shareable
                        // documents take roughly one second in all.
                        await Task.Delay(50); // Prevent UI from freezing
                    }
                }
                if (thing is UrlDocument)
                {
                    // This branch runs only if a UrlDocument is also a Document; otherwise the
                    // cast gives null and the item is skipped.
                    Document doc = thing as Document;
                    if (doc != null)
                    {
                        UserData.DocumentRequest.Select(doc);
                        wrappedDocument.Selected = true;
                        await Task.Delay(50); // Prevent UI from freezing
                    }
                }
            }
            this.RefreshBadge.Invoke(this, 0);                    
        }

        /// <summary>
        /// This mirrors SelectAll, and documents with DisableShare are left as they are.
        /// </summary>
        public async void UnSelectAll()
        {
            foreach (var wrappedDocument in thingList)
            {
                Thing thing = wrappedDocument.Thing;
                if (thing is Document)
                {
                    Document doc = thing as Document;
                    if (!doc.DisableShare)
                    {
                        UserData.DocumentRequest.UnSelect(doc);
                        wrappedDocument.Selected = false;
                        await Task.Delay(50); // Prevent UI from freezing
                    }
                }
                if (thing is UrlDocument)
                {
                    Document doc = thing as Document;
                    if (doc != null)
                    {
                        UserData.DocumentRequest.UnSelect(doc);
                        wrappedDocument.Selected = false;
                        await Task.Delay(50); // Prevent UI from freezing
                    }
                }
            }
            this.RefreshBadge.Invoke(this, 0);
        }

		/// <summary>
		/// isInRequest is computed here but not used when drawing; the selected look comes only
		/// from the wrapper's Selected flag.
		/// </summary>
		void DrawDocumentCell(Document doc, MediaThumb mediaThumb, int position) {
			bool isInRequest = false;
			if (request != null && request.HasSelected (doc)) {
				isInRequest = true;
			}
			//make sure the corrrect language version is used
			doc = doc.LanguageVariant (AppData.ActiveUserData.CurrentLanguage);
			mediaThumb.SetTittle (doc.Name);
			if(doc.DisableShare)
			{
				mediaThumb.SetShare(false);
			}
			else
			{
				mediaThumb.SetShare(true);
			}
  			if (thingList[position].Selected) {
                mediaThumb.SetSelected();
            }else{
                mediaThumb.SetDeselected();
            } 
			
			// The download finishes on another thread, so the bitmap is set through RunOnUiThread.
			// A faulted or unfinished task leaves the thumb without an image, and a thumb recycled
			// for another position meanwhile is left to that position's download.
			AppData.Downloads.Get (doc.ThumbnailUrl).ContinueWith (task => {
				if (!task.IsCompleted || task.IsFaulted) {
					return;
				}
				context.RunOnUiThread(() => { 
					if (((Java.Lang.Integer)mediaThumb.Tag).IntValue() == position) {
						SetMediaThumb(mediaThumb, task.Result.Path);
					}
				});
			});
		}

		/// <summary>
		/// Position comes from the thumb's Tag. Only Document items change the request and the
		/// Selected flag.
		/// </summary>
		void OnMediaSelect (object sender, int position)
		{
			if (position < thingList.Count) {
				Thing thing = thingList [position].Thing;
				Document document = thing as Document;
				if (document != null) {
						this.UserData.DocumentRequest.Select (document);
						thingList [position].Selected = true;
						if(this.RefreshBadge != null)
							this.RefreshBadge.Invoke (this, position);
				}
			}
		}

		/// <summary>
		/// UnselectDoc is raised before the badge refresh, and only when a RefreshBadge handler
		/// exists.
		/// </summary>
		void OnMediaUnSelect (object sender, int position)
		{
			if (position < thingList.Count) {
				Thing thing = thingList [position].Thing;
				Document document = thing as Document;
				if (document != null) {
					this.UserData.DocumentRequest.UnSelect (document);
					thingList [position].Selected = false;
					if (RefreshBadge != null) {
						if(UnselectDoc != null){
							UnselectDoc(this, position);
						}
						this.RefreshBadge.Invoke (this, position);
					}
					
				}
			}
		}

		/// <summary>
		/// A gallery with no images shows its title and no image, so a recycled view keeps
		/// nothing of what it showed before.
		/// </summary>
		void DrawImageGalleryCell(ImageGallery gallery, MediaThumb mediaThumb, int position) {
			List<ImageGalleryImage> images = gallery.Images;
			if (images.Count == 0) {
				mediaThumb.SetTittle (gallery.Name);
				mediaThumb.SetVisibility (ViewStates.Invisible);
				return;
			}
			mediaThumb.SetTittle (gallery.Name);
			mediaThumb.SetShare(false);
			// The first image in the gallery serves as the thumbnail.
			AppData.Downloads.Get (images.First().FileUrl).ContinueWith (task => {
				if (!task.IsCompleted || task.IsFaulted) {
					return;
				}
				context.RunOnUiThread (() => {
					if (((Java.Lang.Integer)mediaThumb.Tag).IntValue() == position) {
						SetMediaThumb(mediaThumb, task.Result.Path);
					}
				});
			});
		}

		void DrawUrlDocumentCell (UrlDocument doc, MediaThumb mediaThumb, int position) {
			mediaThumb.SetTittle (doc.Name);
			string imageUrl = GetUrlDocImageUrl (doc);
			AppData.Downloads.Get (imageUrl).ContinueWith (task => {
				if (!task.IsCompleted || task.IsFaulted) {
					return;
				}
				context.RunOnUiThread (() => {
					if (((Java.Lang.Integer)mediaThumb.Tag).IntValue() == position) {
	                    SetMediaThumb(mediaThumb, task.Result.Path);
					}
				});
			});
		}

		/// <summary>
		/// The last path segment is taken as the video id, for example ".../watch/abc123" gives
		/// "abc123". A trailing slash gives an empty id.
		/// </summary>
		string GetUrlDocImageUrl(UrlDocument doc) {
			string docUrl = doc.Url;
			string[] urlSegments = docUrl.Split ('/');
			string vidId = urlSegments [urlSegments.Length - 1];
			return string.Format ("http://img.youtube.com/vi/{0}/0.jpg", vidId);
		}

		/// <summary>
		/// Every call counts one loaded thumb. LoadingFinished runs when the count equals the item
		/// count, so rebinding the same view counts it again.
		/// </summary>
		void SetMediaThumb(MediaThumb mediaThumb, string path) {
			// Do only decode size, not whole image
			BitmapFactory.Options options = new BitmapFactory.Options();
			options.InJustDecodeBounds = true;
			BitmapFactory.DecodeFile (path, options);

			// Calculate inSampleSize
			float density = context.Resources.DisplayMetrics.Density; 
			// With a density of 2.0, size_y is 600 and size_x is 540. The requested size is then
			// doubled to 1200 by 1080; the bounds stay those decoded above.
			int size_y = (int)(300.0 * density);
			int size_x = (int)(270 * density);
			// Some devices have different display sizes
			int reqWidth = size_y*2;
			int reqHeight = size_x*2;
			options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

			// Decode bitmap with inSampleSize set
			options.InJustDecodeBounds = false;
			Drawable image = new BitmapDrawable(BitmapFactory.DecodeFile(path, options));
            mediaThumb.SetImage (image);
			mediaThumb.SetVisibility (ViewStates.Visible);

			// Download continuations can finish in any order, so the lock keeps the count
			// consistent.
			lock (lockObject) {
				this.counter++;
				if (this.counter == this.thingList.Count && this.LoadingFinished != null) {
					this.LoadingFinished();
				}
			}
		}

		/// <summary>
		/// The result is always a power of two, at least 1.
		/// </summary>
		int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight) {
			// Raw height and width of image
			int height = options.OutHeight;
			int width = options.OutWidth;
			int inSampleSize = 1;

			if (height > reqHeight || width > reqWidth) {
				// Calculate ratios of height and width to requested height and width
				int heightRatio = height / 2;
				int widthRatio = width / 2;
				// Choose the smallest ratio as inSampleSize value, this will guarantee a final
				// image with both dimensions larger than or equal to the requested height and width.
				while ((heightRatio / inSampleSize) > reqHeight && (widthRatio / inSampleSize) > reqWidth) {
					inSampleSize *= 2;
				}
			}
			return inSampleSize;
		}
	}

    /// <summary>
    /// Holds one item together with its UI selection state, which is kept apart from the document
    /// request.
    /// </summary>
    public class WrappedThing
    {

        public WrappedThing(Thing thing)
        {
            this.Thing = thing;
            this.Selected = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected. This is used when the adapter has to decide what to draw. With this property the adapter can track
        /// the changes and draw the selected or deselected thubmnails.
        /// </summary>
        /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
        public bool Selected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the thing.
        /// </summary>
        /// <value>The thing.</value>
        public Thing Thing
        {
            get;
            set;
        }
    }
}
