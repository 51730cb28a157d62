using System.Windows;
using System.Windows.Controls;

namespace JustNewPlayer
{
    /// <summary>
    /// Главное окно: настройки и окно плеера с двумя MediaElement
    /// </summary>
    public partial class MainWindow : Window
    {
        public static Settings settings;
        public static Window Player;
        public static Border PlayerBorder;
        public static MediaElement mainMediaElement;
        public static MediaElement backgroundMediaElement;

        // Запуск
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
