using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SpriteSheetsCreator {
    /// <summary>
    /// Loading of frames, saving of the sprite sheet, and the settings kept between runs.
    /// </summary>
    public static class SettingsIO {

        // %APPDATA%\SpriteSheetsCreator\settings.txt: the speed on the first line, autoreverse
        // (True/False) on the second.
        private static string settingsFilename = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SpriteSheetsCreator", "settings.txt");

        public static void loadImagesFromFilenames(string[] filenames) {
            // The same test as the window's DragEnter: only the ending counts, in any case.
            foreach (string filename in filenames.Where(name => name.ToLower().EndsWith("png"))) {
                var bitmap = new BitmapImage();
                using (var stream = File.OpenRead(filename)) {
                    bitmap.BeginInit();
                    // OnLoad decodes the whole image in EndInit, so the file can be closed right
                    // after and is not kept locked.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                }
                App.ViewModel.ImagesList.Add(new ImageViewModel(bitmap));
            }
        }

        public static void saveImageResult(string filename) {
            // Every frame as 32-bit BGRA, so that its pixels can be copied into the sheet as
            // they are.
            var frames = App.ViewModel.ImagesList
                .Select(image => new FormatConvertedBitmap(image.ImageBitmap, PixelFormats.Bgra32, null, 0))
                .ToList();
            if (frames.Count <= 0) return;

            // One row of cells, each as wide as the widest frame and as tall as the tallest.
            int cellWidth = frames.Max(frame => frame.PixelWidth);
            int cellHeight = frames.Max(frame => frame.PixelHeight);
            // A new WriteableBitmap is all zeros, which is transparent in BGRA.
            var sheet = new WriteableBitmap(cellWidth * frames.Count, cellHeight, 96, 96, PixelFormats.Bgra32, null);

            for (int i = 0; i < frames.Count; i++) {
                var frame = frames[i];
                int stride = frame.PixelWidth * 4;
                byte[] pixels = new byte[stride * frame.PixelHeight];
                frame.CopyPixels(pixels, stride, 0);
                // Pixel for pixel into the top-left of cell i, whatever DPI the frame carries.
                sheet.WritePixels(new Int32Rect(i * cellWidth, 0, frame.PixelWidth, frame.PixelHeight), pixels, stride, 0);
            }

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(sheet));
            using (var stream = new FileStream(filename, FileMode.Create)) {
                encoder.Save(stream);
            }
        }

        public static void saveGuiParams() {
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFilename));
            File.WriteAllLines(settingsFilename, new[] {
                App.ViewModel.GuiAnimationSpeed.ToString(),
                App.ViewModel.AutoreverseAnim.ToString()
            });
        }

        public static void loadGuiParams() {
            if (!File.Exists(settingsFilename)) return;

            string[] lines = File.ReadAllLines(settingsFilename);
            // A missing line gives null, which parses as neither, so the default stays.
            App.ViewModel.GuiAnimationSpeed = lines.ElementAtOrDefault(0).toInteger(App.ViewModel.GuiAnimationSpeed);
            bool autoreverseAnim;
            if (bool.TryParse(lines.ElementAtOrDefault(1), out autoreverseAnim)) {
                App.ViewModel.AutoreverseAnim = autoreverseAnim;
            }
        }
    }
}
