/*
 * Builds the row layout for the search results list as a DataTemplate whose factory creates, for
 * each cell, a ViewCell holding a four-row, five-column grid. The grid holds a circular cached
 * image, a stacked title and subtitle, a disclosure icon and a one-unit separator line. The image,
 * labels and separator bind to ListImage, Title, Subtitle and IsLast on the item that becomes each
 * cell's binding context. No controls are made when the template is built; they are created each
 * time the factory runs.
 */
using System;

using Xamarin.Forms;
using FFImageLoading.Forms;
using Selbetra.Resources;
using Selbetra.Views.Common;
using Selbetra.ViewModels;
using Selbetra.Converters;

namespace Selbetra.Pages
{
	public partial class SearchPage : SelbetraTabbedPage<SearchPageViewModel>
	{


        /// <summary>
        /// Each call returns a new DataTemplate; nothing is cached between calls.
        /// </summary>
        public DataTemplate loadTemplate()
        {
            // The factory runs once per created cell, so every row gets its own controls; a view
            // can only have one parent, so instances cannot be shared across rows.
            var template = new DataTemplate(() =>
            {


                // Build the 'template' object hierarchy from the bottom up, left to right
                var image = new CachedImage
                {
                    WidthRequest = 60,
                    HeightRequest = 60,
                    CacheDuration = TimeSpan.FromSeconds(119),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFill,
                    Transformations =
                    {
                        new FFImageLoading.Transformations.CircleTransformation ()
                    }
                };
                // The cached image stays valid for 119 seconds, and the circle transformation
                // crops the 60x60 aspect-fill image to a circle.
                image.SetBinding(CachedImage.SourceProperty, "ListImage");

                // Layout attributes (grid placement)
                Grid.SetRow(image, 1);
                Grid.SetColumn(image, 0);
                // Row 1 is the 76-unit content row; columns 0 and 1 together are 10 + 70 = 80
                // units wide, so the centred 60-unit image has 10 units free on each side.
                Grid.SetColumnSpan(image, 2);

                var titleLabel = new CustomLabel
                {
                    // Visual & interaction attributes (styling)
                    FontSize = 15,
                    TextColor = LayoutResources.TextColor,
                    CustomFont = FontResources.RegularFont,
                };
                // The title and subtitle share size and colour and differ only in font, regular
                // against light.
                titleLabel.SetBinding(Label.TextProperty, "Title");

                var subtitleLabel = new CustomLabel
                {
                    // Visual & interaction attributes (styling)
                    FontSize = 15,
                    TextColor = LayoutResources.TextColor,
                    CustomFont = FontResources.LightFont,
                };
                subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");

                // CenterAndExpand centres the two labels vertically within the 76-unit row, and
                // the 10-unit side padding keeps the text off the image and the icon.
                var textStack = new StackLayout
                {
                    // Layout attributes (stacking direction & spacing)
                    Padding = new Thickness(10, 0, 10, 0),
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.CenterAndExpand,

                    Children =
                    {
                        titleLabel,
                        subtitleLabel,
                    }
                };

                // Layout attributes (grid placement)
                Grid.SetRow(textStack, 1);
                // Column 2 is the only star column, so the text takes whatever width is left after
                // the 10 + 70 + 40 + 10 = 130 absolute units.
                Grid.SetColumn(textStack, 2);

                var disclosure = new Image
                {
                    // Layout attributes (size control)
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 12,
                    HeightRequest = 12,

                    // Visual & interaction attributes (styling)
                    Source = "DisclosureIcon",
                };

                // Layout attributes (grid placement)
                Grid.SetRow(disclosure, 1);
                Grid.SetColumn(disclosure, 3);
                // Columns 3 and 4 give 40 + 10 = 50 units, in which the 12x12 icon is centred.
                Grid.SetColumnSpan(disclosure, 2);

                var separator = new BoxView
                {
                    // Visual & interaction attributes (styling)
                    BackgroundColor = LayoutResources.SeparatorColor,
                };

                // Bound visual & interaction attributes (dynamic styling)
                separator.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsLast", BindingMode.Default, new Converters.InverseBoolConverter()));

                // Layout attributes (grid placement)
                Grid.SetRow(separator, 3);
                Grid.SetColumn(separator, 1);
                // Row 3 is one unit high, so the BoxView draws a one-unit line; spanning columns 1
                // to 3 leaves 10-unit gaps at both ends under the outer columns.
                Grid.SetColumnSpan(separator, 3);

                // With RowSpacing 0, each row is exactly 2 + 76 + 2 + 1 = 81 units high; rows 0
                // and 2 are empty spacers around the content.
                var grid = new Grid
                {
                    RowSpacing = 0,
                    Padding = new Thickness(0),

                    // Define grid rows
                    RowDefinitions =
             {
         new RowDefinition {Height = new GridLength(2, GridUnitType.Absolute)},
         new RowDefinition {Height = new GridLength(76, GridUnitType.Absolute)},
         new RowDefinition {Height = new GridLength(2, GridUnitType.Absolute)},
         new RowDefinition {Height = new GridLength(1, GridUnitType.Absolute)},

             },

                    // Define grid columns
                    ColumnDefinitions =
             {
         new ColumnDefinition {Width = new GridLength(10, GridUnitType.Absolute)},
         new ColumnDefinition {Width = new GridLength(70, GridUnitType.Absolute)},
         new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
         new ColumnDefinition {Width = new GridLength(40, GridUnitType.Absolute)},
         new ColumnDefinition {Width = new GridLength(10, GridUnitType.Absolute)},
             },
                    Children =
                    {
                        image,
                        textStack,
                        disclosure,
                        separator,
                    }

                };

                // The grid is wrapped in a zero-spacing vertical StackLayout, which becomes the
                // cell's view.
                var cell = new ViewCell
                {
                    View = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Spacing = 0,
                        Children =
                        {
                            grid
                        }
                    }

                };
                return cell;

            });

            return template;
        }
    }
}
