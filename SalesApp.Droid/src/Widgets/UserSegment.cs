using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
	
	/// <summary>
	/// This class represents a user inside the segmented control for users
	/// </summary>
	public class UserSegment : BaseSegment
	{
		TypefaceTextView emailTextView;
		User user;
		bool isTablet;

		/// <summary>
		/// Only this constructor finds emailTextView and applies colours; SetUser and SetLast rely
		/// on both.
		/// </summary>
		public UserSegment(Context context, UserSegmentColorModel colorModel, bool isTablet) :
			base(context)
		{
			// Must be set before Initialize, which reads it.
			this.isTablet = isTablet;
			Initialize(colorModel);
		}

		public UserSegment(Context context, IAttributeSet attrs) :
			base(context, attrs)
		{
		}

		public UserSegment(Context context, IAttributeSet attrs, int defstyle) :
			base(context, attrs, defstyle)
		{
		}

		public UserSegment(IntPtr javaReference, Android.Runtime.JniHandleOwnership handle) :
			base(javaReference, handle)
		{
		}

		public User User {
			get {
				return user;
			}
		}

		/// <summary>
		/// Sets the user.
		/// </summary>
		/// <param name="user">User.</param>
		public void SetUser(User user)
		{
			this.user = user;
			// Joins with one space, so "Ann" and "Lee" give "Ann Lee"; a null part formats as
			// empty.
			nameTextView.Text = string.Format("{0} {1}", this.user.FirstName, this.user.LastName);
			emailTextView.Text = this.user.Username;
		}

		/// <summary>
		/// Sets this segment to be the "last" segment, showing the "+" sign for adding a new user.
		/// </summary>
		public void SetLast()
		{
			// Replaces any name set by SetUser and hides the login; Gone also frees its space.
			plusLayout.Visibility = ViewStates.Visible;
			nameTextView.Text = Context.Resources.GetString(Resource.String.LoginFragmentNewUser);
			nameTextView.Gravity = GravityFlags.CenterHorizontal;
			emailTextView.Visibility = ViewStates.Gone;
		}

		private void Initialize(UserSegmentColorModel colorModel)
		{
			emailTextView = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.Email);
			emailTextView.SetFontColor(colorModel.EmailColor);
			emailTextView.Visibility = ViewStates.Visible;
			SetColor(colorModel);
			// Tablets keep the gravity from the layout, while phones centre both lines.
			if (!isTablet) {
				emailTextView.Gravity = GravityFlags.Center;
				nameTextView.Gravity = GravityFlags.Center;
			}
		}
	}
}
