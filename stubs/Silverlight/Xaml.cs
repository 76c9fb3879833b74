// Stands in for Silverlight's XAML reader: builds a page from its XAML on the component itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly Dictionary<string, Type> Types = typeof(Xaml).Assembly.GetExportedTypes().ToDictionary(t => t.Name);

        internal static void Load(FrameworkElement component, XElement root) => Fill(component, root, component);

        internal static object Convert(string text, Type type) =>
            type == typeof(string) || type == typeof(object) ? text
            : type.IsEnum ? Enum.Parse(type, text)
            : type == typeof(KeyTime) ? KeyTime.FromTimeSpan(TimeSpan.Parse(text))
            : Activator.CreateInstance(type, text);

        static object Create(XElement element, FrameworkElement component)
        {
            // Types are looked up by local name among this assembly's exported types, with the XML
            // namespace ignored, unlike Silverlight, which resolves each element through its xmlns
            // mapping.
            var type = Types.GetValueOrDefault(element.Name.LocalName) ?? throw Unknown(element.Name);
            var item = Activator.CreateInstance(type);
            if (item is Storyboard storyboard) storyboard.scope = component;
            return Fill(item, element, component);
        }

        static object Fill(object item, XElement element, FrameworkElement component)
        {
            var type = item.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string name = attribute.Name.LocalName, text = attribute.Value;
                int dot = name.IndexOf('.');
                if (attribute.Name == X + "Name")
                {
                    component.names[text] = item;
                    if (item is FrameworkElement named) named.Name = text;
                }
                else if (attribute.Name.Namespace != XNamespace.None) throw Unknown(attribute.Name);
                else if (dot > 0)
                {
                    var setter = Types.GetValueOrDefault(name[..dot])?.GetMethod("Set" + name[(dot + 1)..]) ?? throw Unknown(name);
                    setter.Invoke(null, new[] { item, Convert(text, setter.GetParameters()[1].ParameterType) });
                }
                else if (type.GetEvent(name) is { } handler)
                    handler.AddEventHandler(item, Delegate.CreateDelegate(handler.EventHandlerType, component, text));
                else
                {
                    var property = type.GetProperty(name) ?? throw Unknown(name);
                    property.SetValue(item, Convert(text, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot > 0)
                {
                    // Property elements here only fill dictionaries, keyed by each entry's x:Name;
                    // Silverlight's parser also sets other properties this way and reads x:Key,
                    // which this stub rejects as unknown.
                    var resources = (IDictionary)(type.GetProperty(name[(dot + 1)..]) ?? throw Unknown(name)).GetValue(item);
                    foreach (var resource in child.Elements())
                        resources.Add((string)resource.Attribute(X + "Name"), Create(resource, component));
                    continue;
                }
                var content = Create(child, component);
                if (content is UIElement shown) shown.parent = (UIElement)item;
                var property = new[] { "Children", "KeyFrames", "Content" }.Select(type.GetProperty).FirstOrDefault(p => p != null) ?? throw Unknown(child.Name);
                if (property.GetValue(item) is IList list) list.Add(content);
                else property.SetValue(item, content);
            }
            return item;
        }

        static InvalidOperationException Unknown(XName name) => new($"XAML: {name} is not known here");
    }
}
