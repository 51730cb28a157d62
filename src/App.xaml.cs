using System.Windows;

namespace JustNewPlayer
{
    /// <summary>
    /// Взаимодействие с этим приложением
    /// </summary>
    public partial class App : Application
    {
    }
}
