// Example: shows a PDF in the PDF renderer library's PDFPreview inside a bare activity on the Android stand-in, and prints its pages.
using System;
using System.IO;
using Android.App;
using Android.Host;
using Android.OS;
using Galnolio.PDFRenderer;

namespace PdfRendererExample
{
    [Activity(MainLauncher = true)]
    public class PreviewActivity : Activity
    {
        public static string PdfPath;
        public static int Started, Finished;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            PDFInitializer.Initialize(this);
            var preview = new PDFPreview(this, PdfPath);
            preview.OnRenderingStarted += () => Started++;
            preview.OnRenderingFinished += () => Finished++;
            SetContentView(preview);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            PreviewActivity.PdfPath = Path.GetFullPath(args.Length > 0 ? args[0] : "stubs/Backend/data/files/brochure.pdf");
            using (var engine = new HostEngine(typeof(Program).Assembly, false, Console.Out))
            {
                engine.Start();
                engine.Run("screen");
                Console.WriteLine("rendering started " + PreviewActivity.Started + " times, finished " + PreviewActivity.Finished + " times");
                return engine.Errors.Count == 0 ? 0 : 1;
            }
        }
    }
}
