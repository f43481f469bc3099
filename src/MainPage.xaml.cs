/*
 * Shows an analog clock with a digital day-and-time readout, driven by string settings that
 * GetParam reads back from the application resources. The constructor draws the 60 tick marks,
 * reads the time zone and UTC offset, and sets currentDate and the digital text. Page_Loaded then
 * applies size, colour, opacity, image and font settings. SetAndStartClock seeds one-turn hand
 * animations from currentDate, and StartTimer starts a 30-second timer whose Each_Tick refreshes
 * currentDate and the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Browser;
using System.Windows.Threading;

namespace ClockFace
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Shared time value, written by the constructor and Each_Tick and read by SetAndStartClock
        /// to set the hand angles.
        /// </summary>
        DateTime currentDate;
        int clockHeight = 200;
        int clockWidth = 200;
        double shiftHourHand = 0;
        double shiftMinuteHand = 0;
        Rectangle markerRectangle = null;
        double utcOffset = 0;
        string timeZone = "";

        public MainPage()
        {
            InitializeComponent();
            Loaded += this.Page_Loaded;

            DrawMarkers();


            timeZone = GetParam("timeZone");
            string utcOffsetParamValue = GetParam("UTCoffset");
            if (utcOffsetParamValue != string.Empty) utcOffset = Convert.ToDouble(utcOffsetParamValue);
            // A negative offset wraps into 0–24, so -5.5 gives 18.5; the next line keeps its
            // fractional part, 0.5.
            if (utcOffset < 0) shiftHourHand = 24 + utcOffset; else shiftHourHand = utcOffset;
            shiftMinuteHand = shiftHourHand - Math.Floor(shiftHourHand);

            // Any value other than "local", including the empty string when the setting is absent,
            // takes UTC as the base time.
            if (timeZone != "local")
            {
                currentDate = DateTime.UtcNow.AddHours(utcOffset);
            }
            else
            {
                currentDate = DateTime.Now.AddHours(utcOffset);
            }

            // Abbreviated day plus 24-hour time, e.g. "Mon 14:05".
            digitalClock.Text = String.Format("{0:ddd HH:mm}", currentDate);
        }

        private void DrawMarkers()
        {
            // Clearing first keeps repeated calls from stacking duplicate ticks.
            MarkerCanvas.Children.Clear();

            // Each of the 60 ticks is rotated j*6 degrees to cover 360; every fifth tick is a
            // larger 4x8 hour mark.
            for (int j = 0; j < 60; j++)
            {
                Rectangle r = new Rectangle();

                if (j % 5 == 0)
                {
                    r.Width = 4;
                    r.Height = 8;
                    r.Fill = new SolidColorBrush(Colors.Black);
                    // The Y shift is the tick's distance from the centre: with StrokeThickness 2,
                    // -(16 + 4.5 - 1 - 100) = 80.5.
                    r.RenderTransform = CreateTransformGroup(j * 6, -r.Width / 2, -(r.Height * 2 + 4.5 - watch.StrokeThickness / 2 - clockHeight / 2));
                }
                else
                {
                    r.Width = 1;
                    r.Height = 4;
                    r.Fill = new SolidColorBrush(Colors.Black);
                    r.RenderTransform = CreateTransformGroup(j * 6, -r.Width / 2, -(r.Height * 2 + 12.75 - watch.StrokeThickness / 2 - clockHeight / 2));
                }

                MarkerCanvas.Children.Add(r);

            }

        }
        /// <summary>
        /// Order matters: centre the tick on the pivot, rotate about the origin, then move the
        /// pivot to the clock centre (100,100); rotating last would swing ticks around the canvas
        /// corner.
        /// </summary>
        private TransformGroup CreateTransformGroup(double angle, double firstTranslateXValue, double firstTranslateYValue)
        {
            TransformGroup myTransformGroup = new TransformGroup();
            TranslateTransform myTranslateTransform = new TranslateTransform();
            myTranslateTransform.X = firstTranslateXValue;
            myTranslateTransform.Y = firstTranslateYValue;
            myTransformGroup.Children.Add(myTranslateTransform);


            RotateTransform myRotateTransform = new RotateTransform();
            myRotateTransform.Angle = angle;
            myTransformGroup.Children.Add(myRotateTransform);

            TranslateTransform mySecondTranslateTransform = new TranslateTransform();
            mySecondTranslateTransform.X = clockWidth / 2;
            mySecondTranslateTransform.Y = clockHeight / 2;
            myTransformGroup.Children.Add(mySecondTranslateTransform);

            return myTransformGroup;
        }

        private void SetAndStartClock(object sender, EventArgs e)
        {
            // Minute / 2 is integer division, so at 14:35 the hour hand is at 420 + 17 = 437
            // degrees, which points the same way as 77.
            double hourAngle = currentDate.Hour / 12f * 360f + currentDate.Minute / 2;
            double minuteAngle = currentDate.Minute / 60f * 360f;
            hourAnimation.From = hourAngle;
            // Each animation spans exactly one full turn from the start angle.
            hourAnimation.To = hourAngle + 360;
            minuteAnimation.From = minuteAngle;
            minuteAnimation.To = minuteAngle + 360;
            clockStoryboard.Begin();
        }
        private string GetParam(string p)
        {
            // Missing keys come back as string.Empty, which is what every caller tests for.
            if (Application.Current.Resources[p] != null) return Application.Current.Resources[p].ToString();
            else return string.Empty;
        }
        /// <summary>
        /// Expects "#RRGGBB" and forces alpha to 255, so "#FF8000" becomes 255,128,0; a shorter
        /// string makes Substring throw.
        /// </summary>
        public static SolidColorBrush GetColorFromHexa(string hexaColor)
        {
            return new SolidColorBrush(Color.FromArgb(255,
              Convert.ToByte(hexaColor.Substring(1, 2), 16),
              Convert.ToByte(hexaColor.Substring(3, 2), 16),
              Convert.ToByte(hexaColor.Substring(5, 2), 16)));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            string sizeParamValue = GetParam("size");
            string fillParamValue = GetParam("fill");
            string opacityParamValue = GetParam("opacity");
            string handParamValue = GetParam("handFill");
            string bgcolorParamValue = GetParam("bgcolor");
            string imageParamValue = GetParam("image");
            string digitalClockParamValue = GetParam("digitalClockColor");
            string fontSizeParamValue = GetParam("fontSize");

            // The same factor scales both axes, so "1.5" enlarges the clock to 150%.
            if (sizeParamValue != string.Empty) sizeTransform.ScaleX = Convert.ToDouble(sizeParamValue);
            if (sizeParamValue != string.Empty) sizeTransform.ScaleY = Convert.ToDouble(sizeParamValue);

            if (opacityParamValue != string.Empty) watch.Opacity = Convert.ToDouble(opacityParamValue);
            if (fillParamValue != string.Empty) watch.Fill = GetColorFromHexa(fillParamValue);

            if (handParamValue != string.Empty) hourHand.Fill = GetColorFromHexa(handParamValue);
            if (handParamValue != string.Empty) minuteHand.Fill = GetColorFromHexa(handParamValue);

            if (digitalClockParamValue != string.Empty) digitalClock.Foreground = GetColorFromHexa(digitalClockParamValue);

            if (imageParamValue != string.Empty)
            {
                // RelativeOrAbsolute accepts either a full URI or a relative path.
                Uri uriSource = new Uri(imageParamValue, UriKind.RelativeOrAbsolute);
                img.Source = new BitmapImage(uriSource);
            }
            if (bgcolorParamValue != string.Empty) LayoutRoot.Background = GetColorFromHexa(bgcolorParamValue);
            if (fontSizeParamValue != string.Empty) digitalClock.FontSize = Convert.ToDouble(fontSizeParamValue);
            // The exact text "0.1", not "0.10", also shrinks the digital row to 0.1 and sets the
            // control height to the dial's 200.
            if (fontSizeParamValue == "0.1")
            {
                DigitalClockRow.Height = new GridLength(0.1);
                this.userControl.Height = clockHeight;
            }
        }
        public void StartTimer(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();
            // A new timer is made on each call; the 30-second interval means the displayed minute
            // can lag by up to 30 seconds.
            timer.Interval = new TimeSpan(0, 0, 0, 30, 0);
            timer.Tick += Each_Tick;
            timer.Start();
        }
        /// <summary>
        /// Recomputes the time the same way as the constructor but updates only the text, not the
        /// hand animations.
        /// </summary>
        public void Each_Tick(object sender, EventArgs e)
        {
            if (timeZone != "local")
            {
                currentDate = DateTime.UtcNow.AddHours(utcOffset);
            }
            else
            {
                currentDate = DateTime.Now.AddHours(utcOffset);
            }
            digitalClock.Text = String.Format("{0:ddd HH:mm}", currentDate);
        }
    }
}
