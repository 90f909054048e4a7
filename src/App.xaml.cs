using System.Windows;

namespace SpriteSheetsCreator {
    public partial class App : Application {

        // The one view model that the main window binds to and SettingsIO reads and fills.
        public static MainViewModel ViewModel { get; } = new MainViewModel();

        protected override void OnStartup(StartupEventArgs e) {
            // Runs before StartupUri opens MainWindow, so the window's bindings start from the
            // saved settings.
            SettingsIO.loadGuiParams();
            base.OnStartup(e);
        }
    }
}
