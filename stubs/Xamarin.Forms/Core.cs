// Stand-in for Xamarin.Forms: bindable objects, values, sources, services and messaging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public class BindableProperty
    {
        internal string Name;
        internal object DefaultValue;
        internal BindingPropertyChangedDelegate Changed;

        /// <summary>
        /// Only the name, default value and change callback are kept; returnType and declaringType,
        /// which the real BindableProperty records, are dropped.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingPropertyChangedDelegate propertyChanged = null)
        {
            return new BindableProperty { Name = propertyName, DefaultValue = defaultValue, Changed = propertyChanged };
        }
    }

    public class BindableObject
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        internal readonly Dictionary<string, (string Path, string Format)> Bindings = new Dictionary<string, (string, string)>();
        object context;
        bool contextSet;

        // Set here, or inherited from the parent element.
        public object BindingContext
        {
            get { return contextSet ? context : (this as Element)?.Parent?.BindingContext; }
            set { context = value; contextSet = true; }
        }

        public object GetValue(BindableProperty property)
        {
            lock (values) return values.TryGetValue(property, out var v) ? v : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            var old = GetValue(property);
            lock (values) values[property] = value;
            if (!Equals(old, value)) property.Changed?.Invoke(this, old, value);
        }

        // One-way bindings read from the binding context each time the screen is drawn.
        internal void ApplyBindings()
        {
            var source = BindingContext;
            if (source == null) return;
            foreach (var b in Bindings)
            {
                var value = string.IsNullOrEmpty(b.Value.Path) || b.Value.Path == "." ? source
                    : source.GetType().GetProperty(b.Value.Path)?.GetValue(source);
                if (b.Value.Format != null) value = string.Format(b.Value.Format, value);
                var prop = GetType().GetProperty(b.Key);
                prop.SetValue(this, Xaml.Extensions.Convert(value, prop.PropertyType));
            }
        }
    }

    public struct Color
    {
        public double R, G, B, A;
        public static Color FromRgb(int r, int g, int b) => new Color { R = r / 255.0, G = g / 255.0, B = b / 255.0, A = 1 };
        public static readonly Color Transparent = new Color();
        public static readonly Color White = FromRgb(255, 255, 255), Black = FromRgb(0, 0, 0), Gray = FromRgb(128, 128, 128),
            Blue = FromRgb(0, 0, 255), Red = FromRgb(255, 0, 0);
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
        public static implicit operator Thickness(string s)
        {
            var n = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return n.Length == 1 ? new Thickness { Left = n[0], Top = n[0], Right = n[0], Bottom = n[0] }
                : n.Length == 2 ? new Thickness { Left = n[0], Top = n[1], Right = n[0], Bottom = n[1] }
                : new Thickness { Left = n[0], Top = n[1], Right = n[2], Bottom = n[3] };
        }
    }

    public struct LayoutOptions
    {
        public string Alignment;
        public bool Expands;
        public static readonly LayoutOptions Center = new LayoutOptions { Alignment = "Center" },
            StartAndExpand = new LayoutOptions { Alignment = "Start", Expands = true },
            FillAndExpand = new LayoutOptions { Alignment = "Fill", Expands = true };
    }

    public struct GridLength
    {
        public string Value;
        public static implicit operator GridLength(string s) => new GridLength { Value = s };
    }

    public struct Font
    {
        public string Attributes;
        public double Size;
        public static implicit operator Font(string s)
        {
            var parts = s.Split(',');
            return new Font { Attributes = parts[0], Size = double.Parse(parts[1], CultureInfo.InvariantCulture) };
        }
    }

    public enum TargetPlatform { Other, iOS, Android }
    public enum TargetIdiom { Unsupported, Phone, Tablet }
    public enum MasterBehavior { Default, SplitOnPortrait }
    public enum SeparatorVisibility { Default, None }
    public enum StackOrientation { Vertical, Horizontal }
    public enum TextAlignment { Start }
    public enum LineBreakMode { NoWrap, WordWrap }
    public enum FontAttributes { None, Bold }

    public class FocusEventArgs : EventArgs { }

    /// <summary>
    /// Carries only the new text; the real TextChangedEventArgs also gives OldTextValue.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string newTextValue) { NewTextValue = newTextValue; }
        public string NewTextValue { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem) { SelectedItem = selectedItem; }
        public object SelectedItem { get; }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(string url) { Url = url; }
        public string Url { get; }
        public bool Cancel { get; set; }
    }

    public abstract class ImageSource
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = stream };
        /// <summary>
        /// Every string becomes a file source here, whereas the real conversion turns an absolute
        /// non-file URI into a UriImageSource.
        /// </summary>
        public static implicit operator ImageSource(string source) => FromFile(source);
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }
        public override string ToString() => File;
        public static implicit operator FileImageSource(string file) => new FileImageSource { File = file };
    }

    public class StreamImageSource : ImageSource
    {
        public Func<Stream> Stream { get; set; }
        public override string ToString() => "stream";
    }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class HtmlWebViewSource : WebViewSource
    {
        public string Html { get; set; }
    }

    public class DataTemplate
    {
        readonly Func<object> load;
        public DataTemplate(Func<object> loadTemplate) { load = loadTemplate; }
        public object CreateContent() => load();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    public class Style
    {
        /// <summary>
        /// The target type is discarded here; the real Style keeps it as TargetType.
        /// </summary>
        public Style(Type targetType) { }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public class ResourceDictionary
    {
        readonly List<Style> styles = new List<Style>();
        public void Add(Style style) => styles.Add(style);
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementor) { Implementor = implementor; }
        public Type Implementor { get; }
    }

    // Finds the platform's implementations through [assembly: Dependency(typeof(T))].
    public static class DependencyService
    {
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            lock (instances)
            {
                if (!instances.TryGetValue(typeof(T), out var instance))
                {
                    var type = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
                        .Select(d => d.Implementor).FirstOrDefault(typeof(T).IsAssignableFrom);
                    instances[typeof(T)] = instance = type == null ? null : Activator.CreateInstance(type);
                }
                return (T)instance;
            }
        }
    }

    public static class MessagingCenter
    {
        static readonly List<(object Subscriber, string Message, Type Sender, Type Args, Delegate Callback)> subscriptions =
            new List<(object, string, Type, Type, Delegate)>();

        /// <summary>
        /// No Unsubscribe exists and subscribers are held strongly, so each stays registered for
        /// good; the real MessagingCenter holds them weakly and offers Unsubscribe.
        /// </summary>
        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class
        {
            lock (subscriptions) subscriptions.Add((subscriber, message, typeof(TSender), typeof(TArgs), callback));
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            List<Delegate> callbacks;
            lock (subscriptions)
                callbacks = subscriptions.Where(s => s.Message == message && s.Sender == typeof(TSender) && s.Args == typeof(TArgs))
                    .Select(s => s.Callback).ToList();
            foreach (Action<TSender, TArgs> callback in callbacks) callback(sender, args);
        }
    }

    public static class Device
    {
        public static TargetPlatform OS { get; set; }
        public static TargetIdiom Idiom { get; set; }

        /// <summary>
        /// Prints the address on the text screen instead of asking the platform to open it.
        /// </summary>
        public static void OpenUri(Uri uri) => Platform.Phone.Print("open: " + uri.OriginalString);

        /// <summary>
        /// Runs the action at once on the calling thread before returning, where Xamarin.Forms
        /// posts it to the UI thread to run later.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { }
    }
}
