/*
 * Code-behind for a docking pane whose attribute asks for the Left anchorable strategy. The class
 * itself only loads its XAML.
 */
using AvalonDock.Layout;
using IDEA.UI.Docking.Model;
using System.Windows.Controls;

namespace IDEA.UI.PrismTestApp.Views;

/// <summary>
/// Interaction logic for MyPane.xaml
/// </summary>
[AvalonDockAnchorable(Strategy = AnchorableStrategy.Left)]
public partial class MyPane : UserControl
{
    public MyPane()
    {
        InitializeComponent();
    }
}
