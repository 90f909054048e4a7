using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace SpriteSheetsCreator {
    /// <summary>
    /// State of the main window: the frames and the settings that its controls are bound to.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged {

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public ObservableCollection<ImageViewModel> ImagesList { get; } = new ObservableCollection<ImageViewModel>();

        private int guiAnimationSpeed = 33;
        private string guiAnimationSpeedStr = "33";

        // Bound to the slider; setting it (slider, Defaults, loaded settings) also rewrites the
        // text box.
        public int GuiAnimationSpeed {
            get { return this.guiAnimationSpeed; }
            set {
                this.guiAnimationSpeed = value;
                this.guiAnimationSpeedStr = value.ToString();
                OnPropertyChanged("GuiAnimationSpeed");
                OnPropertyChanged("GuiAnimationSpeedStr");
            }
        }

        // Bound to the text box. The text is kept as typed; only a text that parses moves the
        // slider, otherwise the speed stays as it was.
        public string GuiAnimationSpeedStr {
            get { return this.guiAnimationSpeedStr; }
            set {
                this.guiAnimationSpeedStr = value;
                this.guiAnimationSpeed = value.toInteger(this.guiAnimationSpeed);
                OnPropertyChanged("GuiAnimationSpeed");
            }
        }

        private bool autoreverseAnim = false;

        public bool AutoreverseAnim {
            get { return this.autoreverseAnim; }
            set {
                this.autoreverseAnim = value;
                OnPropertyChanged("AutoreverseAnim");
            }
        }

        private Stretch previewStretchStyle = Stretch.Fill;

        // Bound to the preview image's Stretch.
        public Stretch PreviewStretchStyle {
            get { return this.previewStretchStyle; }
            set {
                this.previewStretchStyle = value;
                OnPropertyChanged("PreviewStretchStyle");
                OnPropertyChanged("PreviewStretchStyleStr");
            }
        }

        // Bound to the combo box, whose items are the names of the Stretch values.
        public string PreviewStretchStyleStr {
            get { return this.previewStretchStyle.ToString(); }
            set { this.PreviewStretchStyle = (Stretch)Enum.Parse(typeof(Stretch), value); }
        }
    }
}
