using System;
using System.IO;
using System.Linq;
using Android.Views;
using Newtonsoft.Json.Linq;
using SalesApp.Tests.AppJobs;
using Xunit;

namespace SalesApp.Tests.Preview
{
	/// <summary>
	/// Media opened from a product's screen: the PDF in the reader's language, an image document,
	/// a gallery, and the "no file" popup for a file that is not downloaded.
	/// </summary>
	public class MediaPreviewTests
	{
		// Opens CP-10, the first product of the first category, and taps its media item.
		static string OpenMedia(AppSession s, int item)
		{
			s.Run("child categoryListView 0 0", "wait");
			return s.Run("item productMediaGridView " + item, "wait");
		}

		// The server is restarted on its own address with an edited seed, before anyone signs in.
		static void Reseed(AppSession s, Action<JObject> edit)
		{
			s.Server.Stop();
			var file = Path.Combine(s.Server.DataFolder, "seed.json");
			var seed = JObject.Parse(File.ReadAllText(file));
			edit(seed);
			File.WriteAllText(file, seed.ToString());
			s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
		}

		static JObject Thing(JObject seed, string id)
		{
			return seed["things"].Cast<JObject>().Single(t => (string)t["id"] == id);
		}

		[Fact]
		public void DownloadedPdfOpensInTheReadersLanguageWithItsPageCountAndBackReleasesIt()
		{
			using (var s = new AppSession())
			{
				// Bob reads Dutch; the Dutch variant of the brochure has three pages.
				File.WriteAllText(Path.Combine(s.Server.DataFolder, "files", "brochure-nl.pdf"), "%PDF-1.4\n1 0 obj << /Type /Pages /Kids [2 0 R 3 0 R 4 0 R] /Count 3 >> endobj\n"
					+ "2 0 obj << /Type /Page /Parent 1 0 R >> endobj\n3 0 obj << /Type /Page /Parent 1 0 R >> endobj\n4 0 obj << /Type /Page /Parent 1 0 R >> endobj\n%%EOF\n");
				Reseed(s, seed => Thing(seed, "d-cp10-nl")["attachments"]["file"] = "brochure-nl.pdf");
				s.Discover("bob@example.com");
				s.Run("wait");
				var screen = OpenMedia(s, 0);
				Assert.StartsWith("Activity MediaPreviewActivity", screen);
				Assert.Matches("ImageView #MediaPrieviewCopilotLogo src=\\w+", screen);
				Assert.Equal(3, screen.Split('\n').Count(l => l.Trim().StartsWith("MuPDFPageView")));
				Assert.Contains("MuPDFPageView [selected]\n            TextView \"Page 1 of 3\"", screen);
				Assert.Contains("TextView \"Page 3 of 3\"", screen);

				var preview = (ViewGroup)((ViewGroup)s.Engine.FindView("MediaPreviewContent")).GetChildAt(0);
				screen = s.Run("back", "wait");
				Assert.StartsWith("Activity HomeActivity", screen);
				Assert.Contains("#welcome_text \"CP-10\"", screen);
				Assert.Equal(0, preview.ChildCount);
			}
		}

		[Fact]
		public void GalleryShowsItsImagesInOrderAndAnImageDocumentShowsAsAnImage()
		{
			using (var s = new AppSession(tablet: true))
			{
				Reseed(s, seed =>
				{
					((JArray)seed["things"]).Add(JObject.Parse("{ id: 'd-photo', kind: 'Document', attachments: { file: 'product.png', thumbnail: 'thumb.png' }, meta: { name: 'Photo', mime: 'image/png', languages: ['en'] } }"));
					((JArray)Thing(seed, "p-cp10")["children"]).Add("d-photo");
				});
				s.Discover("anna@example.com");
				s.Password("secret");
				var screen = OpenMedia(s, 1);
				Assert.StartsWith("Activity MediaPreviewActivity", screen);
				var shown = screen.Split('\n').Where(l => l.Contains("ImageView #GalleryItem")).Select(l => ShownFile(l)).ToArray();
				Assert.Equal(new[] { "gallery1.png", "gallery2.png" }, shown.Select(f => SeedFileLike(s, f)));

				s.Run("back", "wait");
				screen = s.Run("item productMediaGridView 3", "wait");
				shown = screen.Split('\n').Where(l => l.Contains("ImageView #GalleryItem")).Select(l => ShownFile(l)).ToArray();
				Assert.Equal(new[] { "product.png" }, shown.Select(f => SeedFileLike(s, f)));
			}
		}

		// The downloaded file an image view shows ("src=<name>").
		static string ShownFile(string line)
		{
			var name = line.Substring(line.IndexOf("src=") + 4).Trim();
			return Directory.GetFiles(Environment.GetEnvironmentVariable("HOME"), name, SearchOption.AllDirectories).Single();
		}

		// The server's file with the same content.
		static string SeedFileLike(AppSession s, string file)
		{
			var bytes = File.ReadAllBytes(file);
			return Path.GetFileName(Directory.GetFiles(Path.Combine(s.Server.DataFolder, "files")).Single(f => File.ReadAllBytes(f).SequenceEqual(bytes)));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DocumentNotDownloadedShowsTheNoFilePopupWhoseOkClosesIt(bool tablet)
		{
			using (var s = new AppSession(tablet))
			{
				// The server lost the brochure, so the sync could not download it.
				File.Delete(Path.Combine(s.Server.DataFolder, "files", "brochure.pdf"));
				s.Discover("anna@example.com");
				s.Password("secret");
				var screen = OpenMedia(s, 0);
				Assert.StartsWith("Activity HomeActivity", screen);
				Assert.Contains("Dialog NofilePopUp", screen);
				Assert.Contains("TextView \"This file is not available yet. Please try again later.\"", screen);
				screen = s.Run("tap no_file_available_btn_ok");
				Assert.DoesNotContain("Dialog NofilePopUp", screen);
				Assert.Contains("#welcome_text \"CP-10\"", screen);
			}
		}
	}
}
