/*
 * Draws a list row as three labels stacked on a white background, each driven by a bindable
 * property. Each property's change callback copies the new value straight into its label, except
 * ClearBackground, which switches the row background between transparent and white. The labels are
 * field initializers, so they exist before any binding can fire a callback. The CLR properties
 * only wrap GetValue and SetValue.
 */
using Xamarin.Forms;

namespace ELBENOR.Helpers
{
    // A list row: title, description and the "Updated Today" mark.
    public class CustomViewCell : ViewCell
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(CustomViewCell),
            propertyChanged: (bindable, oldValue, newValue) => ((CustomViewCell)bindable).titleLabel.Text = (string)newValue);

        public static readonly BindableProperty ItemDescriptionProperty = BindableProperty.Create(nameof(ItemDescription), typeof(string), typeof(CustomViewCell),
            propertyChanged: (bindable, oldValue, newValue) => ((CustomViewCell)bindable).descriptionLabel.Text = (string)newValue);

        public static readonly BindableProperty UpdatedTodayTextProperty = BindableProperty.Create(nameof(UpdatedTodayText), typeof(string), typeof(CustomViewCell),
            propertyChanged: (bindable, oldValue, newValue) => ((CustomViewCell)bindable).updatedLabel.Text = (string)newValue);

        /// <summary>
        /// The default false matches the white set in the constructor. Callbacks fire only when the
        /// value changes, so setting false keeps the row white and setting true makes it
        /// transparent.
        /// </summary>
        public static readonly BindableProperty ClearBackgroundProperty = BindableProperty.Create(nameof(ClearBackground), typeof(bool), typeof(CustomViewCell), false,
            propertyChanged: (bindable, oldValue, newValue) => ((CustomViewCell)bindable).View.BackgroundColor = (bool)newValue ? Color.Transparent : Color.White);

        private readonly Label titleLabel = new Label { FontSize = 16, TextColor = Color.Black };
        private readonly Label descriptionLabel = new Label { FontSize = 12, TextColor = Color.Gray };
        private readonly Label updatedLabel = new Label { FontSize = 10, TextColor = Color.Red };

        public CustomViewCell()
        {
            // View must be in place before ClearBackground changes, because its callback writes
            // View.BackgroundColor.
            View = new StackLayout { BackgroundColor = Color.White, Children = { titleLabel, descriptionLabel, updatedLabel } };
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string ItemDescription
        {
            get { return (string)GetValue(ItemDescriptionProperty); }
            set { SetValue(ItemDescriptionProperty, value); }
        }

        public string UpdatedTodayText
        {
            get { return (string)GetValue(UpdatedTodayTextProperty); }
            set { SetValue(UpdatedTodayTextProperty, value); }
        }

        public bool ClearBackground
        {
            get { return (bool)GetValue(ClearBackgroundProperty); }
            set { SetValue(ClearBackgroundProperty, value); }
        }
    }
}
