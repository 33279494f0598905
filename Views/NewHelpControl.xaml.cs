/*
 * A help window that, after loading its XAML, shows the system Information icon in its image
 * element.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Utility;

namespace Views
{
	/// <summary>
	/// Interaction logic for NewHelpControl.xaml
	/// </summary>
	public sealed partial class NewHelpControl : Window
	{
		public NewHelpControl()
		{
			InitializeComponent();
			// Converts the Win32 icon handle into a WPF bitmap, and the empty rectangle keeps the
			// whole icon.
			BitmapSource icon = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Information.Handle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			this.iconImage.Source = icon;
		}
	}
}
