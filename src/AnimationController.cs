/*
 * Slides and fades two panels: MoveIn and MoveOut animate a Grid's top margin and opacity, and
 * ScheduleIn and ScheduleOut animate its left margin and opacity, each over 200 ms. Every call
 * starts from the Grid's current margin and opacity. A finished animation keeps holding its end
 * value, so those reads return where the last animation stopped, and a call made mid-slide
 * reverses from the current spot. IsEnabled flips when the motion starts, not when it ends.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

// Отвечает за анимацию для MainWindow (вход, выход или планирование)

namespace JustNewPlayer
{
    class AnimationController
    {
        // Уезжает плеер (высвечивается иконка)
        public static void MoveOut(Grid target)
        {
            ThicknessAnimation mainMove = new ThicknessAnimation();
            mainMove.From = target.Margin;
            // Only the top edge moves, to 0; left, right and bottom are copied so the Grid keeps
            // its horizontal place.
            mainMove.To = new Thickness(target.Margin.Left, 0, target.Margin.Right, target.Margin.Bottom);
            mainMove.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            DoubleAnimation mainOpacity = new DoubleAnimation();
            mainOpacity.From = target.Opacity;
            mainOpacity.To = 0;
            mainOpacity.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            // Margin and opacity run as two separate animations with the same duration, so they
            // finish together.
            target.BeginAnimation(Grid.MarginProperty, mainMove);
            target.BeginAnimation(Grid.OpacityProperty, mainOpacity);
            // Input is cut off at once, while the Grid is still visible and fading.
            target.IsEnabled = false;
        }

        // Приезжает плеер (прячется иконка)
        public static void MoveIn(Grid target)
        {
            ThicknessAnimation mainMove = new ThicknessAnimation();
            mainMove.From = target.Margin;
            // The in position is a negative top margin equal to the Grid's height, e.g. Height 120
            // gives top -120, so the Grid needs an explicit Height.
            mainMove.To = new Thickness(target.Margin.Left, (-target.Height), target.Margin.Right, target.Margin.Bottom);
            mainMove.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            DoubleAnimation mainOpacity = new DoubleAnimation();
            mainOpacity.From = target.Opacity;
            mainOpacity.To = 1;
            mainOpacity.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            target.BeginAnimation(Grid.MarginProperty, mainMove);
            target.BeginAnimation(Grid.OpacityProperty, mainOpacity);
            target.IsEnabled = true;
        }

        // Расписание уезжает
        public static void ScheduleOut(Grid target)
        {
            ThicknessAnimation scheduleMove = new ThicknessAnimation();
            scheduleMove.From = target.Margin;
            scheduleMove.To = new Thickness(0, target.Margin.Top, target.Margin.Right, target.Margin.Bottom);
            scheduleMove.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            DoubleAnimation scheduleOpa = new DoubleAnimation();
            scheduleOpa.From = target.Opacity;
            scheduleOpa.To = 0;
            scheduleOpa.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            target.BeginAnimation(Grid.MarginProperty, scheduleMove);
            target.BeginAnimation(Grid.OpacityProperty, scheduleOpa);

            target.IsEnabled = false;
        }

        // Расписание приезжает
        public static void ScheduleIn(Grid target)
        {
            ThicknessAnimation scheduleMove = new ThicknessAnimation();
            scheduleMove.From = target.Margin;
            // Mirrors MoveIn horizontally: the left margin goes to minus the Width, e.g. Width 300
            // gives left -300, and the other edges are kept.
            scheduleMove.To = new Thickness(-target.Width, target.Margin.Top, target.Margin.Right, target.Margin.Bottom);
            scheduleMove.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            DoubleAnimation scheduleOpa = new DoubleAnimation();
            scheduleOpa.From = target.Opacity;
            scheduleOpa.To = 1;
            scheduleOpa.Duration = new Duration(TimeSpan.FromMilliseconds(200));

            target.BeginAnimation(Grid.MarginProperty, scheduleMove);
            target.BeginAnimation(Grid.OpacityProperty, scheduleOpa);

            target.IsEnabled = true;
        }
    }
}
