// Stand-in for Xamarin.Forms: the layouts, views and cells the app's XAML and code use, each drawn as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Xamarin.Forms
{
    public class View : VisualElement
    {
        /// <summary>
        /// Margin and the layout options are stored but never change the drawn text.
        /// </summary>
        public Thickness Margin { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
        public LayoutOptions HorizontalOptions { get; set; }

        internal string Label => Name ?? GetType().Name;
    }

    [ContentProperty("Children")]
    public class StackLayout : View
    {
        public StackLayout() { Children = new ElementCollection<View>(this); }
        public IList<View> Children { get; }
        public Thickness Padding { get; set; }
        /// <summary>
        /// Spacing defaults to 0 here, while the real StackLayout defaults to 6.
        /// </summary>
        public double Spacing { get; set; }
        public StackOrientation Orientation { get; set; }

        internal override IEnumerable<Element> LogicalChildren => Children;

        internal override void Draw(List<string> lines)
        {
            var drawn = new List<string>();
            base.Draw(drawn);
            if (Orientation == StackOrientation.Horizontal && drawn.Count > 0) lines.Add(string.Join(" ", drawn.Select(l => l.Trim())));
            else lines.AddRange(drawn);
        }
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    [ContentProperty("Children")]
    public class Grid : View
    {
        public static readonly BindableProperty RowProperty = BindableProperty.Create("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.Create("Column", typeof(int), typeof(Grid), 0);

        public Grid() { Children = new ElementCollection<View>(this); }
        public IList<View> Children { get; }
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public Thickness Padding { get; set; }
        /// <summary>
        /// RowSpacing and ColumnSpacing default to 0 here; the real Grid uses 6 for each.
        /// </summary>
        public double RowSpacing { get; set; }
        public double ColumnSpacing { get; set; }

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        // Read in the order the cells stand on the screen.
        internal override IEnumerable<Element> LogicalChildren =>
            Children.OrderBy(c => (int)c.GetValue(RowProperty)).ThenBy(c => (int)c.GetValue(ColumnProperty));
    }

    [ContentProperty("Content")]
    public class Frame : View
    {
        View content;
        public View Content { get { return content; } set { content = value; value.Parent = this; } }
        /// <summary>
        /// HasShadow defaults to false and Padding to zero here; the real Frame defaults to a
        /// shadow and a padding of 20.
        /// </summary>
        public bool HasShadow { get; set; }
        public Thickness Padding { get; set; }

        internal override IEnumerable<Element> LogicalChildren => content == null ? Enumerable.Empty<Element>() : new Element[] { content };
    }

    public class Label : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public Font Font { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }

        internal override void Draw(List<string> lines)
        {
            if (!string.IsNullOrWhiteSpace(Text)) lines.Add(Text);
        }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public event EventHandler Clicked;

        internal override void Draw(List<string> lines) => lines.Add("[" + Text + "]");

        internal override bool Tap(string target)
        {
            if (target != Name && target != Text) return false;
            Clicked?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    // Entry, Editor and SearchBar: text typed after a focus.
    public class InputView : View
    {
        string text;
        public string Text
        {
            get { return text; }
            set { var old = text; text = value; if (old != value) TextChanged?.Invoke(this, new TextChangedEventArgs(value)); }
        }
        public string Placeholder { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;

        internal virtual string Shown => text;

        internal override void Draw(List<string> lines) =>
            lines.Add(Label + ": " + (string.IsNullOrEmpty(text) ? "(" + Placeholder + ")" : Shown));
    }

    public class Entry : InputView
    {
        public bool IsPassword { get; set; }
        internal override string Shown => IsPassword ? new string('*', Text.Length) : Text;
    }

    public class Editor : InputView { }

    public class SearchBar : InputView { }

    public class Picker : View
    {
        int selectedIndex = -1;
        public string Title { get; set; }
        public Color TextColor { get; set; }
        public IList<string> Items { get; } = new List<string>();
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                var index = Math.Max(-1, Math.Min(value, Items.Count - 1));
                if (index == selectedIndex) return;
                selectedIndex = index;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override void Draw(List<string> lines) =>
            lines.Add(Label + ": " + (selectedIndex >= 0 ? Items[selectedIndex] : Title) + " [" + string.Join(" | ", Items) + "]");
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; }

        internal override void Draw(List<string> lines)
        {
            if (IsRunning) lines.Add(Label + ": loading...");
        }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
        internal override void Draw(List<string> lines) => lines.Add("image " + Source);
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }
        public event EventHandler<WebNavigatingEventArgs> Navigating;

        internal override void Draw(List<string> lines)
        {
            if (Source is UrlWebViewSource url) lines.Add(Label + ": " + url.Url);
            if (!(Source is HtmlWebViewSource html)) return;
            lines.Add(Label + ":");
            var text = Regex.Replace(html.Html ?? "", "<(style|head)>.*?</\\1>", "", RegexOptions.Singleline);
            text = Regex.Replace(text, "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", "$2 ($1)", RegexOptions.Singleline);
            text = Regex.Replace(text, "<img [^>]*src=\"([^\"]*)\"[^>]*>", "[image $1]");
            text = Regex.Replace(text, "</?(br|p|div|h\\d|li)\\b[^>]*>", "\n");
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            lines.AddRange(text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => "  " + l));
        }

        // A tapped link: the page may cancel it, else the view loads it.
        internal override bool Tap(string target)
        {
            if (!(Source is HtmlWebViewSource html) || !Regex.IsMatch(html.Html ?? "", "href=\"" + Regex.Escape(target) + "\"")) return false;
            var args = new WebNavigatingEventArgs(target);
            Navigating?.Invoke(this, args);
            if (!args.Cancel) Source = target;
            return true;
        }
    }

    public class Cell : Element { }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View view;
        public View View { get { return view; } set { view = value; value.Parent = this; } }

        internal override IEnumerable<Element> LogicalChildren => view == null ? Enumerable.Empty<Element>() : new Element[] { view };
    }

    public class ImageCell : Cell
    {
        public string Text { get; set; }
        public ImageSource ImageSource { get; set; }
        public Color TextColor { get; set; }

        internal override void Draw(List<string> lines) => lines.Add(Text);
    }

    // Rows drawn through a template, one cell (or view) kept for each item.
    class Rows
    {
        readonly Dictionary<object, Element> cells = new Dictionary<object, Element>();

        public List<(object Item, List<string> Parts)> Draw(Element owner, IEnumerable items, DataTemplate template)
        {
            var rows = new List<(object, List<string>)>();
            foreach (var item in (items ?? new object[0]).Cast<object>().ToList())
            {
                var parts = new List<string>();
                if (template == null) parts.Add(item.ToString());
                else
                {
                    if (!cells.TryGetValue(item, out var cell))
                    {
                        cells[item] = cell = (Element)template.CreateContent();
                        cell.Parent = owner;
                        cell.BindingContext = item;
                    }
                    cell.Show(parts);
                }
                rows.Add((item, parts));
            }
            return rows;
        }

        public static void Add(List<string> lines, string label, List<(object Item, List<string> Parts)> rows)
        {
            lines.Add(label + ":");
            lines.AddRange(rows.Select(r => "  - " + string.Join(" | ", r.Parts)));
        }

        public static object Find(List<(object Item, List<string> Parts)> rows, string target) =>
            rows.FirstOrDefault(r => r.Parts.Contains(target) || string.Join(" | ", r.Parts) == target).Item;
    }

    public class ListView : View
    {
        readonly Rows rows = new Rows();
        object selectedItem;
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public SeparatorVisibility SeparatorVisibility { get; set; }
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value)) return;
                selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
            }
        }

        internal override void Draw(List<string> lines) => Rows.Add(lines, Label, rows.Draw(this, ItemsSource, ItemTemplate));

        internal override bool Tap(string target)
        {
            var item = Rows.Find(rows.Draw(this, ItemsSource, ItemTemplate), target);
            if (item == null) return false;
            SelectedItem = item;
            return true;
        }
    }
}
