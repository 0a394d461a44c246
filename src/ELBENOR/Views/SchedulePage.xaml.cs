/*
 * A page whose code sets its title through TitleHelper and whose logo tap opens the base address
 * from Constants outside the app.
 */
using System;
using ELBENOR.Helpers;
using Xamarin.Forms;

namespace ELBENOR.Views
{
    public partial class SchedulePage : ContentPage
    {
        #region Schedule Page Constructor
        public SchedulePage()
        {
            InitializeComponent();

            Title = TitleHelper.setTitle(Title);

         
        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
           
            Device.OpenUri(new Uri(Constants.baseUrl));
        }
        #endregion
    }
}
