/*
 * Adds a bindable string Uri to WebView. Each change assigns the string to Source, which
 * Xamarin.Forms converts implicitly into a URL source, so binding an address loads that page.
 */
using Xamarin.Forms;

namespace ELBENOR.Helpers
{
    // A WebView that loads the page its Uri names.
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(CustomWebView),
            propertyChanged: (bindable, oldValue, newValue) => ((CustomWebView)bindable).Source = (string)newValue);

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
