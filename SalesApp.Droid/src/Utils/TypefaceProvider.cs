/*
 * Loads a typeface from app assets on the first call and caches it; later calls return that
 * typeface and ignore their context and fontPath.
 */
using Android.Content;
using Android.Graphics;

namespace SalesApp.Droid.Utils
{
	public class TypefaceProvider
	{
		Typeface typeface = null;

		public TypefaceProvider ()
		{
		}

		public Typeface GetTypeface(Context context, string fontPath)
		{
			if (typeface == null)
			{
				typeface = Typeface.CreateFromAsset(context.Assets, fontPath);
			}
			return typeface;
		}
	}
}
