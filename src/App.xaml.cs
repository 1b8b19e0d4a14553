using System.Windows;

namespace NEXO
{
    public partial class App : Application
    {
    }
}
