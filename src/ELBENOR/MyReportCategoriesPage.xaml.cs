/*
 * Shows the report categories of one section in a list and opens a report listing for the tapped
 * category. The item collection and both visibility view models are static, so every instance of
 * the page shares them. The static refill method can therefore update the list without a page
 * reference. The constructor binds the list, then starts loading categories for the chosen group
 * and section in the background.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR
{
    public partial class MyReportCategoriesPage : ContentPage
    {
		/// <summary>
		/// Static, so each new page shows whatever the last refill put here until the next refill
		/// replaces it.
		/// </summary>
		public static RangeObservableCollection<CategoryPageItem> catPageItems = new RangeObservableCollection<CategoryPageItem>();
        public static BusyIndicatorViewModelCats BIVCATS = new BusyIndicatorViewModelCats();
        public static CatListVisibleViewModel LVCATS = new CatListVisibleViewModel();

		public ListView CATListView
        {
            get { return catListView; }
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sectionId">Section identifier.</param>
		public MyReportCategoriesPage(int sectionId)
        {
            InitializeComponent();

            CATListView.ItemsSource = catPageItems;
            CATListView.ItemSelected += OnItemSelected;
            catListView.BindingContext = LVCATS;
            categoryLoader.BindingContext = BIVCATS;

            var masterPage = new MasterPage();
            // The new MasterPage is built only to read its group picker items;
            // App.GroupSelectedIndex must lie within that list or the indexer throws.
            var selectedGroup = masterPage.MPGroupPicker.Items[App.GroupSelectedIndex];

            // Not awaited, so the constructor returns before loading ends.
            Task.Run(async () => { await CategoryHelper.GetSubscribedCategoriesInSection(selectedGroup, sectionId); });
            LVCATS.IsVis = true;

			Title = TitleHelper.setTitle(Title);
        }

		/// <summary>
		/// Opens the website when the logo is clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

		/// <summary>
		/// Handles the item selected event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as CategoryPageItem;
            // Clearing SelectedItem below raises ItemSelected again with null, which this check
            // ignores.
            if (item != null)
            {
                Navigation.PushAsync(new ReportListingPage(item.CategoryId));
                // Manually deselect item
                CATListView.SelectedItem = null;
            }
        }

		/// <summary>
		/// Populates the category list view.
		/// </summary>
		/// <param name="categories">Categories.</param>
		public static void populateCategoryListView(List<Category> categories)
        {
            LVCATS.IsVis = false;
            // Replaces rather than appends; an empty categories list leaves the list empty but
            // still visible.
            catPageItems.RemoveAll();
            List<CategoryPageItem> newItems = new List<CategoryPageItem>();

            foreach (var category in categories)
            {
                newItems.Add(new CategoryPageItem
                {
                    Title = category.Name,
                    Description = category.Comment,
                    TargetType = typeof(ReportListingPage),
                    CategoryId = category.ReportCategoryID
                });
            }

            catPageItems.AddRange(newItems);
            LVCATS.IsVis = true;
            // Hides the loading indicator once the items are in.
            BIVCATS.IsVis = false;
        }
	}
}
