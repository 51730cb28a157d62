/*
 * Builds a temporary schedule of four playlist files and checks what Schedule does with it. It
 * sorts entries by start time and drops an empty playlist with a logged error. It also picks the
 * playlist for a given minute, reports when an entry starts and detects changes to the file by
 * hash. Times are minutes since midnight, as MainWindow computes them.
 */
using System.IO;
using Xunit;

namespace JustNewPlayer
{
    public class ScheduleTests
    {
        // Файл плейлиста с одним элементом, или пустой
        static string WritePlaylist(string dir, string name, bool empty)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<playlist><trackList>" + (empty ? "" : "<track><location>" + name + ".mp4</location></track>") + "</trackList></playlist>");
            return path;
        }

        // Запись расписания
        static string Entry(string playlist, int hours, int minutes)
        {
            return "<playlist><location>" + playlist + "</location><hours>" + hours + "</hours><minutes>" + minutes + "</minutes></playlist>";
        }

        // Расписание: сортировка, пустые плейлисты, смена по времени и MD5
        [Fact]
        public void PicksPlaylistByTimeOfDay()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string evening = WritePlaylist(dir, "evening.xml", false);
            string empty = WritePlaylist(dir, "empty.xml", true);
            string morning = WritePlaylist(dir, "morning.xml", false);
            string noon = WritePlaylist(dir, "noon.xml", false);
            string schedulePath = Path.Combine(dir, "schedule.xml");
            // The entries are written out of order (20:00, 10:00, 08:30, 12:05), so the sorted
            // result and the dropped 10:00 entry both show.
            File.WriteAllText(schedulePath, "<schedule>" + Entry(evening, 20, 0) + Entry(empty, 10, 0)
                + Entry(morning, 8, 30) + Entry(noon, 12, 5) + "</schedule>");

            Schedule schedule = new Schedule(schedulePath);

            Assert.Contains("Empty playlist " + empty + " was removed", File.ReadAllText(LogControllerTests.DayLog("_errors.txt")));
            Assert.Equal(new[] { morning, noon, evening }, schedule.playlists.ConvertAll(p => p.url));
            Assert.Equal(new[] { 8, 12, 20 }, schedule.hours);
            Assert.Equal(new[] { 30, 5, 0 }, schedule.minutes);

            // 8:29 is minute 509, before the first start at 510, so the choice wraps to the last
            // entry, evening.
            Assert.Equal(evening, schedule.GetCurrenPlaylist(8 * 60 + 29).url);
            Assert.Equal(noon, schedule.GetCurrenPlaylist(12 * 60 + 5).url);
            Assert.Equal(1, schedule.currentPlayListIndex);
            // 1199 is expected to give false and 1200, the evening start, true; MainWindow
            // switches playlists only on true.
            Assert.False(schedule.GetCurrentTime(19 * 60 + 59));
            Assert.True(schedule.GetCurrentTime(20 * 60));

            // The unchanged file gives false; one appended space changes the hash, which makes
            // MainWindow reload the schedule.
            Assert.False(schedule.CheckMD5());
            File.AppendAllText(schedulePath, " ");
            Assert.True(schedule.CheckMD5());
        }
    }
}
