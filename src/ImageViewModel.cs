using System.Windows.Media.Imaging;

namespace SpriteSheetsCreator {
    /// <summary>
    /// One frame of the sprite sheet, as shown in the list and the preview.
    /// </summary>
    public class ImageViewModel {

        public ImageViewModel(BitmapSource imageBitmap) {
            this.ImageBitmap = imageBitmap;
        }

        public BitmapSource ImageBitmap { get; }
    }
}
