/*
 * Main window of a WPF tool that collects PNG frames in the shared App.ViewModel.ImagesList,
 * previews and animates them, and passes file paths to SettingsIO for loading and saving. The
 * constructor makes App.ViewModel the data context, sets two-way bindings for animation speed,
 * autoreverse and stretch style, and subscribes to the list's CollectionChanged event so the
 * preview width and the drop hint follow the list. Images arrive by drag-and-drop or an open
 * dialog, and buttons reorder or remove them by editing ImagesList directly. Playback is a
 * DispatcherTimer whose tick handler walks currentAnimIndex forward and, with autoreverse on, back
 * again. GUI parameters are saved when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace SpriteSheetsCreator {
    /// <summary>
    /// Interakční logika pro MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {

        /// <summary>
        /// Playback timer. It stays null until the first Play click, and each Play click replaces
        /// it after stopping the previous one.
        /// </summary>
        private DispatcherTimer delayedTimer;

        public MainWindow() {
            // Must run first, because the named controls used by the bindings below exist only
            // after it.
            InitializeComponent();
            // promote objektu 'ViewModel' je potřeba propojit se s
            // hlavním oknem 'MainWindow' - konkrétně nastavit jeho vlastost 'DataContext' (datový kontext)
            this.DataContext = App.ViewModel;

            // Nastaveni zdroje dat pro ListBox, ktere dovoli zobrazeni prvku v gui pokud jsou naplneny:
            fromImagesListBox.ItemsSource = App.ViewModel.ImagesList;

            // Z nejakeho duvodu se 'DataBindings' (propojovani logiky a GUI) ve WPF nerozpoznaly a bylo je nutno
            // nastavit rucne.
            // wpf gui -> view model
            var bindingTextbox = new System.Windows.Data.Binding();
            bindingTextbox.Source = App.ViewModel;
            bindingTextbox.Path = new System.Windows.PropertyPath("GuiAnimationSpeedStr");
            bindingTextbox.Mode = System.Windows.Data.BindingMode.TwoWay;
            // With the PropertyChanged trigger each keystroke reaches the view model at once,
            // instead of only when the text box loses focus, which is the TextBox default.
            bindingTextbox.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            System.Windows.Data.BindingOperations.SetBinding(this.animSpeedTextBox, TextBox.TextProperty, bindingTextbox);

            // wpf gui -> view model
            var bindingSlider = new System.Windows.Data.Binding();
            bindingSlider.Source = App.ViewModel;
            bindingSlider.Path = new System.Windows.PropertyPath("GuiAnimationSpeed");
            bindingSlider.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingSlider.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            System.Windows.Data.BindingOperations.SetBinding(this.animSpeedSlider, Slider.ValueProperty, bindingSlider);

            // wpf gui -> view model
            var bindingCheckAutoReverseAnim = new System.Windows.Data.Binding();
            bindingCheckAutoReverseAnim.Source = App.ViewModel;
            bindingCheckAutoReverseAnim.Path = new System.Windows.PropertyPath("AutoreverseAnim");
            bindingCheckAutoReverseAnim.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingCheckAutoReverseAnim.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            System.Windows.Data.BindingOperations.SetBinding(this.autoReverseCheckBox, CheckBox.IsCheckedProperty, bindingCheckAutoReverseAnim);

            // wpf gui -> view model
            var bindingComboBoxStretchStyle = new System.Windows.Data.Binding();
            bindingComboBoxStretchStyle.Source = App.ViewModel;
            bindingComboBoxStretchStyle.Path = new System.Windows.PropertyPath("PreviewStretchStyleStr");
            bindingComboBoxStretchStyle.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingComboBoxStretchStyle.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            System.Windows.Data.BindingOperations.SetBinding(this.imagePreviewStretchStyle, ComboBox.SelectedValueProperty, bindingComboBoxStretchStyle);
            // wpf gui -> view model
            var bindingImageStretchStyle = new System.Windows.Data.Binding();
            bindingImageStretchStyle.Source = App.ViewModel;
            bindingImageStretchStyle.Path = new System.Windows.PropertyPath("PreviewStretchStyle");
            bindingImageStretchStyle.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingImageStretchStyle.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            // The combo box is bound to the string form PreviewStretchStyleStr, while the Image
            // itself is bound to PreviewStretchStyle.
            System.Windows.Data.BindingOperations.SetBinding(this.imagePreview, Image.StretchProperty, bindingImageStretchStyle);

            // Nastaveni vyberu pro comboBox - musi byt po vytvoreni bindingu k najiti promene (napr. ComboBox.SelectedValueProperty)
            this.imagePreviewStretchStyle.SelectedIndex = 1;

            // rucni nacetli "changed" evenetu
            // pro dynamicke update prave zobrazeneho seznamu ikon
            App.ViewModel.ImagesList.CollectionChanged += ImagesList_CollectionChanged; // zajisti dynamicke update seznamu ikon
            // Runs the handler once by hand so the initial width and drop hint match the list;
            // passing nulls works because the handler never reads sender or e.
            this.ImagesList_CollectionChanged(null, null);

        }

        /// <summary>
        /// The width is reset to 0 before the loop so that it can also shrink after a wide image is
        /// removed. For bitmaps 64, 128 and 96 wide the result is 128; an empty list gives 0 and
        /// shows the drop hint.
        /// </summary>
        private void ImagesList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            this.imagePreviewScroller.Width = 0;
            foreach (var bitmap in App.ViewModel.ImagesList) {
                this.imagePreviewScroller.Width = Math.Max(bitmap.ImageBitmap.Width, this.imagePreviewScroller.Width);
            }

            dropFilesThereBorder.Visibility = (App.ViewModel.ImagesList.Count <= 0) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A null selection, as after the list is cleared, is ignored, so the last previewed bitmap
        /// stays on screen.
        /// </summary>
        private void fromImagesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (this.fromImagesListBox.SelectedItem == null) return;
            this.imagePreview.Source = ((ImageViewModel)this.fromImagesListBox.SelectedItem).ImageBitmap;
        }

        private void fromImagesListBox_DragEnter(object sender, DragEventArgs e) {
            Boolean dataValid = false;

            // The drop is accepted if any one name ends in "png" in any letter case, so a single
            // PNG among other files is enough.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {

                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string filename in filenames) {
                    if (filename.ToLower().EndsWith("png")) {
                        dataValid = true;
                    }
                }
            }

            this.fromImagesListBox.Background = dataValid ? Brushes.LightGreen : Brushes.MistyRose;
            // Copy lets the drop proceed; None refuses it. The background colour gives the same
            // answer visually, and DragLeave or Drop resets it.
            e.Effects = (dataValid ? DragDropEffects.Copy : DragDropEffects.None);
            e.Handled = true;
        }

        private void fromImagesListBox_DragLeave(object sender, DragEventArgs e) {
            this.fromImagesListBox.Background = Brushes.White;
        }

        private void fromImagesListBox_Drop(object sender, DragEventArgs e) {
            // Every dropped file name is passed to SettingsIO, including names that did not end in
            // "png".
            SettingsIO.loadImagesFromFilenames((string[])e.Data.GetData(DataFormats.FileDrop));

            this.fromImagesListBox.Background = Brushes.White;
        }

        /// <summary>
        /// Playback state lives on the window and is not reset by Play, so a new Play resumes from
        /// the last index. Only the direction is reset.
        /// </summary>
        private int currentAnimIndex = 0;
        private bool reversedAnimation = false;

        private void PlayButton_Click(object sender, RoutedEventArgs e) {
            if (App.ViewModel.ImagesList.Count <= 0) return;

            if (delayedTimer != null && delayedTimer.IsEnabled) {
                delayedTimer.Stop();
            }

            delayedTimer = new DispatcherTimer();
            // The interval comes from the text box text, not from the bound property, converted by
            // the toInteger extension with 0 as its argument.
            delayedTimer.Interval = TimeSpan.FromMilliseconds(this.animSpeedTextBox.Text.toInteger(0));
            reversedAnimation = false;
            delayedTimer.Tick += (sender_, e_) => {
                if (App.ViewModel.ImagesList.Count <= 0) return;
                // Clamps the index to 0 if the list has shrunk since the last tick. This also
                // catches a -1 left by autoreverse on a one-frame list.
                if (currentAnimIndex < 0 || currentAnimIndex >= App.ViewModel.ImagesList.Count) currentAnimIndex = 0;

                this.imagePreview.Source = App.ViewModel.ImagesList[currentAnimIndex].ImageBitmap;

                // Without autoreverse three frames play 0,1,2,0,1,2. With it the index bounces off
                // both ends, 3 becoming 1 and -1 becoming 1, so the order is 0,1,2,1,0,1,2 and the
                // end frames are not shown twice in a row.
                if (!reversedAnimation) {

                    currentAnimIndex++;
                    if (currentAnimIndex >= App.ViewModel.ImagesList.Count) {
                        if (!App.ViewModel.AutoreverseAnim) {
                            currentAnimIndex = 0;
                        } else {
                            reversedAnimation = true;
                            this.currentAnimIndex -= 2;
                        }
                    }

                } else {

                    currentAnimIndex--;
                    if (currentAnimIndex < 0) {
                        reversedAnimation = false;
                        this.currentAnimIndex += 2;
                    }

                }
            };
            delayedTimer.Start();
        }

        /// <summary>
        /// Stopping keeps the frame on screen and the index, so Play continues where it stopped.
        /// </summary>
        private void StopButton_Click(object sender, RoutedEventArgs e) {
            if (delayedTimer != null && delayedTimer.IsEnabled) {
                delayedTimer.Stop();
            }
        }

        private void OpenFileButton_Click(object sender, RoutedEventArgs e) {
            // Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.Filter = "PNG images|*.png|All Files|*.*";
            // FilterIndex is 1-based, so the PNG filter is preselected.
            dlg.FilterIndex = 1;
            // With multiselect on, FileNames holds every chosen path and all of them are passed on
            // together.
            dlg.Multiselect = true;
            
            // Display OpenFileDialog by calling ShowDialog method 
            bool? result = dlg.ShowDialog();

            // Load the selected images 
            if (result == true) {
                SettingsIO.loadImagesFromFilenames(dlg.FileNames);
            }
        }

        private void RemoveItemsButton_Click(object sender, RoutedEventArgs e) {
            // Only Control held alone clears the whole list. Control together with Shift, for
            // example, falls through to removing the selection.
            if (Keyboard.Modifiers == ModifierKeys.Control) {
                App.ViewModel.ImagesList.Clear();
            } else {
                if (this.fromImagesListBox.SelectedIndex < 0) return; // nothig selected

                // The index is saved before the list is rebuilt. It is later clamped to the new
                // count: removing index 4 of 5 items selects index 3, and removing everything
                // gives -1, meaning no selection.
                int selectedIndex= this.fromImagesListBox.SelectedIndex;
                // The selected items are copied out first, because clearing ImagesList also
                // empties the ListBox selection.
                List<ImageViewModel> itemsToRemove = this.fromImagesListBox.SelectedItems.Cast<ImageViewModel>().ToList();
                // vytvoreni kopie seznamu v pameti
                List<ImageViewModel> imagesListCopy = App.ViewModel.ImagesList.ToList();
                // vymazani puvodniho seznamu
                App.ViewModel.ImagesList.Clear();

                // v cyklu se prida kopie bez mazanych prvku
                foreach (var item in imagesListCopy) {
                    // Re-adding the items one by one raises CollectionChanged for each, so the
                    // preview width is recomputed every time.
                    if (!itemsToRemove.Contains(item)) App.ViewModel.ImagesList.Add(item);
                }

                // zruseni selekce a prenastaveni aktivniho prvku
                this.fromImagesListBox.SelectedIndex = Math.Min(App.ViewModel.ImagesList.Count - 1, selectedIndex);
                this.fromImagesListBox.Focus();
            }
        }

        /// <summary>
        /// Returns for -1, nothing selected, and for 0, already at the top. Otherwise the item is
        /// removed and reinserted one place up: index 2 moves to 1 and the selection follows it.
        /// </summary>
        private void MoveUpButton_Click(object sender, RoutedEventArgs e) {
            if (this.fromImagesListBox.SelectedIndex <= 0) return; // nic neni vybrano nebo je to na prvni uroven zanoreni

            int selectedIndex = this.fromImagesListBox.SelectedIndex;
            ImageViewModel itemToMoveUp = App.ViewModel.ImagesList.ElementAt(this.fromImagesListBox.SelectedIndex);
            App.ViewModel.ImagesList.RemoveAt(this.fromImagesListBox.SelectedIndex);
            App.ViewModel.ImagesList.Insert(selectedIndex - 1, itemToMoveUp);
            // Removing the item dropped its selection, so the selection is set again on its new
            // position.
            this.fromImagesListBox.SelectedIndex = selectedIndex - 1;
            this.fromImagesListBox.Focus();
        }

        private void MoveDownButton_Click(object sender, RoutedEventArgs e) {
            // The upper bound keeps the last item in place. For any lower index i, inserting at
            // i+1 into the shortened list is still valid: with 4 items, index 2 is reinserted at
            // 3, the end of the 3-item list.
            if ((this.fromImagesListBox.SelectedIndex < 0) || (this.fromImagesListBox.SelectedIndex >= App.ViewModel.ImagesList.Count - 1)) return; // nic neni vybrano

            int selectedIndex = this.fromImagesListBox.SelectedIndex;
            ImageViewModel itemToMoveDown = App.ViewModel.ImagesList.ElementAt(this.fromImagesListBox.SelectedIndex);
            App.ViewModel.ImagesList.RemoveAt(this.fromImagesListBox.SelectedIndex);
            App.ViewModel.ImagesList.Insert(selectedIndex + 1, itemToMoveDown);
            this.fromImagesListBox.SelectedIndex = selectedIndex + 1;
            this.fromImagesListBox.Focus();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e) {
            // Configure save file dialog box 
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // This extension is added when the user types a name without one.
            dlg.DefaultExt = ".png"; // Default file extension 
            dlg.Filter = "PNG images|*.png|All Files|*.*"; // Filter files by extension 

            // Show save file dialog box 
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results 
            if (result == true) {
                // Save document 
                SettingsIO.saveImageResult(dlg.FileName);
            }

        }

        /// <summary>
        /// Saves the settings on every close. The close itself is never cancelled here.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            SettingsIO.saveGuiParams();
        }

        /// <summary>
        /// Resets only the speed to 33 and turns autoreverse off, both written to the view model.
        /// The stretch style and the image list are left as they are.
        /// </summary>
        private void DefaultSettingsButton_Click(object sender, RoutedEventArgs e) {
            App.ViewModel.GuiAnimationSpeed = 33;
            App.ViewModel.AutoreverseAnim = false;
        }
    }
}
