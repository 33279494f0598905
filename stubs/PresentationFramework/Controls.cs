/*
 * Stand-in for WPF's PresentationFramework, for runs under Mono, which has no WPF: only the types
 * that FileStore's MainWindow and FileSharingView derive from, implement or hold in their fields, so that the
 * settings, the sync and the policy code that read MainWindow's static fields can run. Nothing here
 * shows a window; on Windows the real assembly is loaded instead.
 */
namespace System.Windows
{
    public class Window { }
}

namespace System.Windows.Controls
{
    public class UserControl { }
    public class Grid { }
    public class Button { }
    public class ListView { }
    public class TextBlock { }
    public class TextBox { }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
