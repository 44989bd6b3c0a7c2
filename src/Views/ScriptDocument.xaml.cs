/*
 * Code-behind for the document view that MainWindow registers under the "Script" content id. It
 * only loads its XAML.
 */
using IDEA.UI.PrismTestApp.ViewModels;
using System.Windows;
using System.Windows.Controls;
using IDEA.UI.Controls.Zoombox;
using IDEA.UI.Docking.Model;
using IDEA.UI.Wpf.ViewModels.Base;

namespace IDEA.UI.PrismTestApp.Views
{
    /// <summary>
    /// Interaction logic for ScriptDocument.xaml
    /// </summary>
    public partial class ScriptDocument : UserControl
    {
        public ScriptDocument()
        {
            InitializeComponent();
        }
    }
}
