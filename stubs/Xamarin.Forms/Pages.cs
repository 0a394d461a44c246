// Stand-in for Xamarin.Forms: elements, pages, navigation and the application.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Element : BindableObject
    {
        public Element Parent { get; set; }
        internal string Name;
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        internal virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        // The element's lines on the text screen.
        internal virtual void Draw(List<string> lines)
        {
            foreach (var child in LogicalChildren.ToList()) child.Show(lines);
        }

        internal void Show(List<string> lines)
        {
            ApplyBindings();
            if (!(this is VisualElement v) || v.IsVisible) Draw(lines);
        }

        internal virtual bool Tap(string target) => false;

        internal IEnumerable<Element> Visible()
        {
            ApplyBindings();
            if (this is VisualElement v && !v.IsVisible) yield break;
            yield return this;
            foreach (var child in LogicalChildren.ToList())
                foreach (var e in child.Visible()) yield return e;
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) =>
            element.NameScope.TryGetValue(name, out var found) ? (T)found : default(T);
    }

    class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;
        public ElementCollection(Element owner) { this.owner = owner; }

        /// <summary>
        /// Sets Parent on insert only; with RemoveItem not overridden, a removed child keeps its
        /// Parent, whereas Xamarin.Forms clears it.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public Color BackgroundColor { get; set; }
        public double HeightRequest { get; set; } = -1;
        public double WidthRequest { get; set; } = -1;
        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// Internal here, so app code cannot call Focus or Unfocus, which Xamarin.Forms makes
        /// public; Focus there also returns whether focus was gained.
        /// </summary>
        internal void Focus() => Focused?.Invoke(this, new FocusEventArgs());
        internal void Unfocus() => Unfocused?.Invoke(this, new FocusEventArgs());
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }
        public FileImageSource Icon { get; set; }
        public event EventHandler Clicked;

        internal override bool Tap(string target)
        {
            if (target != Name && target != Text) return false;
            Clicked?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    class Navigator : INavigation
    {
        readonly Page page;
        public Navigator(Page page) { this.page = page; }

        public Task PushAsync(Page next)
        {
            Element e = page;
            while (e != null && !(e is NavigationPage)) e = e.Parent;
            if (e == null) throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
            ((NavigationPage)e).Push(next);
            return Task.CompletedTask;
        }

        public Task PushModalAsync(Page modal)
        {
            var root = page.Root;
            modal.ModalHost = root;
            lock (root.ModalStack) root.ModalStack.Add(modal);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            var root = page.Root;
            lock (root.ModalStack)
            {
                var top = root.ModalStack.LastOrDefault();
                if (top != null) root.ModalStack.Remove(top);
                return Task.FromResult(top);
            }
        }
    }

    public class Page : VisualElement
    {
        public Page()
        {
            ToolbarItems = new ElementCollection<ToolbarItem>(this);
            Navigation = new Navigator(this);
        }

        public string Title { get; set; }
        public FileImageSource Icon { get; set; }
        public string BackgroundImage { get; set; }
        public Thickness Padding { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; }
        public INavigation Navigation { get; }

        internal readonly List<Page> ModalStack = new List<Page>();
        internal Page ModalHost;
        internal Page Root => (Parent as Page)?.Root ?? ModalHost?.Root ?? this;

        // The page the screen shows when this one is on top.
        internal virtual Page Shown => this;

        protected virtual bool OnBackButtonPressed() => false;
        internal bool SendBackButtonPressed() => OnBackButtonPressed();

        internal override IEnumerable<Element> LogicalChildren => ToolbarItems;

        internal override void Draw(List<string> lines)
        {
            lines.Add("== " + Title + " ==");
            if (ToolbarItems.Count > 0) lines.Add("toolbar: " + string.Join(", ", ToolbarItems.Select(t => t.Name ?? t.Text)));
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View content;
        public View Content { get { return content; } set { content = value; if (value != null) value.Parent = this; } }

        internal override IEnumerable<Element> LogicalChildren => content == null ? base.LogicalChildren : base.LogicalChildren.Append(content);

        internal override void Draw(List<string> lines)
        {
            base.Draw(lines);
            content?.Show(lines);
        }
    }

    public class NavigationPage : Page
    {
        readonly List<Page> stack = new List<Page>();

        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create("BarTextColor", typeof(Color), typeof(NavigationPage));
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create("BarBackgroundColor", typeof(Color), typeof(NavigationPage));

        public NavigationPage(Page root) { Push(root); }

        public Page CurrentPage { get { lock (stack) return stack.LastOrDefault(); } }

        // The text screen shows no navigation bar, so there is no back arrow to hide.
        public static void SetHasBackButton(Page page, bool value) { }

        internal void Push(Page page)
        {
            page.Parent = this;
            lock (stack) stack.Add(page);
        }

        internal bool Pop()
        {
            lock (stack)
            {
                if (stack.Count < 2) return false;
                stack.RemoveAt(stack.Count - 1);
                return true;
            }
        }

        internal override Page Shown => CurrentPage?.Shown ?? this;
    }

    public class MasterDetailPage : Page
    {
        Page master, detail;
        /// <summary>
        /// No Title check here; the real MasterDetailPage throws InvalidOperationException when the
        /// Master page has no Title.
        /// </summary>
        public Page Master { get { return master; } set { master = value; value.Parent = this; } }
        public Page Detail { get { return detail; } set { detail = value; value.Parent = this; } }
        public bool IsPresented { get; set; }
        public MasterBehavior MasterBehavior { get; set; }

        internal override Page Shown => (IsPresented ? master : detail)?.Shown ?? this;
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; set; }
        public Page MainPage { get; set; }
        public ResourceDictionary Resources { get; set; }

        /// <summary>
        /// Only OnStart has a caller, SendStart; this class gives no way to run OnSleep or
        /// OnResume, which the real Application calls when the app is backgrounded and resumed.
        /// </summary>
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        internal void SendStart() => OnStart();
    }
}
