// Stands in for what the Silverlight build generates from App.xaml, which declares nothing.
namespace ClockFace
{
    public partial class App
    {
        private void InitializeComponent()
        {
        }
    }
}
