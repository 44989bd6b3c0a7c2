using System.Windows.Controls;
using System.Windows.Media;

namespace IDEA.UI.MWindowLib.Controls
{
    // A title bar: its whole area takes the mouse, so the window can be dragged by it.
    public class MetroThumbContentControl : Label
    {
        public MetroThumbContentControl() => Background = Brushes.Transparent;
    }
}
