// Stand-in for Prism.Forms' ViewModelLocator: a view's BindingContext becomes <ns>.ViewModels.<View>ViewModel where that type exists.
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static void SetAutowireViewModel(BindableObject bindable, bool value)
        {
            if (!value) return;
            var view = bindable.GetType();
            var viewModel = view.Assembly.GetType(view.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            if (viewModel != null) bindable.BindingContext = System.Activator.CreateInstance(viewModel);
        }
    }
}
