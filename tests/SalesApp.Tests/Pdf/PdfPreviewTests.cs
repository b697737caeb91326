/*
 * Three xUnit tests run a PDF preview activity inside a HostEngine, check two PDF library
 * failures, and round-trip a QR code through the barcode scanner. Each test first calls
 * TestHome.Fresh, which points HOME at a new folder. The preview test also resets
 * PreviewActivity's static path and counters before starting the engine, because those statics
 * live across tests. The scanner test encodes a QR code to PNG with ZXing and SkiaSharp, then
 * hands the file to the scanner through Device.NextScanFile.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Host;
using Galnolio.PDFRenderer;
using PdfRendererExample;
using SkiaSharp;
using Xunit;
using ZXing;
using ZXing.Mobile;

namespace SalesApp.Tests.Pdf
{
    /// <summary>The PDF library's example path on the Android stand-in, and the barcode scanner stand-in.</summary>
    public class PdfPreviewTests
    {
        /// <summary>
        /// The brochure is read from the test output folder, under BackendSeed/files.
        /// </summary>
        static readonly string Brochure = Path.Combine(AppContext.BaseDirectory, "BackendSeed", "files", "brochure.pdf");

        [Fact]
        public void PreviewShowsOnePageViewPerPageAndRaisesItsEvents()
        {
            TestHome.Fresh();
            PreviewActivity.PdfPath = Brochure;
            // The chained assignment sets both counters to 0, so counts from an earlier run cannot
            // carry over.
            PreviewActivity.Started = PreviewActivity.Finished = 0;
            using (var engine = new HostEngine(typeof(PreviewActivity).Assembly, false, null))
            {
                Assert.True(engine.Start());
                string screen = engine.Run("screen");
                Assert.Empty(engine.Errors);
                // Counts screen lines whose trimmed text starts with MuPDFPageView; the two-page
                // brochure must give exactly two, matching the two page labels.
                Assert.Equal(2, screen.Split('\n').Count(l => l.Trim().StartsWith("MuPDFPageView")));
                Assert.Contains("TextView \"Page 1 of 2\"", screen);
                Assert.Contains("TextView \"Page 2 of 2\"", screen);
                // Both counters must reach 2, the same as the number of page views.
                Assert.Equal(2, PreviewActivity.Started);
                Assert.Equal(2, PreviewActivity.Finished);
            }
        }

        [Fact]
        public void PreviewThrowsWithoutInitialisationAndLoaderRejectsOtherFiles()
        {
            TestHome.Fresh();
            // With LibraryPath cleared, constructing a PDFPreview must throw; Assert.Throws
            // matches the exact type, so a subclass of Exception would fail here.
            PDFInitializer.LibraryPath = null;
            Assert.Throws<Exception>(() => new PDFPreview(new Android.App.Activity(), Brochure));
            // Handing the loader a PDF instead of a library must raise Java.Lang.RuntimeException.
            Assert.Throws<Java.Lang.RuntimeException>(() => Galnolio.Pdfrenderer.LibraryLoader.TryLoadLibrary(Brochure));
        }

        [Fact]
        public async Task ScannerDecodesTheQrCodeTheHostGave()
        {
            // Raw 200 by 200 QR pixel data for the text that the last scan must return.
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new ZXing.Common.EncodingOptions { Width = 200, Height = 200 } }.Write("SKU-4711");
            string file = Path.Combine(TestHome.Fresh(), "qr.png");
            using (var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888)))
            {
                // Copies the writer's raw bytes straight into the bitmap buffer, so their length
                // must fit width times height at four bytes per pixel.
                System.Runtime.InteropServices.Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
                using (var stream = File.Create(file))
                    bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
            }
            var scanner = new MobileBarcodeScanner(new Application()) { UseCustomOverlay = false };
            Device.NextScanFile = file;
            // A scan limited to AZTEC must return null for this QR image.
            Assert.Null(await scanner.Scan(new MobileBarcodeScanningOptions { PossibleFormats = { BarcodeFormat.AZTEC } }));
            // A scan with default options must also return null here.
            Assert.Null(await scanner.Scan(MobileBarcodeScanningOptions.Default));
            // The file is assigned again before the scan that must decode it.
            Device.NextScanFile = file;
            // Only QR_CODE is allowed, with AutoRotate; the text and format must match what was
            // encoded.
            ZXing.Result result = await scanner.Scan(new MobileBarcodeScanningOptions { PossibleFormats = { BarcodeFormat.QR_CODE }, AutoRotate = true });
            Assert.Equal("SKU-4711", result.Text);
            Assert.Equal(BarcodeFormat.QR_CODE, result.BarcodeFormat);
        }
    }
}
