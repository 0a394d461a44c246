/*
 * Hosts the menu and detail pages, swapping in a new detail page for each chosen menu item and
 * closing the menu when asked.
 */
using System;
using Xamarin.Forms;

namespace ELBENOR
{
    public partial class MainNotPage : MasterDetailPage
    {
        public MainNotPage()
        {
            App.NotificationReceived = false;
            InitializeComponent();
            
            // InitializeComponent must run first, since masterPage comes from the XAML.
            masterPage.ListView.ItemSelected += OnItemSelected;

            MessagingCenter.Subscribe<MasterPage, string>(this, "IsPresented", (sender, arg) =>
             {
                 if(arg == "true")
                 {
                     IsPresented = false;
                 }
             });
      }

          void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
          {
                var item = e.SelectedItem as MasterPageItem;
             if (item != null)
             {
                Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType));
                // Clearing the selection lets the same item be chosen again, because ItemSelected
                // fires only when the selection changes.
                masterPage.ListView.SelectedItem = null;
                IsPresented = false;
             }
          }
    
    }
}
