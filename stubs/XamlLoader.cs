// Stand-in for the phone's XAML reader behind Application.LoadComponent: creates the elements of
// an embedded .xaml, sets plain attributes, names, events, resources and one-time bindings.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static void Load(object component, Uri uri)
        {
            Match match = Regex.Match(uri.OriginalString, "^/([^;]+);component/(.+)$");
            Assembly assembly = match.Success ? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == match.Groups[1].Value) : null;
            XElement root = assembly == null ? null : Read(assembly, match.Groups[2].Value);
            if (root == null)
            {
                throw new IOException("No XAML at " + uri.OriginalString);
            }
            FrameworkElement scope = component as FrameworkElement;
            if (scope != null)
            {
                scope.NameScope = new Dictionary<string, object>();
            }
            Fill(component, root, component);
        }

        /// <summary>The type named by the x:Class of the XAML at the path, or null.</summary>
        public static Type FindClass(Assembly assembly, string path)
        {
            XElement root = Read(assembly, path);
            string name = root == null ? null : (string)root.Attribute(XName.Get("Class", Xaml));
            return name == null ? null : FindType(name);
        }

        public static object GetPath(object source, string path)
        {
            PropertyInfo property = source == null ? null : source.GetType().GetProperty(path);
            return property == null ? null : property.GetValue(source);
        }

        private static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        private static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }

        private static object Create(XElement element)
        {
            string ns = element.Name.NamespaceName;
            Type type;
            if (ns == Presentation)
            {
                type = typeof(XamlLoader).Assembly.GetTypes().FirstOrDefault(t => t.Name == element.Name.LocalName && t.IsPublic && t.Namespace.StartsWith("System.Windows"));
            }
            else
            {
                Match clr = Regex.Match(ns, "^clr-namespace:([^;]+)");
                type = clr.Success ? FindType(clr.Groups[1].Value + "." + element.Name.LocalName) : null;
            }
            if (type == null)
            {
                throw new InvalidOperationException("Unknown XAML element " + element.Name);
            }
            return Activator.CreateInstance(type);
        }

        private static void Fill(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                SetAttribute(target, attribute, root);
            }
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                {
                    SetPropertyElement(target, child.Name.LocalName.Substring(dot + 1), child, root);
                    continue;
                }
                object value = Build(child, root);
                PropertyInfo content = target.GetType().GetProperty("Children") ?? target.GetType().GetProperty("Content");
                if (content != null && content.Name == "Children")
                {
                    ((IList)content.GetValue(target)).Add(value);
                }
                else if (content != null)
                {
                    content.SetValue(target, value);
                }
            }
        }

        private static object Build(XElement element, object root)
        {
            object value = Create(element);
            Fill(value, element, root);
            return value;
        }

        private static void SetPropertyElement(object target, string name, XElement element, object root)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            object current = property == null ? null : property.GetValue(target);
            if (current is ResourceDictionary)
            {
                foreach (XElement child in element.Elements())
                {
                    ((ResourceDictionary)current)[(string)child.Attribute(XName.Get("Key", Xaml))] = Build(child, root);
                }
            }
            else if (property != null && property.PropertyType == typeof(DataTemplate))
            {
                property.SetValue(target, new DataTemplate { Content = element.Elements().First().Elements().First() });
            }
            else if (current is IList)
            {
                foreach (XElement child in element.Elements())
                {
                    ((IList)current).Add(Build(child, root));
                }
            }
        }

        private static void SetAttribute(object target, XAttribute attribute, object root)
        {
            if (attribute.IsNamespaceDeclaration)
            {
                return;
            }
            string name = attribute.Name.LocalName;
            if (attribute.Name.NamespaceName == Xaml || name == "Name")
            {
                FrameworkElement scope = root as FrameworkElement;
                if (name == "Name" && scope != null)
                {
                    scope.NameScope[attribute.Value] = target;
                    ((FrameworkElement)target).Name = attribute.Value;
                }
                return;
            }
            if (attribute.Name.Namespace != XNamespace.None || name.Contains("."))
            {
                return;
            }
            EventInfo evt = target.GetType().GetEvent(name);
            if (evt != null)
            {
                MethodInfo handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, root, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            // A property that is missing or read-only is skipped silently, where Silverlight's
            // parser raises a XamlParseException.
            if (property == null || !property.CanWrite)
            {
                return;
            }
            object value;
            if (TryMarkup(attribute.Value, root, out value))
            {
                if (value != null)
                {
                    property.SetValue(target, value);
                }
                return;
            }
            // Only string, object, enum, bool, double and int are converted. Any other type, such
            // as a brush, is left unset, where Silverlight converts the text.
            Type type = property.PropertyType;
            if (type == typeof(string) || type == typeof(object))
            {
                property.SetValue(target, attribute.Value);
            }
            else if (type.IsEnum)
            {
                property.SetValue(target, Enum.Parse(type, attribute.Value));
            }
            else if (type == typeof(bool) || type == typeof(double) || type == typeof(int))
            {
                property.SetValue(target, Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// {StaticResource Key} and {Binding Path, Source={StaticResource Key}}, resolved once;
        /// unknown resources (the phone's theme) give null. False for a plain value.
        /// </summary>
        private static bool TryMarkup(string text, object root, out object value)
        {
            value = null;
            Match resource = Regex.Match(text, @"^\{StaticResource\s+(\w+)\}$");
            if (resource.Success)
            {
                value = FindResource(resource.Groups[1].Value, root);
                return true;
            }
            Match binding = Regex.Match(text, @"^\{Binding\s+(\w+)(?:,\s*Source=\{StaticResource\s+(\w+)\})?\}$");
            // A binding without a Source leaves the property unset, unlike Silverlight, which
            // binds it to the DataContext.
            if (binding.Success && binding.Groups[2].Success)
            {
                value = GetPath(FindResource(binding.Groups[2].Value, root), binding.Groups[1].Value);
            }
            return binding.Success;
        }

        private static object FindResource(string key, object root)
        {
            object value = null;
            FrameworkElement element = root as FrameworkElement;
            if (element != null && element.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            Application.Current.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
