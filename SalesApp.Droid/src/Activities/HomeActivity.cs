/*
 * Runs the main catalogue screen and switches between its sub-screens. On tablets each sub-screen
 * opens as its own activity; on phones fragments are swapped in one container next to a side
 * drawer. OnCreate connects the device's top bar or flyout to shared navigation, progress and
 * flyout interfaces, shows the home fragment, and then applies the start topic: with no topic it
 * opens topic switching, otherwise it sets up the keep-in-touch button and, on tablets, the
 * language list and category list. On phones the category list only exists once the home fragment
 * reports ready, so ReloadData and AddEvents run from that callback instead. Download progress
 * from the synchronizer is shown in a popup between OnResume and OnPause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Fragments;
using SalesApp.Droid.Widgets;
using SalesApp.Modules.ProductCatalogue;
using BelroNex.Mono.Model;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Views.Animations;
using SalesApp.Droid.Adapters.CategoryAdapter;
using Android.Content;
using Android.Preferences;
using Android.Views.InputMethods;


namespace SalesApp.Droid.Activities
{
    using View = Android.Views.View;
    /// <summary>
    /// Shared by phone and tablet layouts; which fields are filled depends on
    /// SalesAppApplication.IsTablet, read in OnCreate.
    /// </summary>
    [Activity]
    public class HomeActivity : BaseActivity
    {
        /// <summary>
        /// Root view of the layout, given to the menus in OnResume as the parent their popups
        /// attach to.
        /// </summary>
        View homeActivityView;
        /// <summary>
        /// Tablets find this list in the activity layout; phones receive it from HomeFragmentPhone
        /// through HomeFragmentPhoneReady.
        /// </summary>
        ExpandableCategoryList categoryListView;

        CategoryAdapter categoryAdapter;
        /// <summary>
        /// Ensures ShowProgressPopup runs once per download run; it is reset when progress reaches
        /// 1.
        /// </summary>
        bool progressBarShown;
        /// <summary>
        /// Set only on phones; on tablets drawerLayout stays null, so HandleFlyoutClick does
        /// nothing there.
        /// </summary>
        DrawerLayout drawerLayout;
        Flyout flyoutMenu;
        /// <summary>
        /// True while the flyout button is in its shown position, so each drawer event animates it
        /// at most once per change.
        /// </summary>
        bool flyoutMenuIsHide;
        List<DbfactGroup> groupItems;
        /// <summary>
        /// These interfaces are filled by the phone flyout and top bar or by the tablet top bar, so
        /// the rest of the class can ignore the device type; flyoutOpener is set only on phones.
        /// </summary>
        IMainNavigationMenu mainNavigationMenu;
        IProgressDisplayMenu progressDisplayMenu;
        IFlyoutOpener flyoutOpener;
        TopBarTab topBarTab;
        TopBarPhone topBarPhone;
        /// <summary>
        /// Start topic read in OnCreate and reused by HomeFragmentPhoneReady when the phone list
        /// becomes available.
        /// </summary>
        Topic topic;
        Animation anim;
        ViewGroup layout;

        /// <summary>
        /// Looked up again on each access; FindViewById returns null when the current layout has no
        /// view with this id.
        /// </summary>
        public ImageView FlayoutButton => FindViewById<ImageView>(Resource.Id.btn_Flyout);

        public ImageView CopilotLogoButton => FindViewById<ImageView>(Resource.Id.btn_copilot_logo);

        public TopBarPhone TopBarPhone => topBarPhone;

        /// <summary>
        /// These pass-through properties read the application object on each access, so they always
        /// reflect the current user data.
        /// </summary>
        protected UserData UserData => SalesAppApplication.UserData;

        protected Topic ActiveTopic => UserData.ActiveTopic;

        protected UserDataSynchronizer Syncer => UserData.Synchronizer;

        protected AppData AppData => SalesAppApplication.AppData;

        /// <summary>
        /// An existing HOME_FRAGMENT is reused; otherwise a device-specific home fragment is
        /// created.
        /// </summary>
        public void ShowHomeScreen()
        {



            Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("HOME_FRAGMENT");
            if (screenToShow == null)
            {
                if (SalesAppApplication.IsTablet)
                {
                    screenToShow = new HomeFragmentTab();
                }
                else
                {
                    screenToShow = new HomeFragmentPhone();
                }
            }


            // On phones, whatever sits under HOME_FRAGMENT is cast to HomeFragmentPhone, and its
            // ready callback is set again each time so the category list gets rebound.
            if (!SalesAppApplication.IsTablet)
            {
                HomeFragmentPhone fragment = (HomeFragmentPhone)screenToShow;
                fragment.OnFragmentReady = new Action<ExpandableCategoryList>(HomeFragmentPhoneReady);

            }

            SwitchFragment(screenToShow, "HOME_FRAGMENT");
        }

        /// <summary>
        /// The positions index the list built by ReloadData: group is a category and child is a
        /// product within it, both passed straight from the list click.
        /// </summary>
        public void ShowStartScreenProduct(int groupPosition, int childPosition)
        {
            StartScreenProductFragment screenToShow = new StartScreenProductFragment();
            screenToShow.GroupPosition = groupPosition;
            screenToShow.ChildPosition = childPosition;

            // Tagged PRODUCT_FRAGMENT, the tag that OnBackPressed on tablets looks for to decide
            // whether to return home.
            SwitchFragment(screenToShow, "PRODUCT_FRAGMENT");
        }

        /// <summary>
        /// Called only for touches that no child view consumed, so tapping empty space closes any
        /// open dropdown before default handling.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            mainNavigationMenu.HideAllDropdowns();
            return base.OnTouchEvent(e);

        }
           
      
        /// <summary>
        /// Tablets get a separate activity; phones reuse or create the fragment, push it on the
        /// back stack and toggle the drawer.
        /// </summary>
        public void ShowSwitchTopicScreen()
        {
            if (SalesAppApplication.IsTablet)
            {
                StartActivity(typeof(SwitchTopicActivity));
            }
            else
            {
                Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("SWITCH_TOPIC_FRAGMENT");
                SwitchTopicFragment fragment = screenToShow as SwitchTopicFragment;
                if (fragment == null)
                {
                    fragment = new SwitchTopicFragment();
                }

                AddFragment(fragment, "SWITCH_TOPIC_FRAGMENT");
                // HandleFlyoutClick toggles the drawer, so when this is called from the open
                // flyout it closes it, and when the drawer is closed (as when OnCreate finds no
                // topic) it opens it.
                HandleFlyoutClick();
            }
            // Records this activity in shared state on both device types.
            SalesAppApplication.State.OldHomeAcitivty = this;
        }

        public void ShowSwitchUserScreen()
        {
            if (SalesAppApplication.IsTablet)
            {
                StartActivity(typeof(SwitchUserActivity));
            }
            else
            {
                Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("SWITCH_USER_FRAGMENT");

                SwitchUserFragment fragment = screenToShow as SwitchUserFragment;
                if (fragment == null)
                {
                    fragment = new SwitchUserFragment();
                }

                AddFragment(fragment, "SWITCH_USER_FRAGMENT");
                HandleFlyoutClick();
            }
            SalesAppApplication.State.OldHomeAcitivty = this;
        }

        public void ShowFormScreen()
        {
            if (SalesAppApplication.IsTablet)
            {
                StartActivity(typeof(FormActivity));
            }
            else
            {
                Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("FORM_FRAGMENT");

                FormFragment fragment = screenToShow as FormFragment;
                if (fragment == null)
                {
                    fragment = new FormFragment();
                }

                AddFragment(fragment, "FORM_FRAGMENT");
                HandleFlyoutClick();
            }
        }

        public void ShowAccountScreen()
        {
            if (SalesAppApplication.IsTablet)
            {
                StartActivity(typeof(AccountActivity));
            }
            else
            {
                Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("ACCOUNT_FRAGMENT");

                AccountFragment fragment = screenToShow as AccountFragment;
                if (fragment == null)
                {
                    fragment = new AccountFragment();
                }

                AddFragment(fragment, "ACCOUNT_FRAGMENT");
                HandleFlyoutClick();
            }
        }

        /// <summary>
        /// Unlike the other screens, a phone leads screen already on top of the back stack is not
        /// added again.
        /// </summary>
        public void ShowLeadsScreen()
        {
            if (SalesAppApplication.IsTablet)
            {
                StartActivity(typeof(LeadsActivity));
            }
            else
            {
                // Index of the top back-stack entry; -1 when the stack is empty, which the next
                // check treats as "not on top".
                var currentIndex = SupportFragmentManager.BackStackEntryCount - 1;

                if (currentIndex < 0 || SupportFragmentManager.GetBackStackEntryAt(currentIndex).Name != "LEADS_FRAGMENT")
                {

                    Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("LEADS_FRAGMENT");
                    LeadsFragment fragment = screenToShow as LeadsFragment;
                    if (fragment == null)
                    {
                        fragment = new LeadsFragment();
                        AddFragment(fragment, "LEADS_FRAGMENT");
                    }
                    else
                    {
                        // An existing leads fragment is only unhidden; ShowFragment does not add a
                        // back-stack entry.
                        ShowFragment(fragment, "LEADS_FRAGMENT");
                    }
                }

                HandleFlyoutClick();
            }
        }

        /// <summary>
        /// The badge shows how many documents are currently selected in the document request.
        /// </summary>
        public void RefreshBagde()
        {
            var count = UserData.DocumentRequest.SelectedDocuments.Count();
            mainNavigationMenu.SetKeepInTouchBadge(count);
        }

        /// <summary>
        /// Back on tablets either returns home from a product, finishes when only the base screen
        /// is left, or removes the top sub-screen when topics exist; with no topics or no active
        /// topic a deeper back press does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            if (SalesAppApplication.IsTablet)
            {
                if (SupportFragmentManager.BackStackEntryCount <= 1)
                {

                    //if it is product show home screen
                    Android.Support.V4.App.Fragment productFragment = CheckIfFragmentExists("PRODUCT_FRAGMENT");
                    if (productFragment != null)
                    {
                        ShowHomeScreen();
                    }
                    else
                    {
                        base.OnBackPressed();
                        Finish();
                    }
                }

                // else pop backstack if there are topics
                else if (UserData.Topics != null && UserData.Topics.Count() > 0
                    && UserData.ActiveTopic != null)
                {
                    RemoveLastFragment();
                }

            }
            else
            {
                // On phones back never finishes the activity here: with one or no entries it pops
                // and shows home again.
                if (SupportFragmentManager.BackStackEntryCount <= 1)
                {
                    SupportFragmentManager.PopBackStack();
                    ShowHomeScreen();
                }

                // else pop backstack if there are topics
                else if (UserData.Topics != null && UserData.Topics.Count() > 0
                    && UserData.ActiveTopic != null)
                {
                    RemoveLastFragment();
                }


            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.home_activity);

            homeActivityView = FindViewById<LinearLayout>(Resource.Id.homeActivityView);

            // Phone setup: the drawer and flyout serve as navigation menu, and the phone top bar
            // shows progress and opens the flyout.
            if (!SalesAppApplication.IsTablet)
            {

                topBarPhone = FindViewById<TopBarPhone>(Resource.Id.TopBarPhone);
                flyoutMenu = FindViewById<Flyout>(Resource.Id.flyoutMenu);
                drawerLayout = FindViewById<DrawerLayout>(Resource.Id.phone_drawerLayout);
                // Drawer events drive the slide animation of the flyout button.
                drawerLayout.DrawerClosed += OnDrawerClosed;
                drawerLayout.DrawerOpened += OnDrawerOpen;
                mainNavigationMenu = flyoutMenu;
                progressDisplayMenu = topBarPhone;
                flyoutOpener = topBarPhone;

                // Display name as "First Last", shown with the username in the flyout's user
                // dropdown.
                String name = String.Format("{0} {1}", UserData.User.FirstName, UserData.User.LastName);

                flyoutMenu.SetUserDropdownName(name,UserData.User.Username);

                flyoutOpener.ShowFlyoutClick = () => { HandleFlyoutClick(); };
                flyoutMenuIsHide = true;

            }
            else
            {
                topBarTab = FindViewById<TopBarTab>(Resource.Id.TopBarTab);
                mainNavigationMenu = topBarTab;
                progressDisplayMenu = topBarTab;

                topBarTab.SetOnTouchListener(this);

                var categoryButton = topBarTab.FindViewById<TypefaceButton>(Resource.Id.btnCategoryFilter);
                // Color.ParseColor throws on a string it cannot parse, so these state values must
                // hold valid colour strings such as "#RRGGBB".
                Color startColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategorySeparatorColor);
                Color endColor = Color.ParseColor(SalesAppApplication.State.GrayButtonFocus);
                categoryButton.SetBackgroundFocusColor(startColor, endColor);
                categoryButton.Text = Resources.GetString(Resource.String.HomeActivity_Categories_Filter_Topbar_Button);
            }
            // The logo is shown only when state holds a logo with a non-empty path; the path is
            // parsed as a URI for the device's top bar.
            if(SalesAppApplication.State.ProductCatalogueHeaderLogo != null 
                && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
			{
                Android.Net.Uri uri = Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
                if (!SalesAppApplication.IsTablet)
                {
                    topBarPhone.CopilotLogo.SetImageURI(uri);
                }
                else 
                {
                        topBarTab.CopilotLogo.SetImageURI(uri);
                }
            }

            // The home fragment is placed before the topic is resolved, so the container always
            // has a base screen even when topic switching follows.
            ShowHomeScreen();

			topic = UserData.Synchronizer.UserData.StartWith;

			string data = Intent.GetStringExtra("topic");
			if (!string.IsNullOrEmpty(data)) //if we got notification
			{
				data.ToString();
			}

			// Assigned even when null, which clears any previously active topic before the null
			// check below.
			UserData.ActiveTopic = topic;

			if (topic == null)
			{
				ShowSwitchTopicScreen();
			}
			else
			{
				UserData.ActiveTopic = topic;
				// Tracking resumes only once a topic is active.
				UserData.ActivityManager.ResumeTracking();
				groupItems = new List<DbfactGroup>();

                SalesApp.View root = UserData.ActiveTopic.RootView;
                // Each start with a topic resets the current language to the user's default
                // preference.
                SalesAppApplication.UserData.CurrentLanguage = SalesAppApplication.UserData.User.Preferences.DefaultLanguage;

                // The root view's CaptureInfo setting decides whether the keep-in-touch button is
                // visible, on both device types.
                bool captureInfo = root.Config<MainViewConfig>().CaptureInfo;
                if (SalesAppApplication.IsTablet)
                {
                    if (!captureInfo)
                    {
                        mainNavigationMenu.HideKeepInTouchButton();
                    }
                    else
                    {
                        mainNavigationMenu.ShowKeepInTouchButton();
                    }

                    Color selectionColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);

                    var languages = InitializeLanguages();

                    mainNavigationMenu.InitializeLanguageList(languages, selectionColor);
                    // Language picks from the tablet top bar go to UserData; the change event
                    // below then updates the top bar's display.
                    mainNavigationMenu.CurrentLanguageSelect += OnCurentLanguageSelect;


                    // Tablets have the category list directly in the activity layout, so data and
                    // handlers can be attached here at once.
                    categoryListView = FindViewById<ExpandableCategoryList>(Resource.Id.categoryListView);
                    ReloadData(topic);
                    AddEvents();

                    // Subscribed only on tablets, matching OnCurrentLanguageChanged's use of
                    // topBarTab, which is null on phones.
                    SalesAppApplication.UserData.CurrentLanguageChanged += OnCurrentLanguageChanged;
                }
                else
                {
                    if (!captureInfo)
                    {
                        mainNavigationMenu.HideKeepInTouchButton();
                    }
                    else
                    {
                        mainNavigationMenu.ShowKeepInTouchButton();
                    }

                }
            }
        }

        private void OnCurrentLanguageChanged()
        {
            topBarTab.SetCurrentLanguage(SalesAppApplication.UserData.CurrentLanguage);
        }

        /// <summary>
        /// Handler for the tablet menu's language event; OnCurrentLanguageSelect below does the
        /// same for the phone fragment's event signature.
        /// </summary>
        private void OnCurentLanguageSelect(String lang)
        {
            SalesAppApplication.UserData.CurrentLanguage = lang;
        }

        /// <summary>
        /// async void and started from ReloadData without being awaited, so list building goes on
        /// while the branding awaits are pending.
        /// </summary>
        private async void InitializeStyleColor()
        {
            if (UserData.ActiveTopic != null)
            {
                bool uiReloadNeeded = false;
                var branding = UserData.ActiveTopic.Branding;

                if (
                    branding.ProductCatalogueCategoryTableSelectionColor != null &&
                    SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor != branding.ProductCatalogueCategoryTableSelectionColor)
                {
                    // The selection colour is written into both state slots, so the next check
                    // compares the branding font colour against it. Example: branding selection
                    // "#A", font "#B" gives state font "#A" here, then "#B" with BlueButtonFocus
                    // "#B" below.
                    SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor = branding.ProductCatalogueCategoryTableSelectionColor;
                    SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor = branding.ProductCatalogueCategoryTableSelectionColor;
                    uiReloadNeeded = true;
                }
                if (
                    branding.ProductCatalogueCategoryTableSelectionFontColor != null &&
                    SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor != branding.ProductCatalogueCategoryTableSelectionFontColor)
                {
                    SalesAppApplication.State.BlueButtonFocus = branding.ProductCatalogueCategoryTableSelectionFontColor;
                    SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor = branding.ProductCatalogueCategoryTableSelectionFontColor;
                    uiReloadNeeded = true;
                }

                // After a branding change the background and header logo are reloaded and the
                // activity is recreated so OnCreate applies the new state. On the recreated
                // activity state already matches the branding, so uiReloadNeeded stays false and
                // the cycle ends.
                if (uiReloadNeeded)
                {
                    try
                    {
                        var app = SalesAppApplication;
                        var state = app.State;

                        state.ProductCatalogueBackground =
                            await SalesAppApplication.UserData.ActiveTopic.ProductCatalogueBackground;

                        app = null;
                        state = null;

                        app = SalesAppApplication;
                        state = app.State;

                        state.ProductCatalogueHeaderLogo =
                            await SalesAppApplication.UserData.ActiveTopic.ProductCatalogueHeaderLogo;

                        app = null;
                        state = null;

                    }
                    catch (Exception) { }

                    Recreate();
                }
            }
        }

        /// <summary>
        /// The flag stops repeated open events from restarting the animation; FillAfter keeps the
        /// button at the animation's end position.
        /// </summary>
        void OnDrawerOpen(object sender, DrawerLayout.DrawerOpenedEventArgs e)
        {
            if (flyoutMenuIsHide)
            {
                anim = AnimationUtils.LoadAnimation(this, Resource.Animation.push_rigth_out);
                anim.FillAfter = true;
                FlayoutButton.StartAnimation(anim);
                flyoutMenuIsHide = false;
            }



        }

        void OnDrawerClosed(object sender, DrawerLayout.DrawerClosedEventArgs e)
        {
            if (!flyoutMenuIsHide)
            {
                anim = AnimationUtils.LoadAnimation(this, Resource.Animation.push_rigth_in);
                anim.FillAfter = true;
                FlayoutButton.StartAnimation(anim);
                flyoutMenuIsHide = true;
            }

        }

        /// <summary>
        /// Unsubscribing here, matched by the subscription in OnResume, limits progress updates to
        /// while the activity is in the foreground.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            mainNavigationMenu.HideAllDropdowns();
            progressDisplayMenu.HideProgressPopup();
            UserData.Synchronizer.BackgroundDownloadProgressUpdated -= SyncerBackgroundDownloadProgressUpdated;
        }

        protected override void OnResume()
        {
            base.OnResume();
            mainNavigationMenu.SetParentForPopups(homeActivityView);
            progressDisplayMenu.SetParentForPopups(homeActivityView);
			UserData.Synchronizer.BackgroundDownloadProgressUpdated += SyncerBackgroundDownloadProgressUpdated;

          }

        /// <summary>
        /// Any requested transition is replaced with no animation for both entering and exiting.
        /// </summary>
        public override void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            base.OverridePendingTransition(0, 0);
        }

        /// <summary>
        /// Removes the top fragment only when more than one entry exists, so the bottom entry is
        /// never removed here. It finds the fragment by the entry's name, relying on AddFragment
        /// using the same string as tag and back-stack name.
        /// </summary>
        void RemoveLastFragment()
        {
            int i = SupportFragmentManager.BackStackEntryCount - 1;
            if (i > 0)
            {
                var lastScreen = SupportFragmentManager.GetBackStackEntryAt(i);
                var fragment = SupportFragmentManager.FindFragmentByTag(lastScreen.Name);
                if (fragment != null)
                {
                    var fragTransaction = SupportFragmentManager.BeginTransaction();
                    fragTransaction.Remove(fragment);
                    fragTransaction.Commit();
                    SupportFragmentManager.PopBackStack();
                }
            }

        }

        /// <summary>
        /// Toggles the phone drawer; on tablets drawerLayout is null and nothing happens.
        /// </summary>
        void HandleFlyoutClick()
        {
            if (drawerLayout != null)
            {
                if (drawerLayout.IsDrawerOpen(flyoutMenu))
                {
                    drawerLayout.CloseDrawer(flyoutMenu);
                }
                else
                {
                    drawerLayout.OpenDrawer(flyoutMenu);
                }
            }

        }

        void ReloadData(Topic updated)
        {
            InitializeStyleColor();
            Dictionary<CategoryHeaderModel, List<CategoryChildModel>> data = new Dictionary<CategoryHeaderModel, List<CategoryChildModel>>();

            // The active topic is replaced by the passed one when there is no active topic or
            // their ids differ.
            var topicForReload = UserData.ActiveTopic;
      

            if (updated != null)
            {
                if (topicForReload == null || updated.Id != topicForReload.Id)
                {
                    topicForReload = updated;
                }
            }


            // topicForReload only has to be non-null to continue; the categories are then always
            // read from UserData.StartWith, and with no start topic nothing is built.
            if (topicForReload != null && UserData.StartWith != null)
            {
                topicForReload = UserData.StartWith;
                if (topicForReload == null)
                {
                    ShowSwitchTopicScreen();
                }

                SalesApp.View root = topicForReload.RootView;
                // Categories come from the root view's query over the user data; each becomes one
                // group of the expandable list.
                QueryList<Category> qList = new QueryList<Category>(UserData, root.Query);



                foreach (Category category in qList)
                {
                    var products = category.Children<Product>();

                    
                    // The header carries the category name and its product count.
                    CategoryHeaderModel categoryHeader = new CategoryHeaderModel(category.Name,products.Count);
                    List<CategoryChildModel> categoryChildren = new List<CategoryChildModel>();
                    var index = 0;
                    foreach (Product product in products)

                    {
                        string url = product.ImageUrl;
                        // In the category with this exact name, the first two products (index 0
                        // and 1) get bundled drawable URIs instead of their ImageUrl; later
                        // products keep their own URL.
                        if(category.Name=="CoPilot")
                        {
                            if(index==0)
                            {
                                url = $"android.resource://{ApplicationContext.PackageName}/{Resource.Drawable.HealthApps_Apps_DiseaseTypes}";
                            }
                            else if( index==1)
                            {
                                url = $"android.resource://{ApplicationContext.PackageName}/{Resource.Drawable.HealthApps_Apps_OMT}";
                            }

                        }
                        categoryChildren.Add(new CategoryChildModel(url,product.Name));
                        index++;
                    }

                    data.Add(categoryHeader, categoryChildren);
                }

                // Binding runs on the UI thread; groups and children follow the order built here,
                // which is what ShowStartScreenProduct's positions refer to.
                categoryAdapter = new CategoryAdapter(this, data);
                RunOnUiThread(() =>
                {
                    categoryListView.SetAdapter(categoryAdapter);
                });
            }
        }

        /// <summary>
        /// The menu callbacks are plain assignments that replace earlier ones, while ChildClick is
        /// an event, so each call subscribes one more handler.
        /// </summary>
        void AddEvents()
        {
            mainNavigationMenu.TopicsButtonClick = ShowSwitchTopicScreen;
            mainNavigationMenu.UserDropDownClick = OnUserDropDownClick;
            mainNavigationMenu.KeepInTouchButtonClick = OnKeepInTouchClick;
            mainNavigationMenu.LanguageButtonClick = OnLanguageButtonClick;
            categoryListView.ChildClick += OnListChildItemClick;
        }

        void OnListChildItemClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            ShowStartScreenProduct(e.GroupPosition, e.ChildPosition);

        }

        /// <summary>
        /// Clears the topics and user-dropdown callbacks; the keep-in-touch, language and
        /// child-click handlers stay attached.
        /// </summary>
        void RemoveEvents()
        {

            mainNavigationMenu.TopicsButtonClick = null;
            mainNavigationMenu.UserDropDownClick = null;

        }

        void OnKeepInTouchClick()
        {
            ShowFormScreen();
        }

        /// <summary>
        /// Phones only; tablets choose languages from the list in the top bar.
        /// </summary>
        void OnLanguageButtonClick()
        {
            if (!SalesAppApplication.IsTablet)
            {
                Android.Support.V4.App.Fragment screenToShow = CheckIfFragmentExists("LANGUAGE_CHOOSE_TAG");

                LanguageChooseFragment fg = screenToShow as LanguageChooseFragment;
                if(fg == null)
                {
                    fg = new LanguageChooseFragment();
                    // Subscribed only when the fragment is newly created, so a reused fragment is
                    // not subscribed again.
                    fg.SelectCurrenLanguage += OnCurrentLanguageSelect;
                }

                // The ready callback is reset each time so the reused fragment refills its list
                // with current languages and colour.
                fg.OnLanguageFragmentReady = new Action<LanguageChooseFragment>(LanguageFragmentReady);
                SwitchFragment(fg, "PRODUCT_FRAGMENT");
                HandleFlyoutClick();
            }
        }

        void OnCurrentLanguageSelect(object sender, String lang)
        {
            SalesAppApplication.UserData.CurrentLanguage = lang;
        }

        /// <summary>
        /// Tags come from the user dropdown; each known tag opens its screen and closes the
        /// dropdowns, and unknown tags are ignored.
        /// </summary>
        void OnUserDropDownClick(string tag)
        {
            switch (tag)
            {
                case "ACCOUNT_FRAGMENT":
                    ShowAccountScreen();
                    mainNavigationMenu.HideAllDropdowns();
                    break;
                case "SWITCH_USER_FRAGMENT":
                    ShowSwitchUserScreen();
                    mainNavigationMenu.HideAllDropdowns();
                    break;
                case "LEADS_ACTIVITY":
                    ShowLeadsScreen();
                    mainNavigationMenu.HideAllDropdowns();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With more than one back-stack entry the top one is popped first; the replacement itself
        /// is not added to the back stack. Example: with entries [A, B], B is popped; with [A],
        /// nothing is popped.
        /// </summary>
        void SwitchFragment(Android.Support.V4.App.Fragment fragmentToShow, string fragmentTag)
        {

            var trans = SupportFragmentManager.BeginTransaction();

            if (SupportFragmentManager.BackStackEntryCount > 1)
            {
                SupportFragmentManager.PopBackStack();
            }

            trans.Replace(Resource.Id.screenContainer, fragmentToShow, fragmentTag);

            trans.Commit();
        }

        /// <summary>
        /// Same pop rule as SwitchFragment, then pushes the new entry with its tag as the name, so
        /// the stack stays at two entries or fewer. Example: [A] plus B gives [A, B]; adding C then
        /// pops B and gives [A, C].
        /// </summary>
        void AddFragment(Android.Support.V4.App.Fragment fragmentToShow, string fragmentTag)
        {
            var trans = SupportFragmentManager.BeginTransaction();

            if (SupportFragmentManager.BackStackEntryCount > 1)
            {
                SupportFragmentManager.PopBackStack();
            }

            trans.Add(Resource.Id.screenContainer, fragmentToShow, fragmentTag);

            trans.AddToBackStack(fragmentTag);

            trans.Commit();
        }

        /// <summary>
        /// Removes the given fragment and pops the top back-stack entry in addition.
        /// </summary>
        public void RemoveFragment(Android.Support.V4.App.Fragment fragmentToRemove)
        {
            var trans = SupportFragmentManager.BeginTransaction();

            trans.Remove(fragmentToRemove);

            trans.Commit();

            SupportFragmentManager.PopBackStack();
        }

        /// <summary>
        /// Unhides an already added fragment after the same pop rule; no back-stack entry is added.
        /// </summary>
        void ShowFragment(Android.Support.V4.App.Fragment fragmentToShow, string fragmentTag)
        {
            var trans = SupportFragmentManager.BeginTransaction();

            if (SupportFragmentManager.BackStackEntryCount > 1)
            {
                SupportFragmentManager.PopBackStack();
            }

            trans.Show(fragmentToShow);

            trans.Commit();
        }

        /// <summary>
        /// FindFragmentByTag returns null when no fragment with this tag is present, which callers
        /// use to decide whether to create one.
        /// </summary>
        Android.Support.V4.App.Fragment CheckIfFragmentExists(string fragmentTag)
        {

            var fragment = SupportFragmentManager.FindFragmentByTag(fragmentTag);
            return fragment;
        }

        /// <summary>
        /// Called by the synchronizer, so all UI work is posted to the UI thread.
        /// </summary>
        void SyncerBackgroundDownloadProgressUpdated(float progress)
        {

            this.RunOnUiThread(() =>
            {
                // An update posted just before a Recreate reaches the old, destroyed activity,
                // which has no window left to show the popup in.
                if (IsDestroyed)
                    return;
                //show progressbar
                if (!progressBarShown)
                {
                    progressBarShown = true;
                    progressDisplayMenu.ShowProgressPopup();
                }

                // Progress is a fraction scaled to percent, e.g. 0.42 becomes 42.
                progressDisplayMenu.SetDownloadProgress((int)(progress * 100));
            });

            // At 1.0 or more a second action is queued after the first, so 100 is shown, then the
            // popup is reset to 0, hidden, and the flag is cleared so the next download shows it
            // again.
            if (progress >= 1.0f)
            {
                this.RunOnUiThread(() =>
                {
                    progressDisplayMenu.SetDownloadProgress(0);

                    progressDisplayMenu.HideProgressPopup();

                    progressBarShown = false;
                });
            }
        }

        /// <summary>
        /// Languages are sorted by their value, not their key; only the first gets true as the
        /// third constructor argument. Example: {"en":"English","de":"Deutsch"} gives Deutsch
        /// (true), then English (false). An empty set gives an empty list.
        /// </summary>
        List<LanguageAdapterModel> InitializeLanguages()
        {
            var ordered = AppData.App.Account.Languages.OrderBy(l => l.Value).ToList();
            List<LanguageAdapterModel> languages = new List<LanguageAdapterModel>();
            if (ordered.Count > 0)
                {

                var lang = new LanguageAdapterModel(ordered[0].Value, ordered[0].Key, true);
                languages.Add(lang);
                }

            for (int i = 1; i < ordered.Count; i++)
            {

                var lang = new LanguageAdapterModel(ordered[i].Value, ordered[i].Key, false);
                languages.Add(lang);
            }

            return languages;
        }

        /// <summary>
        /// Phone counterpart of the tablet setup in OnCreate, run once the home fragment has
        /// created its list.
        /// </summary>
        void HomeFragmentPhoneReady(ExpandableCategoryList categoryList)
        {
            categoryListView = categoryList;
            ReloadData(topic);
            AddEvents();
        }

        /// <summary>
        /// Gives the phone language fragment the same sorted list and selection colour as the
        /// tablet top bar.
        /// </summary>
        void LanguageFragmentReady(LanguageChooseFragment languageFragment)
        {
            Color selectionColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
            var languages = InitializeLanguages();
            languageFragment.InitializeLanguageList(languages, selectionColor);
        }

    }
}
