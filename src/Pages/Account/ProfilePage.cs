/*
 * Builds the profile screen in code: an email row, change-password and logout buttons, a balance
 * row with a charge button, and a history list inside a grid framed by corner images. Showing the
 * page refreshes the balance and then the candles through the view model, and each button opens a
 * page or ends the session.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Selbetra.Converters;
using Selbetra.Resources;
using Selbetra.Views;
using Selbetra.Views.Common;
using Selbetra.ViewModels.Account;
using Selbetra.Session;

namespace Selbetra.Pages.Account
{
	public partial class ProfilePage : BasePage<ProfilePageViewModel>
	{
		/// <summary>
		/// Registered by name in the name scope set at the end of InitializeComponent.
		/// </summary>
		private SelbetraNavigationBar FakeNavigationBar;
		private CustomButton ChangeButton;
		private CustomButton LogoutButton;
		private CustomButton ChargeButton;
		private SelbetraRepeaterView HistoryPanel;

		public ProfilePage()
		{
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			await ViewModel.UpdateBalance();
			await ViewModel.LoadCandles();
		}

		async void ChangeButtonTapped(object sender, EventArgs args)
		{
			await Navigation.PushAsync(new ChangePasswordPage());
		}

		async void LogoutButtonTapped(object sender, EventArgs args)
		{
			// Session data is cleared before the stack is reset to the main page.
			SelbetraSession.Instance.ClearSessionData();
			await PushToMainPageAndClearStack();
		}

		async void ChargeButtonTapped(object sender, EventArgs args)
		{
			await Navigation.PushAsync(new InAppPurchasePage());
		}

		private void InitializeComponent()
		{
			Resources = new ResourceDictionary();
			Resources.Add("HasElementsConverter", new HasElementsConverter());
			Resources.Add("InverseBoolConverter", new InverseBoolConverter());
			var hasElementsConverter = (IValueConverter)Resources["HasElementsConverter"];

			FakeNavigationBar = new SelbetraNavigationBar();

			// Email row
			var emailTitleLabel = new CustomLabel
			{
				FontSize = 14,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = "EMAIL:",
				TextColor = LayoutResources.TextColor,
				CustomFont = FontResources.RegularFont
			};
			var emailLabel = new CustomLabel
			{
				FontSize = 14,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Start,
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = LayoutResources.TextColor,
				CustomFont = FontResources.RegularFont
			};
			emailLabel.SetBinding(Label.TextProperty, "Email");
			var emailRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0),
				Spacing = 4
			};
			emailRow.Children.Add(emailTitleLabel);
			emailRow.Children.Add(emailLabel);

			// Account buttons
			ChangeButton = new CustomButton
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 32,
				BackgroundColor = LayoutResources.ThemeColor,
				TextColor = LayoutResources.TextColor,
				Text = AppResources.E7ChangeButtonTitle,
				BorderRadius = 4,
				FontSize = 12,
				CustomFont = FontResources.RegularFont
			};
			ChangeButton.SetValue(CustomButton.TextAlignmentProperty, CustomButton.TextAlignments.Center);
			ChangeButton.Clicked += ChangeButtonTapped;
			Grid.SetColumn(ChangeButton, 0);

			LogoutButton = new CustomButton
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 32,
				BackgroundColor = LayoutResources.ThemeColor,
				TextColor = LayoutResources.TextColor,
				Text = AppResources.E7LogoutButtonTitle,
				BorderRadius = 4,
				FontSize = 12,
				CustomFont = FontResources.RegularFont
			};
			LogoutButton.SetValue(CustomButton.TextAlignmentProperty, CustomButton.TextAlignments.Center);
			LogoutButton.Clicked += LogoutButtonTapped;
			Grid.SetColumn(LogoutButton, 1);

			var accountButtonsGrid = new Grid
			{
				ColumnSpacing = 20,
				Padding = new Thickness(0, 4, 0, 4),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			accountButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			accountButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			accountButtonsGrid.Children.Add(ChangeButton);
			accountButtonsGrid.Children.Add(LogoutButton);

			// Balance row
			var balanceTitleLabel = new CustomLabel
			{
				FontSize = 24,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.End,
				Text = AppResources.E10BalanceTitle,
				TextColor = LayoutResources.ThemeTextColor,
				CustomFont = FontResources.RegularFont
			};
			var balanceLabel = new CustomLabel
			{
				FontSize = 24,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				TextColor = LayoutResources.ThemeTextColor,
				CustomFont = FontResources.RegularFont
			};
			balanceLabel.SetBinding(Label.TextProperty, "BalanceRepr");
			var unitLabel = new CustomLabel
			{
				FontSize = 15,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				TranslationY = -3,
				Text = AppResources.E10UnitTitle,
				TextColor = LayoutResources.ThemeTextColor,
				CustomFont = FontResources.RegularFont
			};
			unitLabel.SetBinding(VisualElement.IsVisibleProperty, "DidGetBalance");
			var balanceRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(4),
				Spacing = 4,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			balanceRow.Children.Add(balanceTitleLabel);
			balanceRow.Children.Add(balanceLabel);
			balanceRow.Children.Add(unitLabel);

			ChargeButton = new CustomButton
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 30,
				BackgroundColor = LayoutResources.ThemeColor,
				TextColor = LayoutResources.TextColor,
				Text = AppResources.E7ChargeButtonTitle,
				BorderRadius = 4,
				FontSize = 12,
				CustomFont = FontResources.RegularFont
			};
			ChargeButton.SetValue(CustomButton.TextAlignmentProperty, CustomButton.TextAlignments.Center);
			ChargeButton.Clicked += ChargeButtonTapped;

			var accountPanel = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(30, 5, 30, 30),
				Spacing = 10
			};
			accountPanel.Children.Add(emailRow);
			accountPanel.Children.Add(new BoxView { HeightRequest = 0, Color = Color.Transparent });
			accountPanel.Children.Add(accountButtonsGrid);
			accountPanel.Children.Add(new BoxView { HeightRequest = 0, Color = Color.Transparent });
			accountPanel.Children.Add(new BoxView { HeightRequest = 1, Color = LayoutResources.SeparatorColor });
			accountPanel.Children.Add(balanceRow);
			accountPanel.Children.Add(ChargeButton);
			accountPanel.Children.Add(new BoxView { HeightRequest = 0, Color = Color.Transparent });
			accountPanel.Children.Add(new BoxView { HeightRequest = 1, Color = LayoutResources.SeparatorColor });

			// History header
			var historyHeader = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(30, 0, 30, 0),
				Spacing = 8
			};
			historyHeader.SetBinding(VisualElement.IsVisibleProperty, new Binding("History", converter: hasElementsConverter));
			historyHeader.Children.Add(new Image { Source = "historyicon" });
			historyHeader.Children.Add(new CustomLabel
			{
				FontSize = 15,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.End,
				InputTransparent = true,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = LayoutResources.StrongColor,
				Text = AppResources.HistoryTitle,
				CustomFont = FontResources.RegularFont
			});

			// History panel with rounded frame
			var historyGrid = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			historyGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("History", converter: hasElementsConverter));
			historyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
			historyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
			historyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			historyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
			historyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
			historyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });
			historyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			historyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });

			historyGrid.Children.Add(new BoxView { BackgroundColor = LayoutResources.LightBackgroundColor }, 1, 1);
			historyGrid.Children.Add(new BoxView { BackgroundColor = LayoutResources.LightBackgroundColor }, 3, 1);
			historyGrid.Children.Add(new BoxView { BackgroundColor = LayoutResources.LightBackgroundColor }, 2, 0);
			historyGrid.Children.Add(new BoxView { BackgroundColor = LayoutResources.LightBackgroundColor }, 2, 2);
			historyGrid.Children.Add(new Image { Source = "tl.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.End }, 1, 0);
			historyGrid.Children.Add(new Image { Source = "tr.png", VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.Start }, 3, 0);
			historyGrid.Children.Add(new Image { Source = "br.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.Start }, 3, 2);
			historyGrid.Children.Add(new Image { Source = "bl.png", VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End }, 1, 2);

			HistoryPanel = new SelbetraRepeaterView
			{
				Padding = new Thickness(0),
				Spacing = 0,
				BackgroundColor = LayoutResources.LightBackgroundColor,
				IsClippedToBounds = false
			};
			HistoryPanel.SetBinding(RepeaterView<object>.ItemsSourceProperty, "History");
			HistoryPanel.ItemTemplate = new DataTemplate(LoadDataTemplate);
			historyGrid.Children.Add(HistoryPanel, 2, 1);

			var rootLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 15,
				Padding = new Thickness(0, 0, 0, 15)
			};
			rootLayout.Children.Add(FakeNavigationBar);
			rootLayout.Children.Add(accountPanel);
			rootLayout.Children.Add(historyHeader);
			rootLayout.Children.Add(historyGrid);

			Content = new ScrollView
			{
				Orientation = ScrollOrientation.Vertical,
				IsClippedToBounds = false,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = rootLayout
			};

			// Built in code, so the names BasePage looks up are registered here.
			INameScope names = new NameScope();
			names.RegisterName("FakeNavigationBar", FakeNavigationBar);
			NameScope.SetNameScope(this, names);
		}
	}
}
