/*
 * Toggles a window and places it next to the mouse pointer. HideShow either hides the window or
 * shows it beside the cursor, on the side away from the taskbar. It returns the resulting Left and
 * Top packed into a Thickness, which Redraw later takes to show the window at that same spot.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;

// Отвечает за показывание и прятанье плеера

namespace JustNewPlayer
{
    class NotifyIconController
    {
        // Перерисование
        public static void Redraw(Thickness margin, Window window)
        {
            window.Show();
            window.Top = margin.Top;
            window.Left = margin.Left;
            window.Activate();
        }

        // Высвечивание окна
        public static Thickness HideShow(Window window)
        {
            if (window.Visibility == Visibility.Hidden)
            {
                window.Show();

                // The window is shown first so it has a presentation source; M11 is the
                // device-pixel scale, e.g. a pointer at 1920 px with scale 1.5 becomes 1280 units.
                var dpiScale = PresentationSource.FromVisual(window).CompositionTarget.TransformToDevice.M11;

                var x = GetMousePositionWindowsForms().X / dpiScale;
                var y = GetMousePositionWindowsForms().Y / dpiScale;

                // Any string other than these four leaves the window where it was.
                switch (SideFounder.GetTaskBarPos())
                {
                    case "Bottom":
                        window.Top = y - window.Height - 20;
                        window.Left = x - window.Width / 2;
                        break;
                    case "Top":
                        window.Top = y + 20;
                        window.Left = x - window.Width / 2;
                        break;
                    case "Right":
                        window.Top = y - window.Height;
                        window.Left = x - window.Width - 20;
                        break;
                    case "Left":
                        window.Top = y - window.Height;
                        window.Left = x + 20;
                        break;
                }

                window.Activate();
            }
            else
            {
                window.Visibility = Visibility.Hidden;
            }
            // Right and Bottom are unused; on the hide branch this is the position the window
            // already had.
            return new Thickness(window.Left, window.Top, 0, 0);
        }

        // Получение координат
        public static System.Drawing.Point GetMousePositionWindowsForms()
        {
            return System.Windows.Forms.Control.MousePosition;
        }
    }
}
