// Stand-in for Silverlight's media types: values only; no renderer moves an animation on.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);

        public static Color White => Color.FromArgb(255, 255, 255, 255);
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        readonly Color color;

        public SolidColorBrush(Color color)
        {
            this.color = color;
        }

        public override string ToString()
        {
            return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
        }
    }

    public abstract class ImageSource
    {
    }

    public abstract class Transform
    {
    }

    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; }
    }
}

namespace System.Windows.Media.Animation
{
    public class DoubleAnimation
    {
        public double? From { get; set; }

        public double? To { get; set; }

        /// <summary>
        /// A plain TimeSpan here; in Silverlight this property is of type Duration, which a
        /// TimeSpan converts to implicitly.
        /// </summary>
        public TimeSpan Duration { get; set; }

        public RepeatBehavior RepeatBehavior { get; set; }

        internal object Target;

        internal PropertyPath TargetProperty;
    }

    /// <summary>
    /// A class with no members here, so Forever carries no meaning of its own; in Silverlight
    /// RepeatBehavior is a struct, and Forever makes a timeline repeat without end.
    /// </summary>
    public class RepeatBehavior
    {
        public static readonly RepeatBehavior Forever = new RepeatBehavior();
    }

    public class Storyboard
    {
        public List<DoubleAnimation> Children { get; } = new List<DoubleAnimation>();

        public static void SetTarget(DoubleAnimation animation, object target)
        {
            animation.Target = target;
        }

        public static void SetTargetProperty(DoubleAnimation animation, PropertyPath path)
        {
            animation.TargetProperty = path;
        }

        // Each animation starts at its From value; moving it on is the renderer's work.
        public void Begin()
        {
            foreach (DoubleAnimation animation in Children)
            {
                animation.Target.GetType().GetProperty(animation.TargetProperty.Path).SetValue(animation.Target, animation.From);
            }
        }
    }
}
