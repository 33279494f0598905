/*
 * Code-behind that loads markup holding a single ProgressRing.
 */
using System.Windows.Controls;

namespace App.Controls
{
	public sealed partial class SpinnerControl : UserControl
	{
		public SpinnerControl()
		{
			// Creates the ProgressRing; the Spinner field is unset before this.
			this.InitializeComponent();
		}
	}
}
