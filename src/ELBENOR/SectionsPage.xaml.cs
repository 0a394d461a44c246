/*
 * Shows a list of sections and opens a CategoryPage for the section the user taps. The list, busy
 * indicator and list-visibility view models are static fields, so every instance of the page binds
 * to the same objects. populateSectionListView sorts incoming sections and replaces the shared
 * collection's contents, which the bound list then displays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELBENOR.Helpers;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SectionsPage : ContentPage
	{

	    public ListView ListView
	    {
	        get { return sectionListView; }
	    }

	    public static RangeObservableCollection<SectionPageItem> SectionPageItems = new RangeObservableCollection<SectionPageItem>();
	    public static BusyIndicatorViewModel BIV = new BusyIndicatorViewModel();
        public static SectionListViewVisibleViewModel SLV = new SectionListViewVisibleViewModel();
	    public SectionsPage ()
		{
	        try
	        {
	            InitializeComponent();
	            ListView.ItemsSource = SectionPageItems;
	            ListView.ItemSelected += OnItemSelected;
	            ListView.BindingContext = SLV;
	            sectionsLoader.BindingContext = BIV;
                Title = TitleHelper.setTitle(Title);

                BackgroundImage = "bg2.jpg";
	        }
	        catch (Exception)
	        {
	            // If construction throws while the device is offline, the app's root page is
	            // replaced by NoConnectionPage; with a connection, the exception is swallowed.
	            if (!CrossConnectivity.Current.IsConnected)
	            {
	                Application.Current.MainPage = new NavigationPage(new NoConnectionPage());
	            }
	        }
		}

	    public void Logo_Clicked(object sender, EventArgs e)
	    {
	        Device.OpenUri(new Uri(Constants.baseUrl));
            
        }

		private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var item = e.SelectedItem as SectionPageItem;
			if (item != null)
			{
				Navigation.PushAsync(new CategoryPage(item.SectionId));
				// Clearing the selection lets the same row be tapped again; the resulting null
				// selection event is ignored by the null check.
				ListView.SelectedItem = null;
			}
		}

	    public void populateSectionListView(List<Section> sections)
	    {
	        SectionPageItems.RemoveAll();
	        // OrderBy is stable, so sections with equal DisplayOrder keep their input order.
	        List<Section> sortedSections = sections.OrderBy(x => x.DisplayOrder).ToList();
            List<SectionPageItem> addingToSectionsList = new List<SectionPageItem>();
	        foreach (var item in sortedSections)
	        {

	            addingToSectionsList.Add(new SectionPageItem
	            {
	                Title = item.Name,
	                Description = item.Description,
	                TargetType = typeof(CategoryPage),
	                SectionId = item.ReportSectionId
	            });
	        }
	        SectionPageItems.AddRange(addingToSectionsList);
	    }
	}
}
