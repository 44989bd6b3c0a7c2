/*
 * A ScrollViewer that scales its content by a factor of 1.1 per Ctrl+wheel notch, kept between 0.2
 * and 5 times.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IDEA.UI.Controls.Zoombox
{
    // Ctrl + mouse wheel zooms the content; scroll bars show what no longer fits.
    public class Zoombox : ScrollViewer
    {
        private double _zoom = 1;

        public Zoombox() => HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // Without Ctrl alone held, or when the content is not a FrameworkElement, the wheel
            // scrolls as usual.
            if (Keyboard.Modifiers != ModifierKeys.Control || !(Content is FrameworkElement content))
            {
                base.OnPreviewMouseWheel(e);
                return;
            }
            // Starting from 1, two notches up give 1.1 and then 1.21, and a notch down divides by
            // 1.1.
            _zoom = Math.Max(0.2, Math.Min(5, _zoom * (e.Delta > 0 ? 1.1 : 1 / 1.1)));
            // A LayoutTransform rather than a RenderTransform, so the scaled size takes part in
            // layout and the scroll bars see it.
            content.LayoutTransform = new ScaleTransform(_zoom, _zoom);
            // Handling the preview event keeps the viewer from also scrolling on this notch.
            e.Handled = true;
        }
    }
}
