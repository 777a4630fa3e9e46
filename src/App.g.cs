// What the phone build generates from App.xaml: its named elements and InitializeComponent.
namespace WP7Booster
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WP7Booster;component/App.xaml", System.UriKind.Relative));
        }
    }
}
