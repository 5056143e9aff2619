using System.Windows;

namespace Currio;

public partial class App : Application
{
}
