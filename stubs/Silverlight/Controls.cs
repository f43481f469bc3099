// Stand-in for Silverlight's controls and shapes: values only, draws nothing.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> Items => new[] { Content };
    }

    public class Panel : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> Items => Children;
    }

    public class Canvas : Panel
    {
    }

    /// <summary>
    /// SetRow records nothing in this stub, so an element's row cannot be read back; Silverlight's
    /// SetRow sets the Grid.Row attached property that GetRow returns.
    /// </summary>
    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        // Placing an element in its row is the renderer's work.
        public static void SetRow(UIElement element, int value)
        {
        }
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }

        public Brush Foreground { get; set; } = new SolidColorBrush(Colors.Black);

        public double FontSize { get; set; } = 11;
    }

    public class Image : UIElement
    {
        public ImageSource Source { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    class Popup
    {
    }
}

namespace System.Windows.Shapes
{
    public class Shape : UIElement
    {
        public Brush Fill { get; set; }

        public double StrokeThickness { get; set; }
    }

    public class Rectangle : Shape
    {
    }

    public class Ellipse : Shape
    {
    }
}
