/*
 * Provides one observable flag, IsVis, for loaders and lists to bind to. Its setter raises
 * PropertyChanged on every assignment, even when the value is unchanged. The empty subclasses add
 * nothing: each is a separately named type with the same flag.
 */
using System.ComponentModel;

namespace ELBENOR.Helpers
{
    // Shows or hides a loader or a list while its data loads.
    public class BusyIndicatorViewModel : INotifyPropertyChanged
    {
        private bool isVis;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsVis
        {
            get { return isVis; }
            set
            {
                isVis = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVis)));
            }
        }
    }

    public class SectionListViewVisibleViewModel : BusyIndicatorViewModel { }
    public class BusyIndicatorViewModelCats : BusyIndicatorViewModel { }
    public class CatListVisibleViewModel : BusyIndicatorViewModel { }
    public class AboutLoadingModel : BusyIndicatorViewModel { }
    public class FAQLoadingModel : BusyIndicatorViewModel { }
    public class MyReportsSectionBusyIndicatorViewModel : BusyIndicatorViewModel { }
    public class MyReportsSectionListViewVisibleViewModel : BusyIndicatorViewModel { }
}
