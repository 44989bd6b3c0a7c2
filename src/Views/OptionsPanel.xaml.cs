/*
 * Code-behind for an options panel. It defines an attached integer property named Value,
 * defaulting to 0, with static Get and Set accessors for use from XAML. When the control has
 * loaded, it moves logical and keyboard focus to its input box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IDEA.UI.Docking.Model;

namespace IDEA.UI.PrismTestApp.Views
{
    /// <summary>
    /// Interaction logic for OptionsPanel.xaml
    /// </summary>
    public partial class OptionsPanel : UserControl
    {
        /// <summary>
        /// Registering the property as attached lets any DependencyObject carry a Value, not only
        /// OptionsPanel instances.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value",
                typeof(int),
                typeof(OptionsPanel),
                new PropertyMetadata(0));

        public static int GetValue(DependencyObject obj)
        {
            return (int)obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, int value)
        {
            obj.SetValue(ValueProperty, value);
        }

        public OptionsPanel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Wait until complete load or will raise Exception when because layoutManager creation.
            inputBox.Focus();
            Keyboard.Focus(inputBox);
        }
    }
}
