using System.IO.IsolatedStorage;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Windows;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using WP7Booster.Model;
using WP7Booster.Data;
using WP7Booster.Engine;
using Microsoft.Phone.Controls;
using WP7Booster.View;

namespace WP7Booster.Engine
{
    /// <summary>
    /// Holds no state and does nothing yet beyond construction.
    /// </summary>
    public class AppointmentEngine
    {
        public AppointmentEngine()
        {
            
        }
    }
}
