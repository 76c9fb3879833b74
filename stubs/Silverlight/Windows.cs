// Stands in for the Silverlight runtime and Blend's Callout: the elements that Hide N Seek's page
// is made of, with only the members that it calls, and the plug-in's own calls marked host-side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Application
    {
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;

        // Host-side: the plug-in raises Startup once it has created the application.
        public void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using Stream xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]);
            Xaml.Load((FrameworkElement)component, XElement.Load(xaml));
        }
    }

    public class UIElement
    {
        internal UIElement parent;
        public Visibility Visibility { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonDown, MouseRightButtonDown;

        // Host-side: a mouse press, which reaches the element only while it and every ancestor show.
        public void Press(bool right = false)
        {
            for (UIElement e = this; e != null; e = e.parent)
                if (e.Visibility != Visibility.Visible) return;
            OnPress(right);
        }

        /// <summary>
        /// Raises the handlers on this element only, unlike Silverlight, where MouseLeftButtonDown
        /// and MouseRightButtonDown bubble up to the element's ancestors as well.
        /// </summary>
        internal virtual void OnPress(bool right) =>
            (right ? MouseRightButtonDown : MouseLeftButtonDown)?.Invoke(this, new MouseButtonEventArgs());
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new();
        public string Name { get; set; }
        public ResourceDictionary Resources { get; } = new();
        /// <summary>
        /// Only the component that loaded the XAML gets its names filled in, so FindName on any
        /// other element gives null here, unlike Silverlight, where it searches the element's whole
        /// namescope.
        /// </summary>
        public object FindName(string name) => names.GetValueOrDefault(name);
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class PropertyPath
    {
        public PropertyPath(string path) => Path = path;
        public string Path { get; }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs { }
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Ink
{
    public class Stroke { }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new();
    }

    public class Grid : Panel { }
    public class Canvas : Panel { }
    /// <summary>
    /// Has no Source and plays nothing, unlike Silverlight's MediaElement.
    /// </summary>
    public class MediaElement : FrameworkElement { }

    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        // A left press on a button is its click.
        internal override void OnPress(bool right)
        {
            if (right) base.OnPress(right);
            else Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement { }
    public class Ellipse : Shape { }
    public class Rectangle : Shape { }
    public class Path : Shape { }
}

namespace Microsoft.Expression.Controls
{
    public class Callout : System.Windows.FrameworkElement { }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        static readonly List<DispatcherTimer> started = new();
        TimeSpan elapsed;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            if (!started.Contains(this)) started.Add(this);
        }

        // Host-side: lets time pass, raising Tick on each started timer once per whole Interval.
        public static void Pass(TimeSpan span)
        {
            foreach (var timer in started.ToArray())
                for (timer.elapsed += span; timer.elapsed >= timer.Interval; timer.elapsed -= timer.Interval)
                    timer.Tick?.Invoke(timer, EventArgs.Empty);
        }
    }
}
