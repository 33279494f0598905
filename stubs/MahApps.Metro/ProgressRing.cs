/*
 * Stand-in for MahApps.Metro's ProgressRing (the package is not served here): a plain control under
 * the same XML namespace, with nothing beyond what FileStore's markup sets (a name).
 */
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class ProgressRing : Control
    {
    }
}
