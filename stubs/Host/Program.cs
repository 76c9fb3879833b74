// Stands in for the Silverlight browser plug-in: creates HideNSeek.App, raises Startup and prints
// what shows; each line of input then presses an element (NAME, or right NAME) or, left empty,
// lets one second pass.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

var app = new HideNSeek.App();
app.RaiseStartup();
var page = (FrameworkElement)app.RootVisual;
Console.WriteLine(Screen(page));
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    bool right = words.Length == 2 && words[0] == "right";
    if (words.Length == 0) DispatcherTimer.Pass(TimeSpan.FromSeconds(1));
    else if ((words.Length == 1 || right) && page.FindName(words[^1]) is UIElement element) element.Press(right);
    else
    {
        Console.WriteLine($"There is no element {words[^1]} on the page.");
        continue;
    }
    Console.WriteLine(Screen(page));
}

static string Screen(UIElement element) => "shows: " + string.Join(" ", Shown(element));

static IEnumerable<string> Shown(UIElement element)
{
    if (element == null || element.Visibility != Visibility.Visible) yield break;
    if (element is FrameworkElement { Name: not null } named and not Shape)
        yield return named switch
        {
            TextBlock text => $"{text.Name} \"{text.Text}\"",
            Button button => $"{button.Name} \"{button.Content}\"",
            _ => named.Name,
        };
    var children = element switch { Panel panel => panel.Children, UserControl control => new() { control.Content }, _ => new List<UIElement>() };
    foreach (var shown in children.SelectMany(Shown)) yield return shown;
}
