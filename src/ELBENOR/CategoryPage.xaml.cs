/*
 * Lists the report categories of one section and opens a ReportListingPage for the tapped
 * category. The constructor binds the list to the static catPageItems collection and then starts a
 * background load through CategoryHelper for the group chosen in MasterPage's picker.
 * populateCategoryListView refills that collection in DisplayOrder order and switches the shared
 * list and busy-indicator view models. These fields are static, so every CategoryPage instance
 * shows and changes the same data.
 */
using Syncfusion.SfDataGrid.XForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using ELBENOR.Helpers;

namespace ELBENOR
{
    public partial class CategoryPage : ContentPage
    {
        public static RangeObservableCollection<CategoryPageItem> catPageItems = new RangeObservableCollection<CategoryPageItem>();
        public static BusyIndicatorViewModelCats BIVCATS = new BusyIndicatorViewModelCats();
        public static CatListVisibleViewModel LVCATS = new CatListVisibleViewModel();

        public ListView CATListView
        {
            get
            {
                return catListView;
            }
        }

        public CategoryPage(int sectionId)
        {
            InitializeComponent();
            CATListView.ItemsSource = catPageItems;
            CATListView.ItemSelected += OnItemSelected;
            catListView.BindingContext = LVCATS;
            categoryLoader.BindingContext = BIVCATS;
            MasterPage masterPage = new MasterPage();
            // Reads the group from a newly built MasterPage's picker, so App.GroupSelectedIndex
            // must be a valid index into its Items.
            string selectedGroup = masterPage.MPGroupPicker.Items[App.GroupSelectedIndex];
            
            // The task is not awaited, so the constructor returns before any categories have
            // arrived.
            Task.Run(async () =>
            {
                await CategoryHelper.GetCategoriesForSection(selectedGroup, sectionId);

            });
                       
            LVCATS.IsVis = true;

            Title = TitleHelper.setTitle(Title);
        }

        public void Logo_Clicked(Object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));

        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as CategoryPageItem;
            if (item != null)
            {
                Navigation.PushAsync(new ReportListingPage(item.CategoryId));
                // Clearing the selection lets the same row be tapped again, because ItemSelected
                // fires only when the selection changes.
                CATListView.SelectedItem = null;
            }
        }

        public static void populateCategoryListView(List<Category> categories)
        {
            LVCATS.IsVis = false;
            // The shared collection is emptied first so that rows from a previously shown section
            // are not kept.
            catPageItems.RemoveAll();
            List<Category> sortedCategories = categories.OrderBy(x => x.DisplayOrder).ToList();
            List<CategoryPageItem> sortedCategoryPageItems = new List<CategoryPageItem>();

            foreach (Category category in sortedCategories)
            {
                CategoryPageItem catPageItem = new CategoryPageItem();
                catPageItem.Title = category.Name;
                catPageItem.Description = category.Comment;
                // Both dates are formatted as current-culture short date strings, so only the day
                // counts: 09:00 and 23:59 on the same day match.
                if (category.LastUpdatedDate.ToString("d") == DateTime.Now.ToString("d"))
                {
                    catPageItem.UpdatedToday = "Updated Today";
                }
                 
                catPageItem.TargetType = typeof(ReportListingPage);
                catPageItem.CategoryId = category.ReportCategoryID;

                sortedCategoryPageItems.Add(catPageItem);
            }

            catPageItems.AddRange(sortedCategoryPageItems);
            LVCATS.IsVis = true;
            // Hides the busy indicator once the rows are in place.
            BIVCATS.IsVis = false;
        }
    }
}
