/*
 * On load, copies the embedded index.html into a per-user local app data folder, starts WebView2
 * with its own browser data folder there, maps a virtual host to the page's folder and navigates
 * to it. Any exception shows a WebView2 Runtime warning with its message and closes the window.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Web.WebView2.Core;

namespace Currio;

public partial class MainWindow : Window
{
    private static string DataDir =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Currio");

    public MainWindow()
    {
        InitializeComponent();
        // StartAsync catches its own exceptions, so none escape this async handler.
        Loaded += async (_, _) => await StartAsync();
    }

    private async Task StartAsync()
    {
        try
        {
            var appDir = Path.Combine(DataDir, "app");
            Directory.CreateDirectory(appDir);

            // Αποθήκευσε την εφαρμογή (index.html) που είναι ενσωματωμένη στο .exe
            var target = Path.Combine(appDir, "index.html");
            using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Currio.app.index.html"))
            {
                // When the resource is missing, nothing is written and any index.html from an
                // earlier run stays; otherwise File.Create overwrites it on each launch.
                if (s != null)
                {
                    using var f = File.Create(target);
                    s.CopyTo(f);
                }
            }

            var env = await CoreWebView2Environment.CreateAsync(null,
                Path.Combine(DataDir, "browser"));

            await Web.EnsureCoreWebView2Async(env);
            Web.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "currio.local", appDir, CoreWebView2HostResourceAccessKind.Allow);
            Web.CoreWebView2.Settings.AreDevToolsEnabled = false;
            Web.CoreWebView2.Settings.IsStatusBarEnabled = false;

            Web.CoreWebView2.NewWindowRequested += (_, e) =>
            {
                // Marking the request handled means no new window opens.
                e.Handled = true;
            };

            Web.Source = new Uri("https://currio.local/index.html");
        }
        catch (Exception ex)
        {
            MessageBox.Show(
                "Το Currio χρειάζεται το Microsoft Edge WebView2 Runtime.\n\n" +
                "Κατέβασέ το δωρεάν από τη Microsoft και άνοιξε ξανά το Currio:\n" +
                "https://go.microsoft.com/fwlink/p/?LinkId=2124703\n\n" + ex.Message,
                "Currio", MessageBoxButton.OK, MessageBoxImage.Warning);
            Close();
        }
    }
}
