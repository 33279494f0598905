/*
 * Application class whose constructor sets the startup window from a relative URI string.
 */
using System;
using System.Windows;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App2 : Application
{
    public App2()
    {
        StartupUri = new Uri(StringTable.bp(465519173), UriKind.Relative);
    }
}
