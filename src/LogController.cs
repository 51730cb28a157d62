/*
 * Appends timestamped lines to per-day text files in a Logs folder beside the executable, with
 * separate files for playlist events, errors and crashes. Every method builds the same kind of
 * path and makes sure the folder exists. It then either appends to the day's file or creates it,
 * and writes one line stamped with the local time as HH:mm:ss. Each call opens and closes the
 * file, so nothing is held between calls.
 */
using System;
using System.IO;

// Весь вывод логов
namespace JustNewPlayer
{
    class LogController
    {
        // Сообщение, со-временем проигрывания плейлиста
        public static void LogFile(string playlist)
        {
            // The local date in yy_MM_dd form names the file, so a new file starts each day;
            // playlist notes use the _logs.txt suffix.
            string logsPath = AppDomain.CurrentDomain.BaseDirectory + "Logs/" + string.Format("{0:yy_MM_dd}", DateTime.Now) + "_logs.txt";
            FileInfo fileInfo = new FileInfo(logsPath);
            // Creating the parent folder first lets the writer open a path inside it; Create does
            // nothing if the folder already exists.
            fileInfo.Directory.Create();
            if (File.Exists(logsPath))
            {
                // true appends to the day's file; the else branch writes the same line into a
                // fresh file, so both branches add exactly one line.
                StreamWriter fileWriter = new StreamWriter(logsPath, true);
                // A line reads like "14:03:22 Playlist name almost finished" and ends with a bare
                // line feed rather than CR LF.
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " Playlist " + playlist + " almost finished\n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
            else
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logs");
                StreamWriter fileWriter = new StreamWriter(logsPath, false);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " Playlist " + playlist + " almost finished\n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
        }

        // Сообщение о принудительной смене плейлиста
        public static void ForceNewPlaylist(string playlist)
        {
            string logsPath = AppDomain.CurrentDomain.BaseDirectory + "Logs/" + string.Format("{0:yy_MM_dd}", DateTime.Now) + "_logs.txt";
            
            FileInfo fileInfo = new FileInfo(logsPath);
            fileInfo.Directory.Create();

            if (File.Exists(logsPath))
            {
                StreamWriter fileWriter = new StreamWriter(logsPath, true);
                // Same layout as LogFile, with text saying the playlist was switched to because of
                // the time.
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " Playlist " + playlist + " now playing, because time\n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
            else
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logs");
                StreamWriter fileWriter = new StreamWriter(logsPath, false);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " Playlist " + playlist + " now playing, because time\n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
        }

        // Вывод ошибок
        public static void LogErrors(string errorString)
        {
            // Errors use the same day stamp but go to a separate _errors.txt file; the caller's
            // text is written as given, between the time and a trailing space.
            string logsPath = AppDomain.CurrentDomain.BaseDirectory + "Logs/" + string.Format("{0:yy_MM_dd}", DateTime.Now) + "_errors.txt";
            
            FileInfo fileInfo = new FileInfo(logsPath);
            fileInfo.Directory.Create();

            if (File.Exists(logsPath))
            {
                StreamWriter fileWriter = new StreamWriter(logsPath, true);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " " + errorString + " \n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
            else
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logs");
                StreamWriter fileWriter = new StreamWriter(logsPath, false);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " " + errorString + " \n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
        }

        // Вывод краша
        public static void LogCrash(string crashString)
        {
            // Crash text goes to its own _CRASH.txt file per day, in the same line format as
            // errors.
            string logsPath = AppDomain.CurrentDomain.BaseDirectory + "Logs/" + string.Format("{0:yy_MM_dd}", DateTime.Now) + "_CRASH.txt";
            
            FileInfo fileInfo = new FileInfo(logsPath);
            fileInfo.Directory.Create();

            if (File.Exists(logsPath))
            {
                StreamWriter fileWriter = new StreamWriter(logsPath, true);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " " + crashString + " \n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
            else
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Logs");
                StreamWriter fileWriter = new StreamWriter(logsPath, false);
                string output = string.Format("{0:HH:mm:ss}", DateTime.Now) + " " + crashString + " \n";
                fileWriter.Write(output);
                fileWriter.Close();
            }
        }
    }
}
