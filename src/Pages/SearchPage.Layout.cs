/*
 * Builds the search page's view tree in code: a tab bar, a search header with two toggles, and a
 * map or result list.
 */
using System;
using Selbetra.Converters;
using Selbetra.Resources;
using Selbetra.ViewModels;
using Selbetra.Views;
using Selbetra.Views.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Selbetra.Pages
{
    public partial class SearchPage : SelbetraTabbedPage<SearchPageViewModel>
    {
        /// <summary>
        /// The list container starts hidden and the map visible.
        /// </summary>
        void InitializeComponent()
        {
            var inverseBoolConverter = new InverseBoolConverter();
            var switchImageConverter = new SwitchImageConverter();
            Resources = new ResourceDictionary();
            Resources.Add("InverseBoolConverter", inverseBoolConverter);
            Resources.Add("SwitchImageConverter", switchImageConverter);

            var root = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(142) });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var tabBar = new SelbetraTabBar();
            TabBar = tabBar;
            Grid.SetRow(tabBar, 0);
            root.Children.Add(tabBar);

            var header = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            Grid.SetRow(header, 1);
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            header.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });

            var headerBackground = new BoxView { BackgroundColor = LayoutResources.DarkTextColor };
            Grid.SetColumn(headerBackground, 1);
            Grid.SetRow(headerBackground, 0);
            Grid.SetRowSpan(headerBackground, 7);
            Grid.SetColumnSpan(headerBackground, 7);
            header.Children.Add(headerBackground);

            var headerTopLeft = new Image { Source = "tl2.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.End };
            Grid.SetColumn(headerTopLeft, 1);
            Grid.SetRow(headerTopLeft, 0);
            header.Children.Add(headerTopLeft);

            var headerTopRight = new Image { Source = "tr2.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(headerTopRight, 7);
            Grid.SetRow(headerTopRight, 0);
            header.Children.Add(headerTopRight);

            var headerBottomRight = new Image { Source = "br2.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(headerBottomRight, 7);
            Grid.SetRow(headerBottomRight, 6);
            header.Children.Add(headerBottomRight);

            var headerBottomLeft = new Image { Source = "bl2.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End };
            Grid.SetColumn(headerBottomLeft, 1);
            Grid.SetRow(headerBottomLeft, 6);
            header.Children.Add(headerBottomLeft);

            var searchGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, HeightRequest = 40 };
            Grid.SetRow(searchGrid, 2);
            Grid.SetColumn(searchGrid, 3);
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });

            var searchEntry = new CustomEntry
            {
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                TextColor = LayoutResources.TextColor,
                FontFamily = FontResources.TFFontFamily
            };
            Grid.SetColumnSpan(searchEntry, 3);
            searchEntry.SetValue(CustomEntry.CustomPaddingProperty, "10, 0, 42, 0");
            searchEntry.SetValue(CustomEntry.VerticalTextAlignmentProperty, (TextAlignment?)TextAlignment.Center);
            searchEntry.TextChanged += OnTextChanged;
            searchEntry.Completed += OnSearchEntryCompleted;
            searchEntry.SetValue(CustomEntry.BackgroundResourceProperty, "bg_input_darkgray");
            searchEntry.SetBinding(Entry.TextProperty, "SearchKeyword");
            searchGrid.Children.Add(searchEntry);

            var searchButton = new CustomButton
            {
                WidthRequest = 32,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Image = "searchicon"
            };
            Grid.SetColumn(searchButton, 1);
            searchButton.SetValue(CustomButton.CustomPaddingProperty, "0");
            searchButton.Clicked += ActionSearch;
            searchGrid.Children.Add(searchButton);

            header.Children.Add(searchGrid);

            var nearbyButton = new CustomButton
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Image = "perto_mim_2",
                HeightRequest = 40,
                Text = AppResources.E12NearbyButtonTitle,
                BackgroundColor = Color.Transparent,
                FontSize = 13,
                TextColor = LayoutResources.TextColor,
                CustomFont = FontResources.LightFont
            };
            NearbyButton = nearbyButton;
            Grid.SetRow(nearbyButton, 2);
            Grid.SetColumn(nearbyButton, 5);
            nearbyButton.SetValue(CustomButton.TextAlignmentProperty, CustomButton.TextAlignments.Left);
            nearbyButton.SetValue(CustomButton.CustomPaddingProperty, "10, 0, 0, 0");
            nearbyButton.Clicked += ActionNearby;
            header.Children.Add(nearbyButton);

            var toggles = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            Grid.SetRow(toggles, 4);
            Grid.SetColumn(toggles, 3);
            Grid.SetColumnSpan(toggles, 3);

            var saintChurchToggle = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            SaintChurchToggle = saintChurchToggle;
            var searchTypeTap = new TapGestureRecognizer();
            searchTypeTap.Tapped += TogglerSearchTypeAction;
            saintChurchToggle.GestureRecognizers.Add(searchTypeTap);

            saintChurchToggle.Children.Add(new CustomLabel
            {
                Text = AppResources.ToogleChurchSaints,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                TextColor = LayoutResources.TextColor,
                CustomFont = FontResources.LightFont
            });

            var typeSwitch = new Image
            {
                WidthRequest = 48,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            TypeSwitch = typeSwitch;
            typeSwitch.SetBinding(Image.SourceProperty, new Binding("QueryChurches", converter: switchImageConverter));
            saintChurchToggle.Children.Add(typeSwitch);

            saintChurchToggle.Children.Add(new CustomLabel
            {
                Text = AppResources.ToogleChurchSaints2,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                TextColor = LayoutResources.TextColor,
                CustomFont = FontResources.LightFont
            });
            toggles.Children.Add(saintChurchToggle);

            var gridSelection = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                IsVisible = true,
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            GridSelection = gridSelection;
            var viewTypeTap = new TapGestureRecognizer();
            viewTypeTap.Tapped += TogglerViewTypeAction;
            gridSelection.GestureRecognizers.Add(viewTypeTap);

            gridSelection.Children.Add(new CustomLabel
            {
                Text = AppResources.ToogleMapList,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                TextColor = LayoutResources.TextColor,
                CustomFont = FontResources.LightFont
            });

            var viewModeSwitch = new Image
            {
                WidthRequest = 48,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ViewModeSwitch = viewModeSwitch;
            viewModeSwitch.SetBinding(Image.SourceProperty, new Binding("ListMode", converter: switchImageConverter));
            gridSelection.Children.Add(viewModeSwitch);

            gridSelection.Children.Add(new CustomLabel
            {
                Text = AppResources.ToogleMapList2,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                TextColor = LayoutResources.TextColor,
                CustomFont = FontResources.LightFont
            });
            toggles.Children.Add(gridSelection);

            header.Children.Add(toggles);
            root.Children.Add(header);

            var wrapper = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(10)
            };
            Wrapper = wrapper;
            Grid.SetRow(wrapper, 2);

            var listContainer = new Grid
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ListContainer = listContainer;

            var noResults = new Grid { Padding = new Thickness(0, 20) };
            noResults.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasResults", converter: inverseBoolConverter));
            noResults.Children.Add(new CustomLabel
            {
                FontSize = 15,
                TextColor = Color.White,
                XAlign = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = AppResources.SearchNoResults,
                CustomFont = FontResources.RegularFont
            });
            listContainer.Children.Add(noResults);

            var list = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorColor = Color.Transparent,
                HasUnevenRows = false,
                RowHeight = 81
            };
            List = list;
            list.ItemSelected += ListItemSelected;
            list.SetBinding(ListView.ItemsSourceProperty, "Results");
            list.SetBinding(VisualElement.IsVisibleProperty, "HasResults");
            list.ItemTemplate = loadTemplate();
            listContainer.Children.Add(list);
            wrapper.Children.Add(listContainer);

            var mapContainer = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true
            };
            MapContainer = mapContainer;
            mapContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
            mapContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mapContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
            mapContainer.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });
            mapContainer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mapContainer.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });

            var mapBackground = new BoxView { BackgroundColor = LayoutResources.DarkTextColor };
            Grid.SetColumn(mapBackground, 0);
            Grid.SetRow(mapBackground, 0);
            Grid.SetRowSpan(mapBackground, 3);
            Grid.SetColumnSpan(mapBackground, 3);
            mapContainer.Children.Add(mapBackground);

            var map = new NativeMap
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Map = map;
            Grid.SetRow(map, 0);
            Grid.SetRowSpan(map, 3);
            Grid.SetColumn(map, 0);
            Grid.SetColumnSpan(map, 3);
            mapContainer.Children.Add(map);

            var mapTopLeft = new Image { Source = "tl2.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.End };
            Grid.SetColumn(mapTopLeft, 0);
            Grid.SetRow(mapTopLeft, 0);
            mapContainer.Children.Add(mapTopLeft);

            var mapTopRight = new Image { Source = "tr2.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(mapTopRight, 2);
            Grid.SetRow(mapTopRight, 0);
            mapContainer.Children.Add(mapTopRight);

            var mapBottomRight = new Image { Source = "br2.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(mapBottomRight, 2);
            Grid.SetRow(mapBottomRight, 2);
            mapContainer.Children.Add(mapBottomRight);

            var mapBottomLeft = new Image { Source = "bl2.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End };
            Grid.SetColumn(mapBottomLeft, 0);
            Grid.SetRow(mapBottomLeft, 2);
            mapContainer.Children.Add(mapBottomLeft);

            wrapper.Children.Add(mapContainer);
            root.Children.Add(wrapper);

            Content = root;

            // Built in code, so the names SelbetraTabbedPage looks up are registered here.
            INameScope names = new NameScope();
            names.RegisterName("TabBar", tabBar);
            NameScope.SetNameScope(this, names);
        }

    }
}
