/*
 * Builds the row layout for a profile history list as a ViewCell: a circular thumbnail on the
 * left, three stacked labels on the right and a thin separator underneath. Every element reads
 * from the row's binding context through named property bindings, so each item in the list must
 * expose ListImage, TitleInDetail, SubtitleInProfile, PresentationDate and IsLast.
 */
using Selbetra.ViewModels.Account;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Selbetra.Pages.Account
{
    public partial class ProfilePage : BasePage<ProfilePageViewModel>
    {
        /// <summary>
        /// Creates a new set of views and bindings on every call. Nothing here holds item data; the
        /// list supplies it through each cell's binding context.
        /// </summary>
        private object LoadDataTemplate()
        {
            // The 56-unit circular image sits inside a 60-unit column, so centring it leaves about
            // 2 units on each side.
            var image = new CachedImage
            {
                WidthRequest = 56,
                HeightRequest = 56,
                CacheDuration = System.TimeSpan.FromSeconds(119),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFill,
                Transformations =
                {
                    new FFImageLoading.Transformations.CircleTransformation()
                }
            };
            // Spanning rows 1 to 3 vertically centres the image against the whole block of three
            // labels, rather than aligning it with the title alone.
            Grid.SetRow(image, 1);
            Grid.SetRowSpan(image, 3);
            Grid.SetColumn(image, 1);
            image.SetBinding(CachedImage.SourceProperty, "ListImage");

            // The labels are input-transparent, so taps reach the cell and not the text. Tail
            // truncation keeps each label on one line inside the star column.
            var titleLabel = new Views.Common.CustomLabel
            {
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                InputTransparent = true,
                TopMargin = 10,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Selbetra.Resources.LayoutResources.TextColor,
                CustomFont = Selbetra.Resources.FontResources.RegularFont,
            };
            Grid.SetRow(titleLabel, 1);
            Grid.SetColumn(titleLabel, 2);
            titleLabel.SetBinding(Label.TextProperty, "TitleInDetail");

            var subtitleLabel = new Views.Common.CustomLabel
            {
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                InputTransparent = true,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Selbetra.Resources.LayoutResources.TextColor,
                CustomFont = Selbetra.Resources.FontResources.LightFont,
            };
            Grid.SetRow(subtitleLabel, 2);
            Grid.SetColumn(subtitleLabel, 2);
            subtitleLabel.SetBinding(Label.TextProperty, "SubtitleInProfile");

            // The bottom margin here and the top margin on the title pad the text block, in
            // addition to the 5-unit spacer rows.
            var dateLabel = new Views.Common.CustomLabel
            {
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                InputTransparent = true,
                BottomMargin = 10,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Selbetra.Resources.LayoutResources.TextColor,
                CustomFont = Selbetra.Resources.FontResources.LightFont,
            };
            Grid.SetRow(dateLabel, 3);
            Grid.SetColumn(dateLabel, 2);
            // Renders as day.month.year with 24-hour hours and minutes.
            dateLabel.SetBinding(Label.TextProperty, new Binding("PresentationDate", stringFormat: "{0:dd.MM.yyyy HH:mm}"));

            var separator = new Grid
            {
                Children =
                {
                    new BoxView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 1,
                        Color = Selbetra.Resources.LayoutResources.SeparatorColor
                    },
                },
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1
            };
            // Row 4 is the 5-unit bottom spacer, and End alignment pins the 1-unit line to its
            // bottom edge. Spanning columns 1 and 2 starts the line under the image and stops it
            // before the right 20-unit margin.
            Grid.SetRow(separator, 4);
            Grid.SetColumnSpan(separator, 2);
            Grid.SetColumn(separator, 1);
            // The separator shows only when IsLast is false, so the final row has no line under
            // it. The InverseBoolConverter key must already exist in the application resources
            // when this method runs.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLast", converter: Application.Current.Resources["InverseBoolConverter"] as Xamarin.Forms.IValueConverter));

            // Rows 0 and 4 are fixed 5-unit spacers, and rows 1 to 3 size to their labels. Columns
            // 0 and 3 are 20-unit side margins, column 1 holds the image, and column 2 takes the
            // remaining width.
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 4,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                RowDefinitions =
                {
                    new RowDefinition() { Height = 5 },
                    new RowDefinition() { Height = GridLength.Auto },
                    new RowDefinition() { Height = GridLength.Auto },
                    new RowDefinition() { Height = GridLength.Auto },
                    new RowDefinition() { Height = 5 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition() { Width = 20 },
                    new ColumnDefinition() { Width = 60 },
                    new ColumnDefinition() { Width = GridLength.Star },
                    new ColumnDefinition() { Width = 20 }
                },
                Children =
                {
                    image,
                    titleLabel,
                    subtitleLabel,
                    dateLabel,
                    separator
                }
            };

            // The grid is wrapped in a ViewCell so it can serve as a list cell.
            return new ViewCell { View = grid };
        }
    }
}
