using System.Windows;
using System.Windows.Controls;

namespace IDEA.UI.PrismTestApp.Views
{
    /// <summary>
    /// Interaction logic for SearchPopup.xaml
    /// </summary>
    public partial class SearchPopup : UserControl
    {
        /// <summary>
        /// View with an empty grid and no code of its own.
        /// </summary>
        public SearchPopup()
        {
            InitializeComponent();
        }
    }
}
