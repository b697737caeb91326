// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanner and MobileBarcodeScanningOptions: the camera frame is the file the host's scan command gave.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using SkiaSharp;
using ZXing.Common;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public static MobileBarcodeScanningOptions Default => new MobileBarcodeScanningOptions();

        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? AutoRotate { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public MobileBarcodeScanner(Context context) { }

        public bool UseCustomOverlay { get; set; }

        // Opens the camera on the frame the host was given (consumed) and decodes it; null when there is no frame or no code in it.
        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            var file = Device.NextScanFile;
            Device.NextScanFile = null;
            options ??= MobileBarcodeScanningOptions.Default;
            return Task.Run(() => file == null ? null : Decode(file, options));
        }

        static Result Decode(string file, MobileBarcodeScanningOptions options)
        {
            using var decoded = SKBitmap.Decode(file);
            if (decoded == null)
                return null;
            using var bitmap = decoded.Copy(SKColorType.Bgra8888);
            var pixels = new byte[bitmap.ByteCount];
            Marshal.Copy(bitmap.GetPixels(), pixels, 0, pixels.Length);
            var source = new RGBLuminanceSource(pixels, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
            var reader = new BarcodeReaderGeneric
            {
                AutoRotate = options.AutoRotate ?? false,
                Options = new DecodingOptions { TryHarder = true, PossibleFormats = options.PossibleFormats?.Count > 0 ? options.PossibleFormats : null },
            };
            return reader.Decode(source);
        }
    }
}
