/*
 * Holds the player's window and playback settings, stores them with BinaryFormatter and applies
 * them to a window and to MainWindow's static controls. LoadSettings reads the file into this same
 * instance and remembers the path. AppendSettings applies the values, and one second later a timer
 * writes them back to that remembered path. Only the public fields are stored, because the timer
 * and path are marked not to be serialized.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;

namespace JustNewPlayer
{
    [Serializable]
    public class Settings
    {
        // Переменные (настройки)
        public bool isBlack;
        public bool isOnTop;
        public bool isStretched;
        public bool isMute;

        public int width;
        public int height;
        public int leftMargin;
        public int topMargin;
        public int volume;

        // Конвертирование класса в данный класс
        public void SetSettings(Settings settings)
        {
            // Copies field by field, so the loaded values land in this instance and its timer and
            // path stay in place.
            this.isBlack = settings.isBlack;
            this.isOnTop = settings.isOnTop;
            this.isStretched = settings.isStretched;
            this.isMute = settings.isMute;
            this.width = settings.width;
            this.height = settings.height;
            this.leftMargin = settings.leftMargin;
            this.topMargin = settings.topMargin;
            this.volume = settings.volume;
        }

        // Применение настроек
        [NonSerialized]
        Timer timer;

        // Путь
        [NonSerialized]
        string path;

        // Применение настроек к окну
        public void AppendSettings(Window window)
        {
            window.Width = this.width;
            window.Height = this.height;
            window.Top = this.topMargin;
            window.Left = this.leftMargin;
            if (this.isBlack)
            {
                MainWindow.PlayerBorder.Background = Brushes.Black;
            }
            else
            {
                MainWindow.PlayerBorder.Background = Brushes.Gray;
            }
            MainWindow.Player.Topmost = this.isOnTop;

            // Бывает ошибка при сохранении настроек, пришлось добавлять таймеры (это костыль)
            if (timer != null)
            {
                // Stopping the previous timer means several calls within a second end in a single
                // save, one second after the last call.
                timer.Stop();
                timer.Dispose();
            }

            if (this.isStretched)
            {
                // Any exception from setting Stretch is swallowed, so the remaining settings are
                // still applied.
                try
                {
                    MainWindow.mainMediaElement.Stretch = Stretch.Fill;
                    MainWindow.backgroundMediaElement.Stretch = Stretch.Fill;
                }
                catch { }
            }
            else
            {
                try
                {
                    MainWindow.mainMediaElement.Stretch = Stretch.Uniform;
                    MainWindow.backgroundMediaElement.Stretch = Stretch.Uniform;
                }
                catch { }
            }

            // Мьют
            if (this.isMute)
            {
                // When muted, both elements' volume is set to 0; when unmuted, only the main one
                // is set, e.g. volume 75 becomes 0.75, and the background element keeps its
                // volume.
                MainWindow.mainMediaElement.IsMuted = isMute;
                MainWindow.mainMediaElement.Volume = 0;
                MainWindow.backgroundMediaElement.Volume = 0;
            }
            else
            {
                MainWindow.mainMediaElement.IsMuted = isMute;
                MainWindow.mainMediaElement.Volume = volume / 100.0;
            }
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            timer = new Timer(1000);
            timer.Elapsed += Timer_Elapsed;
            timer.Start();
        }

        // После настроек сохраняет настройки
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // path is whatever LoadSettings last received; each Elapsed saves once and stops the
            // timer.
            SaveSettings(path);
            ((Timer)sender).Stop();
        }

        // Стандартные настройки
        public Settings()
        {
            // These defaults apply only to new objects; BinaryFormatter does not run this
            // constructor when reading, so a loaded file's values replace them through
            // SetSettings.
            isBlack = true;
            isOnTop = false;
            isStretched = false;
            isMute = true;
            width = 800;
            height = 600;
            leftMargin = 0;
            topMargin = 0;
            volume = 0;
        }

        // Загрузка
        public bool LoadSettings(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                BinaryFormatter BinaryFormat = new BinaryFormatter();
                // The binder rejects any type other than Settings, so a file naming another type
                // fails to load.
                BinaryFormat.Binder = new SettingsBinder();
                FileStream setFile = new FileStream(path, FileMode.Open);
                Settings readSettings = new Settings();

                try
                {
                    readSettings = BinaryFormat.Deserialize(setFile) as Settings;
                    setFile.Close();
                    this.SetSettings(readSettings);
                    return true;
                }
                catch
                {
                    // Если ошибка, то старый файл сохраняется рядом, а плеер показывает Messagebox и генерирует новый файл
                    setFile.Close();
                    // Finds the first free suffix, e.g. settings.set_1.old, then
                    // settings.set_2.old if that exists, and moves the unreadable file there so
                    // the next save creates a fresh one.
                    for(int i = 1; ; i++)
                    {
                        if (!File.Exists(path + "_" + i.ToString() + ".old"))
                        {
                            File.Move(path, path + "_" + i.ToString() + ".old");
                            MessageBox.Show("Can't read old settings file. New settings.set was created.");
                            break;
                        }
                    }
                    return false;
                }
            }
            else
            {
                // A missing file returns false and leaves the defaults in place.
                return false;
            }
        }
        
        // Вызывается каждый раз, как изменяются настройки. Сохраняет настройки в файл
        public void SaveSettings(string path)
        {
            BinaryFormatter BinaryFormat = new BinaryFormatter();
            // FileMode.Create truncates an existing file, so each save replaces the whole
            // contents.
            FileStream setFile = new FileStream(path, FileMode.Create);
            BinaryFormat.Serialize(setFile, this);
            setFile.Close();
        }

        // Разрешает читать из файла настроек только класс настроек
        private sealed class SettingsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is checked; assemblyName is ignored.
                if (typeName == typeof(Settings).FullName)
                {
                    return typeof(Settings);
                }
                throw new SerializationException("Unexpected type in settings file: " + typeName);
            }
        }
    }
}
