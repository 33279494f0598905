using System;
using System.Windows.Forms;
using Xunit;

public class ScreenSizingTests
{
    // Run under Xvfb; its default screen, 1280x1024, clamps to 587x470.
    [Fact]
    public void PrimaryScreenIsClampedKeepingItsAspectRatio()
    {
        double w = Screen.PrimaryScreen.Bounds.Width, h = Screen.PrimaryScreen.Bounds.Height;
        double scale = Math.Min(1d, Math.Min(1400d / w, 470d / h));

        Assert.Equal((int)(w * scale), ScreenSizing.ClampedWidth());
        Assert.Equal((int)(h * scale), ScreenSizing.ClampedHeight());
    }
}
