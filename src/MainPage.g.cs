// Stands in for what the Silverlight build generates from MainPage.xaml: the page's named
// elements, built in C# because the stand-in runtime reads no XAML.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ClockFace
{
    public partial class MainPage
    {
        internal MainPage userControl;
        internal Grid LayoutRoot;
        internal ScaleTransform sizeTransform;
        internal RowDefinition DigitalClockRow;
        internal Image img;
        internal Ellipse watch;
        internal Canvas MarkerCanvas;
        internal Rectangle hourHand;
        internal Rectangle minuteHand;
        internal TextBlock digitalClock;
        internal Storyboard clockStoryboard;
        internal DoubleAnimation hourAnimation;
        internal DoubleAnimation minuteAnimation;

        private void InitializeComponent()
        {
            userControl = this;
            Width = 200;
            Height = 230;

            sizeTransform = new ScaleTransform();
            DigitalClockRow = new RowDefinition { Height = new GridLength(30) };
            img = new Image();
            watch = new Ellipse { Width = 200, Height = 200, Fill = new SolidColorBrush(Colors.White), StrokeThickness = 5 };
            MarkerCanvas = new Canvas();

            // The hands stand on the dial's centre, pointing to 12 before they are turned.
            hourHand = new Rectangle { Width = 6, Height = 50, Fill = new SolidColorBrush(Colors.Black), RenderTransform = CreateTransformGroup(0, -3, -50) };
            minuteHand = new Rectangle { Width = 4, Height = 80, Fill = new SolidColorBrush(Colors.Black), RenderTransform = CreateTransformGroup(0, -2, -80) };
            digitalClock = new TextBlock();
            Grid.SetRow(digitalClock, 1);
            LayoutRoot = new Grid
            {
                Background = new SolidColorBrush(Colors.White),
                RenderTransform = sizeTransform,
                RowDefinitions = { new RowDefinition { Height = new GridLength(200) }, DigitalClockRow },
                Children = { img, watch, MarkerCanvas, new Canvas { Children = { hourHand, minuteHand } }, digitalClock }
            };
            Content = LayoutRoot;

            // One full turn of each hand takes its own period.
            hourAnimation = new DoubleAnimation { Duration = TimeSpan.FromHours(12), RepeatBehavior = RepeatBehavior.Forever };
            minuteAnimation = new DoubleAnimation { Duration = TimeSpan.FromHours(1), RepeatBehavior = RepeatBehavior.Forever };
            Storyboard.SetTarget(hourAnimation, ((TransformGroup)hourHand.RenderTransform).Children[1]);
            Storyboard.SetTargetProperty(hourAnimation, new PropertyPath("Angle"));
            Storyboard.SetTarget(minuteAnimation, ((TransformGroup)minuteHand.RenderTransform).Children[1]);
            Storyboard.SetTargetProperty(minuteAnimation, new PropertyPath("Angle"));
            clockStoryboard = new Storyboard { Children = { hourAnimation, minuteAnimation } };

            LayoutRoot.Loaded += SetAndStartClock;
            digitalClock.Loaded += StartTimer;
        }
    }
}
