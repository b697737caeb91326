/*
 * Drives the home screen through an AppSession on phone and tablet layouts and asserts on text
 * dumps of the view tree. The dumps cover the category list, a product's page with its media
 * thumbnails, document selection and the flyout badge, topic branding, background download
 * progress and back navigation. They also cover missing files, thumbnail down-sampling and
 * recycled grid tiles. Most tests first rewrite the server's seed.json through Catalogue, which
 * restarts the server, and only then sign in, so the app's first sync sees the edited data.
 * Screens are compared as strings, and indentation in the dumps marks a view's depth.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Newtonsoft.Json.Linq;
using SalesApp.Droid;
using SalesApp.Tests.AppJobs;
using Xunit;

namespace SalesApp.Tests.Home
{
    /// <summary>
    /// The home screen's catalogue, a product with its media and the document selection, phone and tablet.
    /// </summary>
    public class CatalogueTests
    {
        // The company changes its catalogue on the server before the app syncs.
        static void Catalogue(AppSession s, Action<JObject> edit)
        {
            // Edits the seed file on disk and then restarts the server so it serves the new
            // content; it must run before SignIn, because the app syncs then.
            var path = System.IO.Path.Combine(s.Server.DataFolder, "seed.json");
            var seed = JObject.Parse(File.ReadAllText(path));
            edit(seed);
            File.WriteAllText(path, seed.ToString());
            s.Server.Stop();
            s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
        }

        /// <summary>
        /// First throws if no thing in the seed has that id, so a misspelt id fails the test at
        /// once.
        /// </summary>
        static JToken Thing(JObject seed, string id) => seed["things"].First(t => (string)t["id"] == id);

        /// <summary>
        /// Returns the screen dump shown after the password step.
        /// </summary>
        static string SignIn(AppSession s)
        {
            s.Discover("anna@example.com");
            return s.Password("secret");
        }

        [Fact]
        public void CategoriesAreListedInTheQueryOrderWithCountsAndOpenToTheirProducts()
        {
            using (var s = new AppSession())
            {
                // Reversing the query's items puts spare parts first, which the header order below
                // must follow.
                Catalogue(s, seed => seed["views"][0]["query"]["items"] = new JArray("c-parts", "c-pumps"));
                var screen = SignIn(s);
                // The counter is the header's next line, 14 spaces deep, and reads 1 for the
                // single spare part; the pumps header reads 2.
                Assert.Contains("#CategoryHeader \"Spare parts\"\n" + new string(' ', 14) + "TypefaceTextView #CategoryHeaderCounter \"1\"", screen);
                Assert.True(screen.IndexOf("\"Spare parts\"") < screen.IndexOf("\"Centrifugal pumps\""));
                Assert.Contains("#CategoryHeaderCounter \"2\"", screen);
                // Tapping a category header opens its children, and only products of that category
                // are listed.
                screen = s.Run("tap Centrifugal pumps");
                Assert.Contains("[g1 c0] LinearLayout\n" + new string(' ', 14) + "ImageView #ChildImage src=", screen);
                Assert.Contains("#ChildText \"CP-10\"", screen);
                Assert.Contains("#ChildText \"CP-20\"", screen);
                Assert.DoesNotContain("#ChildText \"Seal kit\"", screen);
            }
        }

        [Fact]
        public async Task ProductShowsNameBenefitsPhotoAndOneThumbnailPerMediaFile()
        {
            using (var s = new AppSession(tablet: true))
            {
                Catalogue(s, seed =>
                {
                    Thing(seed, "p-cp10")["meta"]["benefits"] = "Quiet\n• Efficient\n\nFive year warranty";
                    // An empty subtitle hides the subtitle view, checked for CP-20 at the end.
                    Thing(seed, "p-cp20")["meta"]["subtitle"] = "";
                });
                SignIn(s);
                var screen = s.Run("child categoryListView 0 0");
                Assert.Contains("#welcome_text \"CP-10\"", screen);
                Assert.Contains("#welcome_subtitle \"Compact pump\"", screen);
                Assert.Contains("#welcome_content \"1.     Quiet\\n\\n• Efficient\\n\\n2.     Five year warranty\\n\\n\"", screen);
                // The photo's local path comes from the downloads cache, and the screen names only
                // its file.
                var photo = (await SalesAppApplication.AppData.Downloads.Get(SalesAppApplication.UserData.Get<Product>("p-cp10").ImageUrl)).Path;
                Assert.Contains("DynamicImageView #products_photo src=" + System.IO.Path.GetFileName(photo), screen);
                // One title per media item in the product's order: the brochure, the photo gallery
                // and the website.
                var titles = screen.Split('\n').Where(l => l.Contains("#MediaThumbTitle")).Select(l => l.Trim()).ToArray();
                Assert.Equal(new[] { "TypefaceTextView #MediaThumbTitle \"CP brochure\"", "TypefaceTextView #MediaThumbTitle \"Photos\"",
                    "TypefaceTextView #MediaThumbTitle \"Product website\"" }, titles);
                Assert.Contains("ImageView #MediaThumbContent src=bitmap 16x16", screen);
                Assert.Contains("ImageView #MediaThumbContent src=bitmap 48x32", screen);
                screen = s.Run("child categoryListView 0 1");
                Assert.Contains("#welcome_text \"CP-20\"", screen);
                Assert.Contains("#welcome_subtitle (gone)", screen);
            }
        }

        [Fact]
        public void ShareableDocumentsAreSelectedOneByOneOrAllAndTheBadgeCountsThem()
        {
            using (var s = new AppSession())
            {
                // The data sheet is placed second among CP-10's children, so its tile sits between
                // the brochure and the photos.
                Catalogue(s, seed => ((JArray)Thing(seed, "p-cp10")["children"]).Insert(1, "d-bv50"));
                SignIn(s);
                var screen = s.Run("child categoryListView 0 0");
                // The sheet's toggle is hidden, so the first visible toggle tapped next belongs to
                // the brochure.
                Assert.Contains("#MediaThumbTitle \"BV data sheet\"\n" + new string(' ', 16) + "CircleToggleButton #MediaThumbToggleButton (gone)", screen);
                screen = s.Run("tap MediaThumbToggleButton", "tap btn_Flyout");
                Assert.Contains("#flyout_layout_keep_in_touch_button_badge \"1\"", screen);
                Assert.Contains("#select_all_button \"Select all\"", screen);
                var request = SalesAppApplication.UserData.DocumentRequest;
                // Only the brochure is selected, matching the badge count of 1.
                Assert.Equal(new[] { "d-cp10" }, request.SelectedDocuments);
                // The flyout is closed before tapping the toggle again, which deselects and brings
                // the count back to 0.
                screen = s.Run("tap btn_Flyout", "tap MediaThumbToggleButton", "tap btn_Flyout");
                Assert.Contains("#flyout_layout_keep_in_touch_button_badge \"0\"", screen);
                // Select all picks only shareable documents: the count is 1 and the data sheet
                // stays unselected.
                screen = s.Run("tap btn_Flyout", "tap select_all_button", "tap btn_Flyout");
                Assert.Contains("#select_all_button \"Unselect all\"", screen);
                Assert.Contains("#circleToggleButtonImage src=@drawable/tick_icon_black\n", screen);
                Assert.Contains("#flyout_layout_keep_in_touch_button_badge \"1\"", screen);
                Assert.False(request.HasSelected(SalesAppApplication.UserData.Get<Document>("d-bv50")));
                // A second tap on the same button now unselects everything and restores the
                // "Select all" label.
                screen = s.Run("tap btn_Flyout", "tap select_all_button", "tap btn_Flyout");
                Assert.Contains("#select_all_button \"Select all\"", screen);
                Assert.Contains("#circleToggleButtonImage src=@drawable/tick_icon_black (invisible)", screen);
                Assert.Contains("#flyout_layout_keep_in_touch_button_badge \"0\"", screen);
            }
        }

        [Fact]
        public async Task TheTopicsBrandingColoursAndHeaderLogoReplaceTheDefaults()
        {
            using (var s = new AppSession(tablet: true))
            {
                // The branding key overrides the selection colour; the toggle's background filter
                // must carry exactly that colour.
                Catalogue(s, seed => seed["topics"][0]["branding"]["ProductCatalogue-category_table_selection_color"] = "#c0392b");
                var screen = SignIn(s);
                // The header logo shown on screen is the downloaded file of the topic's branding
                // asset.
                var logo = (await SalesAppApplication.AppData.Downloads.Get(SalesAppApplication.UserData.ActiveTopic.Branding.Assets["ProductCatalogue-header_logo"].Url)).Path;
                Assert.Contains("ImageView #topBar_copilot_logo src=" + System.IO.Path.GetFileName(logo), screen);
                s.Run("child categoryListView 0 0", "tap MediaThumbToggleButton");
                var circle = s.Engine.FindView("circleToggleButton");
                Assert.Equal(Color.ParseColor("#c0392b"), ((PorterDuffColorFilter)circle.Background.ColorFilter).Color);
                // Run with no commands only returns the current screen.
                Assert.Contains("#KeepInTouchBadge \"1\"", s.Run());
            }
        }

        /// <summary>The screen once it satisfies the condition, polled for at most ten seconds.</summary>
        static string Until(AppSession s, Func<string, bool> condition)
        {
            var screen = s.Engine.Screen();
            for (int i = 0; i < 200 && !condition(screen); i++)
            {
                Thread.Sleep(50);
                screen = s.Engine.Screen();
            }
            return screen;
        }

        [Fact]
        public void BackgroundDownloadsShowTheirProgressInTheTopBarUntilDone()
        {
            using (var s = new AppSession())
            {
                // The two files of anna's background pass (priority 0) arrive only when released.
                s.Server.HeldFiles.UnionWith(new[] { "brochure.pdf", "gallery2.png" });
                // A 5 s wait limit stops engine waits from blocking on the held downloads.
                s.Engine.WaitLimit = TimeSpan.FromSeconds(5);
                s.Discover("anna@example.com");
                s.Password("secret");
                // Home may recreate itself for the topic's colours: let it, while the held files keep the host busy.
                Until(s, x => x.StartsWith("Activity HomeActivity"));
                s.Engine.Settle(s.Engine.WaitLimit);
                // Releasing one of the two files moves progress above zero while the popup stays
                // open.
                s.Server.Release("gallery2.png");
                var screen = Until(s, x => x.Contains("Popup PopupWindow"));
                AppSession.AssertHome(screen);
                Assert.Contains("TypefaceTextView \"Updating media\"", screen);
                Assert.Contains("#ProgressValueTextView \"", screen);
                Assert.DoesNotContain("progress=0/100", screen);
                // Once the last file is released, the pass finishes, the popup closes and the bar
                // returns to 0/100.
                s.Server.Release("brochure.pdf");
                screen = s.Run("wait");
                Assert.DoesNotContain("Popup PopupWindow", screen);
                Assert.Contains("ProgressBarWithPopup #topBar_progress_bar progress=0/100", screen);
            }
        }

        [Fact]
        public void BackFromAProductReturnsToTheCatalogueOnTabletsAndHomeOnPhones()
        {
            // On a tablet, back returns to the home screen that still lists the catalogue.
            using (var s = new AppSession(tablet: true))
            {
                SignIn(s);
                Assert.Contains("#welcome_text \"CP-10\"", s.Run("child categoryListView 0 0"));
                var screen = s.Run("back");
                Assert.StartsWith("Activity HomeActivity", screen);
                Assert.Contains("ImageView #HomeImageView", screen);
                Assert.Contains("#ChildText \"CP-10\"", screen);
                Assert.DoesNotContain("#welcome_text", screen);
            }
            // On a phone, back returns to the plain home screen.
            using (var s = new AppSession())
            {
                SignIn(s);
                Assert.Contains("#welcome_text \"CP-10\"", s.Run("child categoryListView 0 0"));
                var screen = s.Run("back");
                AppSession.AssertHome(screen);
                Assert.DoesNotContain("#welcome_text", screen);
            }
        }

        [Fact]
        public void MediaNotDownloadedYetShowTheNoFilePopup()
        {
            using (var s = new AppSession())
            {
                // The brochure is removed from the server, so its download can never succeed.
                File.Delete(System.IO.Path.Combine(s.Server.DataFolder, "files", "brochure.pdf"));
                SignIn(s);
                var screen = s.Run("child categoryListView 0 0", "tap CP brochure");
                Assert.Contains("Dialog NofilePopUp", screen);
                Assert.Contains("\"This file is not available yet. Please try again later.\"", screen);
                // Dismissing the dialog returns to the same product page.
                screen = s.Run("tap no_file_available_btn_ok");
                Assert.DoesNotContain("Dialog", screen);
                Assert.Contains("#welcome_text \"CP-10\"", screen);
            }
        }

        [Fact]
        public void ALargeThumbnailIsDecodedAtAFractionOfItsSize()
        {
            using (var s = new AppSession(tablet: true))
            {
                // A 2500 by 2500 PNG serves as the brochure's thumbnail.
                using (var large = new SkiaSharp.SKBitmap(2500, 2500))
                using (var png = large.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                    File.WriteAllBytes(System.IO.Path.Combine(s.Server.DataFolder, "files", "large.png"), png.ToArray());
                Catalogue(s, seed => Thing(seed, "d-cp10")["attachments"]["thumbnail"] = "large.png");
                SignIn(s);
                // The tablet asks for 1200 by 1080 pixels at most, so every other pixel of each side is enough.
                var screen = s.Run("wait", "child categoryListView 0 0", "wait");
                // 2500 / 2 = 1250 still covers 1200 by 1080, whereas 2500 / 4 = 625 would not, so
                // the factor is 2.
                Assert.Contains("#MediaThumbContent src=bitmap 1250x1250\n" + new string(' ', 16) + "TypefaceTextView #MediaThumbTitle \"CP brochure\"", screen);
            }
        }

        [Fact]
        public void AGalleryWhoseFirstImageCannotBeDownloadedShowsWithoutAThumbnail()
        {
            using (var s = new AppSession())
            {
                // The gallery's first image points at a file the server lacks; the tile keeps its
                // title and hides the image.
                Catalogue(s, seed => Thing(seed, "i-1")["attachments"]["file"] = "lost.png");
                SignIn(s);
                var screen = s.Run("wait", "child categoryListView 0 0", "wait");
                Assert.Contains("ImageView #MediaThumbContent (invisible)\n" + new string(' ', 16) + "TypefaceTextView #MediaThumbTitle \"Photos\"", screen);
            }
        }

        [Fact]
        public async Task ThumbsTheGridRecyclesShowOnlyTheirNewItem()
        {
            using (var s = new AppSession())
            {
                // CP-10's media: the brochure (its own thumbnail), the BV data sheet (not shareable), the photos, the website.
                var files = System.IO.Path.Combine(s.Server.DataFolder, "files");
                // The late thumbnail is a copy of the product image, so its size (64x48) is known.
                File.Copy(System.IO.Path.Combine(files, "product.png"), System.IO.Path.Combine(files, "late.png"));
                Catalogue(s, seed =>
                {
                    ((JArray)Thing(seed, "p-cp10")["children"]).Insert(1, "d-bv50");
                    Thing(seed, "d-cp10")["attachments"]["thumbnail"] = "late.png";
                });
                SignIn(s);
                s.Run("wait");
                // The brochure's thumbnail is gone from the phone, and comes again only when the server releases it.
                File.Delete((await SalesAppApplication.AppData.Downloads.Get(SalesAppApplication.UserData.Get<Document>("d-cp10").ThumbnailUrl)).Path);
                s.Server.HeldFiles.Add("late.png");
                // A short limit lets the product page open without waiting for the held file.
                s.Engine.WaitLimit = TimeSpan.FromSeconds(3);
                s.Run("child categoryListView 0 0");
                var grid = (Android.Widget.GridView)s.Engine.FindView("productMediaGridView");
                var adapter = (SalesApp.Droid.Adapters.MediaThumbAdapter.MediaThumbAdapter)grid.Adapter;
                // Positions 0 and 1 are the brochure and the data sheet before rebinding.
                Android.Views.View brochureRow = grid.GetChildAt(0), sheetRow = grid.GetChildAt(1);
                int badgeRefreshes = 0;
                // As on a scroll, the grid binds the sheet's tile to the brochure and the brochure's tile to the photos.
                s.OnUi(() =>
                {
                    // Counts RefreshBadge events to prove that one tap refreshes once.
                    adapter.RefreshBadge += (sender, position) => badgeRefreshes++;
                    // Rebinding swaps the tiles' items, as recycling on a scroll would.
                    adapter.GetView(0, sheetRow, grid);
                    adapter.GetView(2, brochureRow, grid);
                });
                s.Server.Release("late.png");
                // A longer limit lets the released thumbnail finish downloading.
                s.Engine.WaitLimit = TimeSpan.FromSeconds(30);
                s.Run("wait");
                string Image(Android.Views.View row)
                {
                    var bitmap = ((Android.Graphics.Drawables.BitmapDrawable)row.FindViewById<Android.Widget.ImageView>(Resource.Id.MediaThumbContent).Drawable).Bitmap;
                    return bitmap.Width + "x" + bitmap.Height;
                }
                // The recycled brochure tile shows the photos' image (48x32), not the late
                // brochure thumbnail. The thumbnail lands only on the tile now bound to the
                // brochure (64x48).
                Assert.Equal("48x32", Image(brochureRow));
                Assert.Equal("64x48", Image(sheetRow));
                // The sheet's tile now holds the shareable brochure, so its toggle is visible.
                Assert.Equal(Android.Views.ViewStates.Visible, sheetRow.FindViewById(Resource.Id.MediaThumbToggleButton).Visibility);
                // One tap on the brochure's toggle selects it and refreshes the badge once.
                s.Run("tap MediaThumbToggleButton");
                Assert.Equal(new[] { "d-cp10" }, SalesAppApplication.UserData.DocumentRequest.SelectedDocuments);
                Assert.Equal(1, badgeRefreshes);
            }
        }
    }
}
