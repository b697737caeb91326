/*
 * Runs the app's launcher screen, which signs a user in and then opens HomeActivity.
 * InitializeFragment places a tablet or phone login fragment, and that fragment calls back once
 * its activity is created, so the first login state is chosen only after its views exist. The
 * state field drives a small flow: Discover checks the email with the backend, and the result
 * moves to Register or Login or signs in directly. Each success subscribes to the synchronizer and
 * starts a full sync. Sync progress or a sync failure then leads to HomeActivity. Color defaults
 * and the header logo are written to the shared SalesAppApplication.State, where other activities
 * read them.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using SalesApp.Droid.Fragments;
using SalesApp.Droid.Widgets;
using Android.Widget;
using BelroNex.DownloadRepository;
using SalesApp.Droid.Utils;
using Android.Util;
using System;

namespace SalesApp.Droid.Activities
{
    using View = Android.Views.View;
    [Activity(MainLauncher = true)]
    public class LoginActivity : BaseActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Remembers the last state passed to SwitchState. OnLoginClick and OnRegisterClick decide
        /// which backend call to make from it.
        /// </summary>
        private LoginState state;
        /// <summary>
        /// Email and organization survive from one step to the next, so a later form that leaves
        /// them out still reuses the values given at discovery.
        /// </summary>
        private string email;
        private string password;
        private string organization;
        /// <summary>
        /// Set in OnLoginClick. OnRegisterClick reuses it, so registration relies on an earlier
        /// login click.
        /// </summary>
        private string host;
        private ILoginFragment loginFragment;
        /// <summary>
        /// Becomes true once sync progress reaches 100 percent, so navigation to home happens only
        /// once.
        /// </summary>
        private bool downloadFinished = false;
        private AlertDialog loginAlert;

        /// <summary>
        /// True only when the app context string equals one fixed value. OnRegisterClick sends the
        /// user's id to the backend only when this is true.
        /// </summary>
        private bool ShowQuatenexId
        {
            get { return SalesApp.Droid.SalesAppApplication.AppData.App.Context == "quatenex-healthcare"; }
        }

        /// <summary>
        /// When null, both a finished sync and a failed sync go to HomeActivity. When set, a
        /// failure shows a retry dialog instead, and a finished sync stays on this screen.
        /// </summary>
        protected string Topic { get; set; }

        protected UserData UserData
        {
            get { return SalesAppApplication.UserData; }
        }

        protected new AppData AppData
        {
            get { return SalesAppApplication.AppData; }
        }

        protected ImageView Logo
        {
            get { return FindViewById<ImageView>(Resource.Id.logo); }
        }

        protected LinearLayout LoginActivityContent
        {
            get { return FindViewById<LinearLayout>(Resource.Id.login_activity_content); }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.login);
            // The PDF renderer is set up with this activity as its context before any other screen
            // can need it.
            Galnolio.PDFRenderer.PDFInitializer.Initialize(this);            

            // The defaults are written before the fragment is created. Any colors set in
            // InitializeFragment afterwards override them.
            InitializeDefaultColors();
            InitializeFragment();
            LoginActivityContent.SetOnTouchListener(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            OverridePendingTransition(0, 0);
        }

        public override void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            base.OverridePendingTransition(0, 0);
        }

        /// <summary>
        /// Runs as async void from OnCreate. When the app config contains the header logo address,
        /// the logo is downloaded first and two product catalogue colors are replaced.
        /// ConfigureAwait(true) resumes on the UI thread, which the fragment transaction below
        /// requires.
        /// </summary>
        private async void InitializeFragment()
        {
            if (!string.IsNullOrEmpty(AppConfig.APP_CONFIG) && AppConfig.APP_CONFIG.Contains("https://tenant.conversations.sales-host.example/files/account/ProductCatalogue-header_logo.png"))
            {
                var logo = await SalesAppApplication.AppData.Downloads.Get("https://tenant.conversations.sales-host.example/files/account/ProductCatalogue-header_logo.png").ConfigureAwait(continueOnCapturedContext: true);
                SalesAppApplication.State.ProductCatalogueHeaderLogo = logo;
                SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor = "#00FF0000";
                SalesAppApplication.State.ProductCatalogueProductTableSelectionColor = "#6095C1";
            }

            if (SalesAppApplication.IsTablet)
            {
                loginFragment = new LoginFragmentTab();
            }
            else
            {
                loginFragment = new LoginFragmentPhone();
            }

            loginFragment.OnLoginClick = OnLoginClick;
            loginFragment.OnRegisterClick = OnRegisterClick;
            var fragment = (BaseLoginFragment)loginFragment;
            // The state switch is deferred to this callback because SwitchState and Start call
            // fragment methods that need its views.
            fragment.OnCreateActivityCalled = ContinueFragmentInitialization;
            var ft = SupportFragmentManager.BeginTransaction();
            ft.Replace(Resource.Id.login_fragment_content, fragment);
            ft.Commit();
            // Runs the replace at once instead of on a later loop pass.
            SupportFragmentManager.ExecutePendingTransactions();
        }

        private void ContinueFragmentInitialization()
        {
            // A missing extra becomes a placeholder string, which never equals "true", so the
            // normal Start path runs.
            var totallyNewUser = Intent.GetStringExtra("TotallyNewUser") ?? "Data not available";

            // A new user skips activating stored credentials and sees the form for the current
            // state. A state of None is treated as Discover.
            if (totallyNewUser.Equals("true"))
            {
                if (SalesAppApplication.State.LoginState == LoginState.None)
                {
                    SalesAppApplication.State.LoginState = LoginState.Discover;
                }

                SwitchState(SalesAppApplication.State.LoginState, this);
            }
            else
            {
                Start();
            }
        }

        /// <summary>
        /// Tries to activate a stored login. Without an active login, the form for the current
        /// state is shown. With one, a user whose initial sync is not done goes through
        /// HandleLoginResult(true), which starts the sync, and any other user goes straight to
        /// home.
        /// </summary>
        private void Start()
        {
            if (SalesAppApplication.State.LoginState == LoginState.None)
            {
                SalesAppApplication.State.LoginState = LoginState.Discover;
            }
            AppData.Authentication.ActivateIfPossible();

            if (!AppData.Authentication.HasActive)
            {
                SwitchState(SalesAppApplication.State.LoginState, this);
            }
            else
            {
                if (UserData.User.InitialSyncDone == false)
                {
                    HandleLoginResult(success: true);
                }
                else
                {
                    NavigateToHomeActivity();
                }
            }
        }

        /// <summary>
        /// Fills only the entries that are still null, so colors set earlier in this process are
        /// kept. Each value is a hex string that Color.ParseColor must accept.
        /// </summary>
        private void InitializeDefaultColors()
        {
            //Default color values
            if (SalesAppApplication.State.ProductCatalogueCategoryTableBackgroundColor == null)
            {
                SalesAppApplication.State.ProductCatalogueCategoryTableBackgroundColor = "#ffffff";
            }
            if (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor == null)
            {
                SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor = "#42b1ae";
            }
            if (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor == null)
            {
                SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor = "#42b1ae";
            }
            if (SalesAppApplication.State.ProductCatalogueCategoryTableFontColor == null)
            {
                SalesAppApplication.State.ProductCatalogueCategoryTableFontColor = "#000000";
            }
            if (SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor == null)
            {
                SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor = "#f6f7f7";
            }
            if (SalesAppApplication.State.ProductCatalogueProductTableSelectionColor == null)
            {
                SalesAppApplication.State.ProductCatalogueProductTableSelectionColor = "#6095C1";
            }
            if (SalesAppApplication.State.ProductCatalogueProductTableFontColor == null)
            {
                SalesAppApplication.State.ProductCatalogueProductTableFontColor = "#000000";
            }
            if (SalesAppApplication.State.ProductCatalogueCategorySeparatorColor == null)
            {
                SalesAppApplication.State.ProductCatalogueCategorySeparatorColor = "#E4E5E5";
            }
            if (SalesAppApplication.State.BlueButtonFocus == null)
            {
                SalesAppApplication.State.BlueButtonFocus = "#3ea5a3";
            }
            if (SalesAppApplication.State.BlueButtonFontColor == null)
            {
                SalesAppApplication.State.BlueButtonFontColor = "#6095C1";
            }
            if (SalesAppApplication.State.GrayButtonFocus == null)
            {
                SalesAppApplication.State.GrayButtonFocus = "#d3d5d5";
            }
        }

        /// <summary>
        /// Discover shows the short or the full discovery form, depending on App.UsesFullLogin. A
        /// None state or any unlisted state stores the value but leaves the fragment unchanged.
        /// </summary>
        private void SwitchState(LoginState state, Context context)
        {
            this.state = state;
            if (state == LoginState.Discover && SalesApp.Droid.SalesAppApplication.AppData.App.UsesFullLogin == false)
            {
                loginFragment.ShowStateDiscover();
            }
            else if (state == LoginState.Discover && SalesApp.Droid.SalesAppApplication.AppData.App.UsesFullLogin == true)
            {
                loginFragment.ShowStateDiscoverFullLogin();
            }
            else if (state == LoginState.Register)
            {
                loginFragment.ShowStateRegister();
            }
            else if (state == LoginState.Login)
            {
                loginFragment.ShowStateLogin();
            }
        }

        /// <summary>
        /// Disables the fragment before the network call. The Discover, Login and Register states
        /// each start one asynchronous request.
        /// </summary>
        private void OnLoginClick(LoginArgs e)
        {
            ShowBusyDialog();
            if (e.Email != null)
            {
                email = e.Email;
            }
            if (e.Organization != null)
            {
                organization = e.Organization;
            }
            password = e.Password;

            var authentication = SalesApp.Droid.SalesAppApplication.AppData.Authentication;
            var app = SalesApp.Droid.SalesAppApplication.AppData.App;


            loginFragment.DisableUI();

            // With full login, the organization becomes the first host label of a fixed https
            // address; otherwise the app's configured backend is used. A backend stored in State
            // overrides both.
            host = app.UsesFullLogin == true ? string.Format("https://{0}.conversations.sales-host.example", organization) : app.Backend;


            if (SalesAppApplication.State.Backend != null)
            {
                host = SalesAppApplication.State.Backend;
            }
            // ContinueWith runs on a pool thread, so each result handler is moved back to the UI
            // thread with RunOnUiThread.
            if (state == LoginState.Discover)
            {
                authentication.Discover(host, email)
                    .ContinueWith(task => RunOnUiThread(() => HandleDiscoverResult(task.Result)));
            }
            else if (state == LoginState.Login)
            {
                // If no email has been given, the stored user's username is used.
                if (email == null)
                {
                    email = SalesApp.Droid.SalesAppApplication.UserData.User.Username;
                }
                authentication.TryLogin(host, email, password)
                  .ContinueWith(task => RunOnUiThread(() => HandleLoginResult(task.Result)));
            }
            else if (state == LoginState.Register)
            {
                authentication.Discover(host, email)
                           .ContinueWith(task => RunOnUiThread(() => HandleDiscoverResult(task.Result)));
            }
        }

        /// <summary>
        /// Registers a new account only in the Register state, using the host and email left by the
        /// earlier OnLoginClick. The email falls back to the form's username, and the id is sent
        /// empty unless ShowQuatenexId is true and the user has one.
        /// </summary>
        private void OnRegisterClick(User user)
        {
            ShowBusyDialog();

            var authentication = SalesApp.Droid.SalesAppApplication.AppData.Authentication;


            loginFragment.DisableUI();

            if (state == LoginState.Register)
            {
                string quatenexId = string.Empty;
                if (ShowQuatenexId && user.QuatenexId != null)
                {
                    quatenexId = user.QuatenexId;
                }
                if (string.IsNullOrEmpty(email))
                {
                    email = user.Username;
                }

                authentication.RegisterNew(host, email, user.FirstName, user.LastName, quatenexId, user.Preferences.DefaultLanguage)
                        .ContinueWith(task => RunOnUiThread(() => HandleRegisterResult(task.Result)));
            }
            else
            {
                HideBusyDialog();
            }
        }

        /// <summary>
        /// After a successful registration, the progress and error handlers are attached before
        /// Synchronize(true), so the first progress reports are not missed. A failure shows a toast
        /// and re-enables the form.
        /// </summary>
        private void HandleRegisterResult(bool success)
        {
            HideBusyDialog();
            if (success)
            {
                loginFragment.HideAllPopups();

                UserData.Synchronizer.SyncProgressUpdated += ProgressUpdated;
                UserData.Synchronizer.SyncError += SyncFailed;
                UserData.Synchronize(true);

                loginFragment.HideAllPopups();
                loginFragment.ShowLoading();
            }
            else
            {
                Android.Widget.Toast.MakeText(this, Resources.GetString(Resource.String.login_activity_error_login_username_registration), ToastLength.Long).Show();
                loginFragment.EnableUI();
            }
        }

        /// <summary>
        /// Also called by Start with true for a stored user whose initial sync is not done. Success
        /// starts the same subscribe-then-sync sequence as registration.
        /// </summary>
        private void HandleLoginResult(bool success)
        {
            HideBusyDialog();
            if (success)
            {
                SalesAppApplication.AppData = SalesAppApplication.AppData;
                UserData.Synchronizer.SyncProgressUpdated += ProgressUpdated;
                UserData.Synchronizer.SyncError += SyncFailed;
                UserData.Synchronize(true);

                loginFragment.HideAllPopups();


                loginFragment.ShowLoading();
            }
            else
            {
                Android.Widget.Toast.MakeText(this, Resources.GetString(Resource.String.login_activity_error_login_username_login_attempt), ToastLength.Short).Show();
                loginFragment.EnableUI();
            }
        }

        /// <summary>
        /// A null status means discovery failed. An unknown email goes to the Register state if the
        /// backend allows it and shows an error if not. A known email that needs authentication
        /// goes to the Login state. Otherwise the returned user is registered directly with an
        /// empty password and synced.
        /// </summary>
        private void HandleDiscoverResult(User.DiscoveryStatus status)
        {
            HideBusyDialog();
            if (status == null)
            {
                Android.Widget.Toast.MakeText(this, Resources.GetString(Resource.String.login_activity_error_login_username_discover_just), ToastLength.Long).Show();
                loginFragment.EnableUI();
            }
            else
            {
                if (!status.Exists)
                {
                    if (status.CanRegister)
                    {
                        //switch to register
                        SwitchState(LoginState.Register, this);
                    }
                    else
                    {
                        Android.Widget.Toast.MakeText(this, Resources.GetString(Resource.String.login_activity_error_login_username_discover_already_exists), ToastLength.Long).Show();
                        loginFragment.EnableUI();
                    }
                }
                else
                {
                    if (status.NeedAuth)
                    {
                        //switch to login
                        SwitchState(LoginState.Login, this);
                    }
                    else
                    {
                        var user = status.User;
                        // The user gets the State backend if one is set, or else the app's
                        // backend.
                        user.Backend = SalesAppApplication.State.Backend ?? SalesAppApplication.AppData.App.Backend;
                        user.Password = string.Empty;

                        SalesAppApplication.AppData.Authentication.Register(user, true);

                        loginFragment.HideAllPopups();

                        UserData.Synchronizer.SyncProgressUpdated += ProgressUpdated;
                        UserData.Synchronizer.SyncError += SyncFailed;
                        UserData.Synchronize(true);

                        loginFragment.HideAllPopups();
                        loginFragment.ShowLoading();
                    }
                }
            }
        }

        /// <summary>
        /// The progress value is a fraction of 1, so 0.5 becomes 50. Convert.ToInt32 rounds, so
        /// 0.996 becomes 100 and counts as finished. Only a value that rounds to exactly 100
        /// triggers the move to home.
        /// </summary>
        private void ProgressUpdated(float progress)
        {
            RunOnUiThread(delegate
            {
                if (downloadFinished) return; // updates queued before home was opened find the login screen gone
                int percentage = System.Convert.ToInt32(progress * 100);

                loginFragment.RefreshProgress(percentage);

                if (percentage == 100)
                {
                    if (!downloadFinished)
                    {
                        downloadFinished = true;
                        ContinueToNextIfPossible();
                    }
                }
            });
        }

        /// <summary>
        /// Returns true after detaching both sync handlers and opening home. Returns false, doing
        /// nothing, while Topic is set.
        /// </summary>
        private bool ContinueToNextIfPossible()
        {
            if (Topic == null)
            {
                loginFragment.HideAllPopups();
                UserData.Synchronizer.SyncProgressUpdated -= ProgressUpdated;
                UserData.Synchronizer.SyncError -= SyncFailed;
                NavigateToHomeActivity();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// When Topic is null, a failed sync still opens home. Otherwise a dialog offers another
        /// Synchronize(true), and the handlers stay attached for that retry.
        /// </summary>
        private void SyncFailed()
        {
            RunOnUiThread(delegate
            {
                if (ContinueToNextIfPossible() == false)
                {
                    loginAlert = new AlertDialog.Builder(this).Create();
                    loginAlert.SetTitle(Resources.GetString(Resource.String.sync_failed_title));
                    loginAlert.SetMessage(Resources.GetString(Resource.String.sync_failed_message));
                    loginAlert.SetButton(Resources.GetString(Resource.String.app_error_dialog_try_again), (s, ev) =>
                    {
                        UserData.Synchronize(true);
                    });

                    loginAlert.Show();
                }
            });
        }

        /// <summary>
        /// Finish removes the login screen from the back stack, so pressing Back on the home screen
        /// does not return here.
        /// </summary>
        private void NavigateToHomeActivity()
        {
            loginFragment.HideAllPopups();
            loginFragment.HideLoading();
            var intent = new Intent(this, typeof(HomeActivity));
            StartActivity(intent);

            this.Finish();
        }
    }
}
