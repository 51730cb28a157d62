/*
 * Checks that each LogController method writes its message to today's log file for its kind: the
 * plain log, errors or crashes.
 */
using System;
using System.IO;
using Xunit;

namespace JustNewPlayer
{
    public class LogControllerTests
    {
        // Путь к файлу логов за сегодня
        internal static string DayLog(string suffix)
        {
            // The name is the two-digit year, month and day plus the suffix, in the Logs folder
            // next to the program.
            return AppDomain.CurrentDomain.BaseDirectory + "Logs/" + string.Format("{0:yy_MM_dd}", DateTime.Now) + suffix;
        }

        // Логи пишутся по порядку в файлы дня
        [Fact]
        public void WritesEachKindToItsDailyFile()
        {
            // A fresh GUID keeps this run's lines apart from lines that earlier runs left in the
            // same daily files.
            string tag = Guid.NewGuid().ToString();
            LogController.LogFile("first" + tag);
            LogController.ForceNewPlaylist("second" + tag);
            LogController.LogErrors("error" + tag);
            LogController.LogCrash("crash" + tag);

            string logs = File.ReadAllText(DayLog("_logs.txt"));
            // LogFile and ForceNewPlaylist write to the same _logs.txt, so the index comparison
            // also checks the order of writing.
            int first = logs.IndexOf(" Playlist first" + tag + " almost finished\n");
            int second = logs.IndexOf(" Playlist second" + tag + " now playing, because time\n");
            Assert.True(first >= 0 && second > first);
            Assert.Contains(" error" + tag + " \n", File.ReadAllText(DayLog("_errors.txt")));
            Assert.Contains(" crash" + tag + " \n", File.ReadAllText(DayLog("_CRASH.txt")));
        }
    }
}
