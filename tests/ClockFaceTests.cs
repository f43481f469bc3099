using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xunit;

namespace ClockFace.Tests
{
    // One class: Application.Current is static.
    public class ClockFaceTests
    {
        /// <summary>
        /// A fresh App replaces both static Current values, so timers started by an earlier page no
        /// longer tick on the dispatcher that tests run. A RootVisual of another type makes the
        /// cast throw.
        /// </summary>
        static MainPage Start(Dictionary<string, string> initParams)
        {
            var app = new App();
            app.Start(initParams);
            return (MainPage)app.RootVisual;
        }

        /// <summary>
        /// Reads the group's second child, the RotateTransform that the hand animations target in
        /// InitializeComponent; markers are expected to carry the same layout.
        /// </summary>
        static double Angle(UIElement element)
        {
            return ((RotateTransform)((TransformGroup)element.RenderTransform).Children[1]).Angle;
        }

        // The time now or a minute before, in case a minute turned over since the readout was set.
        static string[] Readouts(DateTime now)
        {
            // "ddd" follows the current culture. For a Monday at 14:05 this gives "Mon 14:04" and
            // "Mon 14:05".
            return new[] { $"{now.AddMinutes(-1):ddd HH:mm}", $"{now:ddd HH:mm}" };
        }

        [Fact]
        public void InitParamsBecomeResourcesAndMainPageTheRootVisual()
        {
            MainPage page = Start(new() { ["size"] = "2" });

            Assert.Equal("2", Application.Current.Resources["size"]);
            Assert.NotNull(page);
        }

        [Fact]
        public void ReadoutShowsUniversalTimePlusOffsetOrLocalTime()
        {
            MainPage page = Start(new() { ["UTCoffset"] = "-3.5" });
            // With an offset of -3.5, 12:00 universal time is expected to read as 08:30.
            Assert.Contains(page.digitalClock.Text, Readouts(DateTime.UtcNow.AddHours(-3.5)));

            // Local time unlike universal time.
            Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
            // Clearing the cache makes TimeZoneInfo.Local pick up the changed TZ variable.
            // Asia/Kolkata is 5:30 ahead of universal time, so a readout built from universal time
            // would fail this check.
            TimeZoneInfo.ClearCachedData();
            page = Start(new() { ["timeZone"] = "local", ["UTCoffset"] = "1" });
            Assert.Contains(page.digitalClock.Text, Readouts(DateTime.Now.AddHours(1)));
        }

        [Fact]
        public void DialHasSixtyMarkersSixDegreesApartEveryFifthAnHourMarker()
        {
            MainPage page = Start(new());

            Assert.Equal(60, page.MarkerCanvas.Children.Count);
            for (int j = 0; j < 60; j++)
            {
                // For j = 5 the marker is 4 wide at 30 degrees; for j = 7 it is 1 wide at 42
                // degrees.
                Assert.Equal(j % 5 == 0 ? 4 : 1, page.MarkerCanvas.Children[j].Width);
                Assert.Equal(j * 6, Angle(page.MarkerCanvas.Children[j]));
            }
        }

        [Fact]
        public void HandsStartAtTheReadoutsTimeAndTurnOnceAround()
        {
            MainPage page = Start(new() { ["UTCoffset"] = "-3.5" });
            // "Mon 14:10" splits into "14:10", which gives hour 14 and minute 10.
            string[] time = page.digitalClock.Text.Split(' ')[1].Split(':');
            int hour = int.Parse(time[0]), minute = int.Parse(time[1]);

            // For 14:10 the expected angles are 14 * 30 + 10 / 2 = 425 and 10 * 6 = 60, compared
            // to three decimal places.
            Assert.Equal(hour * 30 + minute / 2, Angle(page.hourHand), 3);
            Assert.Equal(minute * 6, Angle(page.minuteHand), 3);
            // To lies one full circle past From, so each animation's period turns its hand once
            // around.
            Assert.Equal(page.hourAnimation.From + 360, page.hourAnimation.To);
            Assert.Equal(page.minuteAnimation.From + 360, page.minuteAnimation.To);
        }

        [Fact]
        public void InitParamsSetTheLookAndEmptyValuesLeaveTheDefault()
        {
            MainPage page = Start(new()
            {
                ["size"] = "1.5", ["fill"] = "#FFEECC", ["opacity"] = "0.5", ["handFill"] = "#112233",
                ["bgcolor"] = "#445566", ["image"] = "a.png", ["digitalClockColor"] = "#778899", ["fontSize"] = "0.1"
            });

            Assert.Equal(1.5, page.sizeTransform.ScaleX);
            Assert.Equal(1.5, page.sizeTransform.ScaleY);
            Assert.Equal("#FFFFEECC", page.watch.Fill.ToString());
            Assert.Equal(0.5, page.watch.Opacity);
            Assert.Equal("#FF112233", page.hourHand.Fill.ToString());
            Assert.Equal("#FF112233", page.minuteHand.Fill.ToString());
            Assert.Equal("#FF445566", page.LayoutRoot.Background.ToString());
            Assert.Equal("a.png", ((BitmapImage)page.img.Source).UriSource.OriginalString);
            Assert.Equal("#FF778899", page.digitalClock.Foreground.ToString());
            Assert.Equal(0.1, page.digitalClock.FontSize);
            Assert.Equal(0.1, page.DigitalClockRow.Height.Value);
            // With fontSize 0.1, the page height is expected to stay at 200.
            Assert.Equal(200, page.Height);

            // An empty fill keeps the white dial, and a fontSize of 20 leaves the row at 30 and
            // the page at 230, as InitializeComponent builds them.
            page = Start(new() { ["fill"] = "", ["fontSize"] = "20" });
            Assert.Equal("#FFFFFFFF", page.watch.Fill.ToString());
            Assert.Equal(30, page.DigitalClockRow.Height.Value);
            Assert.Equal(230, page.Height);
        }

        [Fact]
        public void ReadoutIsRefreshedEveryThirtySeconds()
        {
            MainPage page = Start(new() { ["UTCoffset"] = "-3.5" });
            // The readout is cleared so that only a timer tick can refill it. StartTimer runs
            // during Start through digitalClock.Loaded.
            page.digitalClock.Text = "";

            // 30.5 seconds lets a 30-second timer fall due once, with margin for the 10 ms sleeps
            // between passes.
            Deployment.Current.Dispatcher.Run(TimeSpan.FromSeconds(30.5));

            Assert.Contains(page.digitalClock.Text, Readouts(DateTime.UtcNow.AddHours(-3.5)));
        }

        [Fact]
        public void UnhandledErrorsAreReportedToThePageOnOneLine()
        {
            var error = new StringWriter();
            // Eval writes to standard error, so the reports land in this writer; it stays
            // redirected after the test.
            Console.SetError(error);

            MainPage page = Start(new() { ["fill"] = "red" });
            // A zero time still makes one pass, so queued work runs.
            Deployment.Current.Dispatcher.Run(TimeSpan.Zero);

            string report = Assert.Single(error.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", report);
            Assert.EndsWith("\");", report);
            // Even with the bad fill reported, the hands are expected to get a start angle and the
            // readout some text.
            Assert.NotNull(page.hourAnimation.From);
            Assert.NotEmpty(page.digitalClock.Text);

            // The value holds a double quote, which would end the script's string early; the
            // report is expected to show the value as '2''.
            Start(new() { ["UTCoffset"] = "2\"" });
            Deployment.Current.Dispatcher.Run(TimeSpan.Zero);
            Assert.Contains("'2''", error.ToString());
        }
    }
}
