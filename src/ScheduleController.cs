/*
 * Fills a ListBox with one time entry per schedule item and, when an entry is selected, shows that
 * item's playlist blocks in a TextBlock. The entry at the schedule's currentPlayListIndex is shown
 * bold and italic and is preselected.
 */
using System.Windows.Controls;
using System.Windows;

namespace JustNewPlayer
{
    // Контроллер для schedule, вместе с флагом isVisible
    class ScheduleController
    {
        public bool isVisible;

        // Отрисовывает панель ListBox расписания
        public void setWindow(Schedule schedule, ListBox lb, TextBlock tb)
        {
            // Every change to the controls goes through Dispatcher.Invoke, which runs
            // synchronously, so this method can be called off the UI thread and i still holds the
            // current iteration inside the lambdas.
            lb.Dispatcher.Invoke(() =>
            {
                lb.Items.Clear();
            });
            for(int i = 0; i < schedule.playlists.Count; i++){
                // Only minutes are zero-padded, so 8 h 5 min shows as 8:05.
                string min = schedule.minutes[i] < 10 ? "0" : "";
                string text = "Плейлист: " + schedule.playlists[i].url + "\n";
                // Block j lists elements starting at the sum of the sizes of all earlier blocks.
                int start = 0;
                for (int j = 0; j < schedule.playlists[i].blockSize.Count; j++)
                {
                    text += "*** Блок " + (j + 1).ToString() + "***\n";
                    for (int k = 0; k < schedule.playlists[i].blockSize[j]; k++)
                    {
                        text += "  " + (k + 1) + ". " + schedule.playlists[i].elements[k + start].url + "\n";
                    }
                    start += schedule.playlists[i].blockSize[j];
                }
                lb.Dispatcher.Invoke(() =>
                {
                    ListBoxItem calender = new ListBoxItem();
                    calender.Content = schedule.hours[i].ToString() + ":" + min + schedule.minutes[i].ToString();
                    // The handler captures text, which is declared fresh each iteration, so each
                    // item shows its own playlist.
                    calender.Selected += (ss, ee) =>
                    {
                        tb.Text = text;
                    };
                    if (schedule.currentPlayListIndex == i)
                    {
                        calender.FontWeight = FontWeights.Bold;
                        calender.FontStyle = FontStyles.Italic;
                        calender.IsSelected = true;
                    }
                    lb.Dispatcher.Invoke(() =>
                    {
                        lb.Items.Add(calender);
                    });
                });
            }
        }
    }
}
