/*
 * Shows the connection's base URL, company ID and user email from GlobalAuth, along with a version
 * label. It opens clicked hyperlinks outside the app.
 */
using OnshapeApi;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace MonarchWPF
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
            lbBaseURL.Content = "Base URL: " + GlobalAuth.BaseUri;
            lbCompanyId.Content = "Company ID: " + GlobalAuth.CompanyId;
            lbUserEmail.Content = "User: " + GlobalAuth.UserEmail;
            
            // The version label is fixed text here and is not read from the assembly.
            lbVersionNumber.Content = "v 1.5.12";
        }

        public void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute must be true so the URI is handed to the system's default handler
            // instead of being started as an executable.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
