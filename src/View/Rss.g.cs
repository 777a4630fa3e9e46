// What the phone build generates from Rss.xaml: its named elements and InitializeComponent.
namespace WP7Booster.View
{
    public partial class Rss : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.StackPanel TitlePanel;
        internal System.Windows.Controls.TextBlock TextBl1;
        internal System.Windows.Controls.TextBlock TextBl2;
        internal System.Windows.Controls.ProgressBar Img;
        internal System.Windows.Controls.Grid ContentPanel;
        internal System.Windows.Controls.ListBox RssList;

        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Booster;component/View/Rss.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.TextBl1 = ((System.Windows.Controls.TextBlock)(this.FindName("TextBl1")));
            this.TextBl2 = ((System.Windows.Controls.TextBlock)(this.FindName("TextBl2")));
            this.Img = ((System.Windows.Controls.ProgressBar)(this.FindName("Img")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.RssList = ((System.Windows.Controls.ListBox)(this.FindName("RssList")));
        }
    }
}
