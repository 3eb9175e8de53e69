using System.Windows.Controls;

namespace DesktopLock.UI
{
    /// <summary>
    /// Interaction logic for ObrotroStatusUserControl.xaml
    /// </summary>
    public partial class ObrotroStatusUserControl : UserControl
    {
        /// <summary>
        /// Bound to SignOffText of ObrotroStatusViewModel.
        /// </summary>
        public ObrotroStatusUserControl()
        {
            InitializeComponent();
        }
    }
}
