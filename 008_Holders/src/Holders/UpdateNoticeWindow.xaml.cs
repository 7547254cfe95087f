using System.Windows;

namespace Holders
{
    /// <summary>
    /// Tells that the remote version differs from the local one, showing both.
    /// </summary>
    public sealed partial class UpdateNoticeWindow : Window
    {
        public UpdateNoticeWindow(string localVersion, string remoteVersion)
        {
            InitializeComponent();
            txtLocalVersion.Text = localVersion;
            txtRemoteVersion.Text = remoteVersion;
        }
    }
}
