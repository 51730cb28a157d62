/*
 * Binds fourteen WPF controls to the shared MainWindow.settings object. Moving a slider, editing a
 * text box or toggling a check box updates the stored value, calls AppendSettings on the given
 * window and copies the new number into the paired control. The constructor takes the controls and
 * loads the current settings into them. After that, ControllerChanged must be called with each
 * control that changed, and GetValue reads a text box's stored number back out of a Settings
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JustNewPlayer
{
    class SettingsControllers
    {
        public Slider widthController;
        public Slider heightController;
        public TextBox widthTextBox;
        public TextBox heightTextBox;
        public CheckBox backgroundColorController;
        public CheckBox topMostController;
        public CheckBox stretchController;
        public Slider positionXController;
        public Slider positionYController;
        public TextBox positionXTextBox;
        public TextBox positionYTextBox;
        public Slider soundController;
        public CheckBox muteController;
        public TextBox volumeBox;
        public bool isVisible = false;
        /// <summary>
        /// Expects this exact index order: 0–1 width/height sliders, 2 background box, 3–4
        /// width/height text boxes, 5–6 X/Y sliders, 7–8 X/Y text boxes, 9 topmost box, 10 stretch
        /// box, 11 volume slider, 12 mute box, 13 volume text box. A shorter array throws
        /// IndexOutOfRangeException. A control of the wrong type becomes null through as, and its
        /// first use below throws NullReferenceException.
        /// </summary>
        public SettingsControllers(Control[] controls)
        {
            this.widthController = controls[0] as Slider;
            this.heightController = controls[1] as Slider;
            this.backgroundColorController = controls[2] as CheckBox;
            this.widthTextBox = controls[3] as TextBox;
            this.heightTextBox = controls[4] as TextBox;
            this.positionXController = controls[5] as Slider;
            this.positionYController = controls[6] as Slider;
            this.positionXTextBox = controls[7] as TextBox;
            this.positionYTextBox = controls[8] as TextBox;
            this.topMostController = controls[9] as CheckBox;
            this.stretchController = controls[10] as CheckBox;
            this.soundController = controls[11] as Slider;
            this.muteController = controls[12] as CheckBox;
            this.volumeBox = controls[13] as TextBox;
            widthController.Minimum = 0;
            widthController.Maximum = SystemParameters.VirtualScreenWidth;
            widthController.Value = MainWindow.settings.width;
            heightController.Minimum = 0;
            heightController.Maximum = SystemParameters.VirtualScreenHeight;
            heightController.Value = MainWindow.settings.height;
            positionXController.Minimum = 0;
            // The X range ends at the screen width minus the window width, so the window's right
            // edge stays on the virtual screen; e.g. 1920 wide with width 800 gives 0–1120.
            positionXController.Maximum = SystemParameters.VirtualScreenWidth - MainWindow.settings.width;
            positionXController.Value = MainWindow.settings.leftMargin;
            positionYController.Minimum = 0;
            positionYController.Maximum = SystemParameters.VirtualScreenHeight - MainWindow.settings.height;
            positionYController.Value= MainWindow.settings.topMargin;
            backgroundColorController.IsChecked = MainWindow.settings.isBlack;
            topMostController.IsChecked = MainWindow.settings.isOnTop;
            stretchController.IsChecked = MainWindow.settings.isStretched;
            heightTextBox.Text = MainWindow.settings.height.ToString();
            widthTextBox.Text = MainWindow.settings.width.ToString();
            positionXTextBox.Text = MainWindow.settings.leftMargin.ToString();
            positionYTextBox.Text = MainWindow.settings.topMargin.ToString();
            // The volume box only displays the slider's value; ControllerChanged has no branch for
            // it.
            volumeBox.IsReadOnly = true;
            volumeBox.Text = MainWindow.settings.volume.ToString();
            // The mute box is inverted: checked means sound on, so isMute true leaves it
            // unchecked, and the mute branch below inverts it back.
            muteController.IsChecked = !MainWindow.settings.isMute;
            soundController.Value = MainWindow.settings.volume;
        }
        /// <summary>
        /// Matches by reference against the stored controls, so any other control falls through and
        /// changes nothing. Each branch writes one setting, calls AppendSettings on window, then
        /// updates the paired control.
        /// </summary>
        public void ControllerChanged(Control control, Window window)
        {
            if(control == this.widthController)
            {
                var currentSlider = (Slider)control;
                // Convert.ToInt16 rounds the double to the nearest integer with halves to even,
                // e.g. 800.5 becomes 800 and 801.5 becomes 802.
                MainWindow.settings.width = Convert.ToInt16(currentSlider.Value);
                // Width changes resize the X slider's range, keeping leftMargin plus width within
                // the screen width; height does the same for Y.
                this.positionXController.Maximum = SystemParameters.VirtualScreenWidth - MainWindow.settings.width;
                MainWindow.settings.AppendSettings(window);
                this.widthTextBox.Text = MainWindow.settings.width.ToString();
            }
            else if (control == this.heightController)
            {
                var currentSlider = (Slider)control;
                MainWindow.settings.height = Convert.ToInt16(currentSlider.Value);
                this.positionYController.Maximum = SystemParameters.VirtualScreenHeight - MainWindow.settings.height;
                MainWindow.settings.AppendSettings(window);
                this.heightTextBox.Text = MainWindow.settings.height.ToString();
            }
            else if (control == this.backgroundColorController)
            {
                var currentBox = (CheckBox)control;
                // Changes seen before the box is loaded, such as the constructor setting
                // IsChecked, are skipped and neither write settings nor call AppendSettings.
                if (currentBox.IsLoaded)
                {
                    // The cast assumes IsChecked is not null; a three-state box in its null state
                    // would throw InvalidOperationException.
                    MainWindow.settings.isBlack = (bool)currentBox.IsChecked;
                    MainWindow.settings.AppendSettings(window);
                }
            }
            else if (control == this.topMostController)
            {
                var currentBox = (CheckBox)control;
                if (currentBox.IsLoaded)
                {
                    MainWindow.settings.isOnTop = (bool)currentBox.IsChecked;
                    MainWindow.settings.AppendSettings(window);
                }
            }
            else if (control == this.stretchController)
            {
                var currentBox = (CheckBox)control;
                if(currentBox.IsLoaded)
                {
                    MainWindow.settings.isStretched = (bool)currentBox.IsChecked;
                    MainWindow.settings.AppendSettings(window);
                }
            }
            //On field changed
            else if(control == this.widthTextBox)
            {
                var currentBox = (TextBox)control;
                // Convert.ToInt16 throws FormatException for text that is not a whole number and
                // OverflowException outside −32768..32767, leaving the setting unchanged.
                MainWindow.settings.width = Convert.ToInt16(currentBox.Text);
                MainWindow.settings.AppendSettings(window);
                // WPF's Slider coerces Value into its Minimum..Maximum range, so a typed number
                // outside it shows as the nearest end of the slider.
                this.widthController.Value = Convert.ToDouble(currentBox.Text);
            }
            else if(control== this.heightTextBox)
            {
                var currentBox = (TextBox)control;
                MainWindow.settings.height = Convert.ToInt16(currentBox.Text);
                MainWindow.settings.AppendSettings(window);
                this.heightController.Value = Convert.ToDouble(currentBox.Text);
            }
            else if(control == this.positionXController)
            {
                var currentSlider = (Slider)control;
                MainWindow.settings.leftMargin = Convert.ToInt16(currentSlider.Value);
                MainWindow.settings.AppendSettings(window);
                this.positionXTextBox.Text = MainWindow.settings.leftMargin.ToString();
            }
            else if(control == this.positionYController)
            {
                var currentSlider = (Slider)control;
                MainWindow.settings.topMargin = Convert.ToInt16(currentSlider.Value);
                MainWindow.settings.AppendSettings(window);
                this.positionYTextBox.Text = MainWindow.settings.topMargin.ToString();
            }
            else if(control == this.positionXTextBox)
            {
                var currentBox = (TextBox)control;
                // Position edits leave the slider ranges alone; only width and height move the
                // position maxima.
                MainWindow.settings.leftMargin = Convert.ToInt16(currentBox.Text);
                MainWindow.settings.AppendSettings(window);
                this.positionXController.Value = Convert.ToDouble(currentBox.Text);
            }
            else if(control==this.positionYTextBox)
            {
                var currentBox = (TextBox)control;
                MainWindow.settings.topMargin = Convert.ToInt16(currentBox.Text);
                MainWindow.settings.AppendSettings(window);
                this.positionYController.Value = Convert.ToDouble(currentBox.Text);
            }
            else if(control == this.soundController)
            {
                var currentSlider = (Slider)control;
                // Volume is stored as the rounded slider value, and the read-only volume box is
                // refreshed to match.
                MainWindow.settings.volume = Convert.ToInt16(currentSlider.Value);
                MainWindow.settings.AppendSettings(window);
                volumeBox.Text = MainWindow.settings.volume.ToString();
            }
            else if(control == this.muteController)
            {
                var currentBox = (CheckBox)control;
                if(currentBox.IsLoaded)
                {
                    MainWindow.settings.isMute = !(bool)currentBox.IsChecked;
                    MainWindow.settings.AppendSettings(window);
                }
            }
        }
        /// <summary>
        /// Returns the stored width, height or position for the matching text box and 0 for any
        /// other control.
        /// </summary>
        public int GetValue(Control control, Settings settings)
        {
            if(control == this.widthTextBox)
                return settings.width;
            else if(control == this.heightTextBox)
                return settings.height;
            else if(control == this.positionXTextBox)
                return settings.leftMargin;
            else if(control == this.positionYTextBox)
                return settings.topMargin;
            return 0;
        }
    }
}
