using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace JustNewPlayer
{
    /// <summary>
    /// Главное окно: значок в трее, панели настроек и расписания, окно плеера с двумя MediaElement
    /// </summary>
    public partial class MainWindow : Window
    {
        public static Settings settings;
        public static Window Player;
        public static Border PlayerBorder;
        public static MediaElement mainMediaElement;
        public static MediaElement backgroundMediaElement;

        string schedulePath = AppDomain.CurrentDomain.BaseDirectory + "schedule.xml";
        Schedule schedule;
        Playlist playlist;
        int currentElement;
        int nextElement;
        DispatcherTimer scheduleTimer;
        SettingsControllers settingsControllers;
        ScheduleController scheduleController = new ScheduleController();
        System.Windows.Forms.NotifyIcon notifyIcon;
        Thickness margin;

        // Запуск
        public MainWindow()
        {
            // Any unhandled exception, on the UI thread or another one, is logged before the end.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogController.LogCrash(e.ExceptionObject.ToString());
            InitializeComponent();

            settings = new Settings();
            settings.LoadSettings(AppDomain.CurrentDomain.BaseDirectory + "settings.set");
            CreatePlayer();
            settingsControllers = new SettingsControllers(new Control[] { widthSlider, heightSlider, blackCheckBox, widthBox, heightBox,
                xSlider, ySlider, xBox, yBox, topMostCheckBox, stretchCheckBox, volumeSlider, soundCheckBox, volumeBox });

            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Icon = System.Drawing.SystemIcons.Application;
            notifyIcon.Text = Title;
            notifyIcon.Click += (s, e) => margin = NotifyIconController.HideShow(this);
            notifyIcon.Visible = true;

            scheduleTimer = new DispatcherTimer();
            scheduleTimer.Interval = TimeSpan.FromSeconds(5);
            scheduleTimer.Tick += (s, e) => CheckSchedule();
            scheduleTimer.Start();
            CheckSchedule();
        }

        // Окно плеера: фоновый MediaElement под основным
        void CreatePlayer()
        {
            backgroundMediaElement = CreateMediaElement();
            mainMediaElement = CreateMediaElement();
            Grid grid = new Grid();
            grid.Children.Add(backgroundMediaElement);
            grid.Children.Add(mainMediaElement);
            PlayerBorder = new Border();
            PlayerBorder.Child = grid;
            Player = new Window();
            Player.WindowStyle = WindowStyle.None;
            Player.ResizeMode = ResizeMode.NoResize;
            Player.Content = PlayerBorder;
            Player.Show();
            settings.AppendSettings(Player);
        }

        // MediaElement с ручным управлением
        MediaElement CreateMediaElement()
        {
            MediaElement element = new MediaElement();
            element.LoadedBehavior = MediaState.Manual;
            element.MediaEnded += (s, e) => NextElement();
            element.MediaFailed += Media_MediaFailed;
            return element;
        }

        // Проверка расписания: перезагрузка файла и смена плейлиста по времени
        void CheckSchedule()
        {
            int now = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
            try
            {
                if (schedule == null || schedule.CheckMD5())
                {
                    schedule = new Schedule(schedulePath);
                }
                if (schedule.GetCurrentTime(now))
                {
                    playlist = schedule.GetCurrenPlaylist(now);
                    LogController.ForceNewPlaylist(playlist.url);
                    currentElement = 0;
                    mainMediaElement.Stop();
                    mainMediaElement.Source = new Uri(playlist.elements[0].url, UriKind.RelativeOrAbsolute);
                    PlayElement();
                    if (scheduleController.isVisible)
                    {
                        scheduleController.setWindow(schedule, scheduleListBox, scheduleTextBlock);
                    }
                }
            }
            catch (Exception e)
            {
                // The schedule is tried again at the next tick.
                LogController.LogErrors("Schedule " + schedulePath + ": " + e.Message);
            }
        }

        // Проигрывание текущего элемента и загрузка следующего в фоне
        void PlayElement()
        {
            mainMediaElement.Play();
            settings.AppendSettings(Player);
            if (currentElement == playlist.elements.Count - 1)
            {
                LogController.LogFile(playlist.url);
            }
            OpenNext(currentElement + 1);
        }

        // Следующий элемент (после последнего - первый) открывается в фоне на паузе и без звука
        void OpenNext(int index)
        {
            nextElement = index % playlist.elements.Count;
            // Stop rewinds the media: a Source equal to the old one does not open it anew.
            backgroundMediaElement.Stop();
            backgroundMediaElement.Source = new Uri(playlist.elements[nextElement].url, UriKind.RelativeOrAbsolute);
            backgroundMediaElement.IsMuted = true;
            backgroundMediaElement.Pause();
        }

        // Смена плееров: фоновый выходит вперёд и играет
        void NextElement()
        {
            MediaElement ended = mainMediaElement;
            mainMediaElement = backgroundMediaElement;
            backgroundMediaElement = ended;
            Panel.SetZIndex(mainMediaElement, 1);
            Panel.SetZIndex(backgroundMediaElement, 0);
            currentElement = nextElement;
            PlayElement();
        }

        // Ошибка медиа: в лог, и дальше следующий элемент
        void Media_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            MediaElement failed = (MediaElement)sender;
            LogController.LogErrors("Can't play " + failed.Source + ": " + e.ErrorException.Message);
            if (failed == mainMediaElement)
            {
                NextElement();
            }
            else
            {
                OpenNext(nextElement + 1);
            }
        }

        // До первого клика по значку окно остаётся на своём месте
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            margin = new Thickness(Left, Top, 0, 0);
        }

        // Закрытие окна закрывает программу
        void Window_Closed(object sender, EventArgs e)
        {
            notifyIcon.Dispose();
            Application.Current.Shutdown();
        }

        // Любое изменение контролов настроек
        void Controller_Changed(object sender, RoutedEventArgs e)
        {
            // Events raised before the controllers exist (while the XAML and the controllers set
            // their first values) are left alone.
            if (settingsControllers == null)
            {
                return;
            }
            try
            {
                settingsControllers.ControllerChanged((Control)sender, Player);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // The box's text is not an Int16: the stored value goes back into the box.
                LogController.LogErrors(ex.Message);
                TextBox box = (TextBox)sender;
                box.Text = settingsControllers.GetValue(box, settings).ToString();
            }
            NotifyIconController.Redraw(margin, this);
        }

        // Открытие и закрытие панели настроек
        void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            if (settingsControllers.isVisible)
            {
                AnimationController.MoveOut(settingsGrid);
            }
            else
            {
                AnimationController.MoveIn(settingsGrid);
            }
            settingsControllers.isVisible = !settingsControllers.isVisible;
        }

        // Открытие и закрытие панели расписания
        void ScheduleButton_Click(object sender, RoutedEventArgs e)
        {
            if (scheduleController.isVisible)
            {
                AnimationController.ScheduleOut(scheduleGrid);
            }
            else
            {
                if (schedule != null)
                {
                    scheduleController.setWindow(schedule, scheduleListBox, scheduleTextBlock);
                }
                AnimationController.ScheduleIn(scheduleGrid);
            }
            scheduleController.isVisible = !scheduleController.isVisible;
        }
    }
}
