// Stand-in for the Xamarin.Forms XAML loader: reads a page's embedded XAML at run time onto the instance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string Forms = "http://xamarin.com/schemas/2014/forms";
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var assembly = callingType.Assembly;
            var root = assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml"))
                .Select(n => { using (var s = assembly.GetManifestResourceStream(n)) return XElement.Load(s); })
                .First(e => (string)e.Attribute(X + "Class") == callingType.FullName);
            new Loader { Root = view, Assembly = assembly }.Fill(view, root);
            return view;
        }

        // A XAML attribute or bound value made into the property's type.
        internal static object Convert(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            var s = value as string;
            if (s == null) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type.IsPrimitive) return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            var named = type.GetField(s, BindingFlags.Public | BindingFlags.Static);
            if (named != null && named.FieldType == type) return named.GetValue(null);
            var implicitFromString = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .First(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType == typeof(string));
            return implicitFromString.Invoke(null, new object[] { s });
        }

        class Loader
        {
            public object Root;
            public Assembly Assembly;

            Type Resolve(XNamespace ns, string name)
            {
                // Only x:Double maps to double in this stub, and every other x: type name, such as
                // x:Int32 or x:Boolean, gives string; Xamarin.Forms maps those XAML language
                // primitives to their matching CLR types.
                if (ns == X) return name == "Double" ? typeof(double) : typeof(string);
                if (ns.NamespaceName == Forms) return typeof(Element).Assembly.GetType("Xamarin.Forms." + name, true);
                var m = Regex.Match(ns.NamespaceName, "^clr-namespace:([^;]+)(;assembly=(.+))?$");
                var assembly = m.Groups[3].Success ? Assembly.Load(m.Groups[3].Value) : Assembly;
                return assembly.GetType(m.Groups[1].Value + "." + name, true);
            }

            Type TypeArgument(XElement e)
            {
                var parts = ((string)e.Attribute(X + "TypeArguments")).Split(':');
                return parts.Length == 1 ? Resolve(e.GetDefaultNamespace(), parts[0]) : Resolve(e.GetNamespaceOfPrefix(parts[0]), parts[1]);
            }

            object Create(XElement e)
            {
                var name = e.Name.LocalName;
                if (name == "OnPlatform" || name == "OnIdiom")
                {
                    var key = name == "OnPlatform" ? Device.OS.ToString() : Device.Idiom.ToString();
                    var attribute = e.Attribute(key);
                    if (attribute != null) return Convert(attribute.Value, TypeArgument(e));
                    var property = e.Element(e.Name + "." + key);
                    return property == null ? null : Create(property.Elements().First());
                }
                if (name == "DataTemplate")
                {
                    var content = e.Elements().First();
                    return new DataTemplate(() => Create(content));
                }
                var type = Resolve(e.Name.Namespace, name);
                var arguments = e.Element(X + "Arguments")?.Elements().Select(Create).ToArray();
                var created = arguments == null ? Activator.CreateInstance(type) : Activator.CreateInstance(type, arguments);
                Fill(created, e);
                return created;
            }

            public void Fill(object target, XElement e)
            {
                var type = target.GetType();
                foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration))
                {
                    var name = a.Name.LocalName;
                    if (a.Name.Namespace == X)
                    {
                        if (name != "Name") continue;
                        ((Element)Root).NameScope[a.Value] = target;
                        if (target is Element element) element.Name = a.Value;
                    }
                    else if (name.Contains('.'))
                    {
                        var owner = Resolve(a.Name.Namespace == XNamespace.None ? e.GetDefaultNamespace() : a.Name.Namespace, name.Split('.')[0]);
                        var set = owner.GetMethod("Set" + name.Split('.')[1], BindingFlags.Public | BindingFlags.Static);
                        set.Invoke(null, new[] { target, Convert(a.Value, set.GetParameters()[1].ParameterType) });
                    }
                    else if (type.GetEvent(name) is EventInfo ev)
                        ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, Root, Root.GetType().GetMethod(a.Value, AnyInstance)));
                    else if (a.Value.StartsWith("{Binding"))
                    {
                        // This stub reads only a path and an optional quoted StringFormat from a
                        // binding, while Xamarin.Forms also accepts settings such as Mode,
                        // Converter and Source. A binding with any other setting fails this match
                        // and is stored with an empty path.
                        var m = Regex.Match(a.Value, @"^\{Binding\s*(?<path>[\w.]*)\s*(,\s*StringFormat='(?<format>[^']*)')?\s*\}$");
                        // A binding on BindingContext itself is dropped here, whereas
                        // Xamarin.Forms applies it like a binding on any other bindable property.
                        if (name != "BindingContext")
                            ((BindableObject)target).Bindings[name] = (m.Groups["path"].Value, m.Groups["format"].Success ? m.Groups["format"].Value : null);
                    }
                    else
                    {
                        var property = type.GetProperty(name);
                        property.SetValue(target, Convert(a.Value, property.PropertyType));
                    }
                }
                foreach (var child in e.Elements().Where(c => c.Name != X + "Arguments"))
                {
                    var dot = child.Name.LocalName.IndexOf('.');
                    if (dot > 0)
                        foreach (var value in child.Elements()) Set(target, child.Name.LocalName.Substring(dot + 1), Create(value));
                    else
                        Set(target, type.GetCustomAttribute<ContentPropertyAttribute>().Name, Create(child));
                }
            }

            static void Set(object target, string name, object value)
            {
                var property = target.GetType().GetProperty(name);
                if (!property.PropertyType.IsInstanceOfType(value) && property.GetValue(target) is IList list) list.Add(value);
                else property.SetValue(target, Convert(value, property.PropertyType));
            }
        }
    }
}
