/*
 * Runs the main window. On load it points the shared GlobalAuth settings at the URLs in the
 * baseUri and authUrl environment variables, when they are set. It then asks the service for the
 * session, stores the email and company in GlobalAuth, and shows the masked email. CategoryTable
 * lives across dialogs: the category mapping dialog starts from it and replaces it only when the
 * user accepts.
 */
using OnshapeApi;
using System.Collections.Generic;
using System.Windows;

namespace MonarchWPF
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public Dictionary<string, string> CategoryTable { get; set; } = new Dictionary<string, string>();

        public MainWindow()
        {
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // An unset or empty variable leaves GlobalAuth's default URL in place, so the window
            // signs in to the default service.
            string baseUri = System.Environment.GetEnvironmentVariable("baseUri");
            if (!string.IsNullOrEmpty(baseUri))
                GlobalAuth.BaseUri = baseUri;
            string authUrl = System.Environment.GetEnvironmentVariable("authUrl");
            if (!string.IsNullOrEmpty(authUrl))
                GlobalAuth.AuthURL = authUrl;

            APIWrapper apiWrapper = new APIWrapper(null);
            OnshapeUserSessionResponse session = await apiWrapper.GetUserSessionInfoAsync();
            GlobalAuth.UserEmail = session.Email;
            // The session may come without a company; the ?. then leaves CompanyId null instead of
            // throwing.
            GlobalAuth.CompanyId = session.Company?.Id;
            lbUserEmail.Content = "User: " + GlobalAuth.MaskedEmail();
        }

        private void btCategoryMapping_Click(object sender, RoutedEventArgs e)
        {
            CategoryPropertyTable dialog = new CategoryPropertyTable(CategoryTable) { Owner = this };
            // ShowDialog returns a nullable bool, so comparing with true treats both cancel
            // (false) and null as "keep the old table".
            if (dialog.ShowDialog() == true)
                CategoryTable = dialog.SubstitutionValues;
        }

        private void btAbout_Click(object sender, RoutedEventArgs e)
        {
            new AboutDialog() { Owner = this }.ShowDialog();
        }
    }
}
