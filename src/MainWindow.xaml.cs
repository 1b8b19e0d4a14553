/*
 * Code-behind for the main window. On construction it hides the main controls, types and blinks a
 * loading message, fades the message out, and then shows the controls with a timestamped line in
 * the console box. The sidebar buttons slide a highlight element to a new vertical position by
 * shrinking its width, moving it and growing it back. The tab strip adds bordered tabs before the
 * panel's last child, and each tab's close button removes its own tab. Dragging the window works
 * from a left mouse press.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace NEXO
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Typed one character at a time. Its last character is what blinks afterwards.
        /// </summary>
        private string loadingText = "Loading NEXO...";

        /// <summary>
        /// Only used to give each new tab a unique Name. Post-increment makes the first tab "Tab0",
        /// then "Tab1", and so on.
        /// </summary>
        private int tabCounter = 0;

        public MainWindow()
        {
            InitializeComponent();
            StartLoadingAnimation();
        }

        /// <summary>
        /// Async void so the constructor can start it without waiting. The steps run in order
        /// across awaits on the UI thread, so the controls stay collapsed until the fade-out's
        /// delay has passed.
        /// </summary>
        private async void StartLoadingAnimation()
        {
            LoadingTextBlock.Opacity = 1;
            LoadingTextBlock.Visibility = Visibility.Visible;

            SetUIElementsVisibility(Visibility.Collapsed);

            await TypeLoadingText();

            await FadeOutLoadingText();

            SetUIElementsVisibility(Visibility.Visible);
        }

        /// <summary>
        /// With the 15-character message this takes 15 × 100 ms = 1.5 s to type, plus 3 × 600 ms =
        /// 1.8 s of blinking, about 3.3 s in all.
        /// </summary>
        private async Task TypeLoadingText()
        {
            LoadingTextBlock.Text = string.Empty;

            foreach (char c in loadingText)
            {
                LoadingTextBlock.Text += c;
                await Task.Delay(100);
            }

            for (int i = 0; i < 3; i++)
            {
                await Task.Delay(300);
                // Drops only the last character, so the text flickers between "Loading NEXO.." and
                // the full message.
                LoadingTextBlock.Text = loadingText.Substring(0, loadingText.Length - 1);
                await Task.Delay(300);
                LoadingTextBlock.Text = loadingText;
            }
        }

        private async Task FadeOutLoadingText()
        {
            DoubleAnimation fadeOutAnimation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            // Hidden rather than Collapsed keeps the text block's layout space after it becomes
            // invisible.
            fadeOutAnimation.Completed += (s, e) => LoadingTextBlock.Visibility = Visibility.Hidden;

            LoadingTextBlock.BeginAnimation(UIElement.OpacityProperty, fadeOutAnimation);

            // This delay matches the 0.5 s animation duration, so the caller resumes roughly when
            // the fade ends rather than when it starts.
            await Task.Delay(500);
        }

        private void SetUIElementsVisibility(Visibility visibility)
        {
            NexoTextBlock.Visibility = visibility;
            StatusEllipse.Visibility = visibility;
            CloseButton.Visibility = visibility;
            MinimizeButton.Visibility = visibility;
            CurrentTab.Visibility = visibility;
            MainPageBtn.Visibility = visibility;
            ScriptListBtn.Visibility = visibility;
            UsrSettingsBtn.Visibility = visibility;
            Line1.Visibility = visibility;
            Line2.Visibility = visibility;
            Line3.Visibility = visibility;
            Line4.Visibility = visibility;
            Line5.Visibility = visibility;
            TerminalIcon.Visibility = visibility;
            RightArrowIcon.Visibility = visibility;
            // The console text is rewritten on every call, including the collapsing one. The final
            // visible call therefore sets the timestamp the user sees.
            string currentTime = DateTime.Now.ToString("HH:mm");
            ConsoleTextBox.Text = $"[{currentTime}] Loaded! ✔️";
            ConsoleTextBox.Visibility = visibility;
            ClearConsoleBtn.Visibility = visibility;
            AddTabButton.Visibility = visibility;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MiniBtn_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void MainPageBtn_Click(object sender, RoutedEventArgs e)
        {
            AnimateTab(93);
        }

        private void ScriptListBtn_Click(object sender, RoutedEventArgs e)
        {
            AnimateTab(135);
        }

        private void UsrSettingsBtn_Click(object sender, RoutedEventArgs e)
        {
            AnimateTab(178);
        }

        /// <summary>
        /// Runs in two phases: width from its current value to 0, then, in Completed, the new top
        /// margin and width 0 to 25. The move happens while the element has zero width, so it is
        /// not seen jumping.
        /// </summary>
        private void AnimateTab(double newMarginTop)
        {
            DoubleAnimation hideAnimation = new DoubleAnimation
            {
                From = CurrentTab.Width,
                To = 0,
                Duration = TimeSpan.FromSeconds(0.2),
                EasingFunction = new SineEase { EasingMode = EasingMode.EaseIn }
            };

            hideAnimation.Completed += (s, e) =>
            {
                CurrentTab.Margin = new Thickness(17, newMarginTop, 0, 0);
                DoubleAnimation showAnimation = new DoubleAnimation
                {
                    From = 0,
                    To = 25,
                    Duration = TimeSpan.FromSeconds(0.2),
                    EasingFunction = new SineEase { EasingMode = EasingMode.EaseOut }
                };
                // Starting a new animation on WidthProperty replaces the finished hide animation
                // on the same property.
                CurrentTab.BeginAnimation(WidthProperty, showAnimation);
            };
            CurrentTab.BeginAnimation(WidthProperty, hideAnimation);
        }

        private void ClearConsoleBtn_Click(object sender, RoutedEventArgs e)
        {
            ConsoleTextBox.Text = string.Empty;
        }

        private void AddTabButton_Click(object sender, RoutedEventArgs e)
        {
            AddNewTab();
        }

        /// <summary>
        /// Each tab is a Grid inside a Border. The Border is what goes into TabPanel, which is why
        /// removal goes through the Grid's Parent.
        /// </summary>
        private void AddNewTab()
        {
            var tabGrid = new Grid()
            {
                Width = 56,
                Height = 20,
                Background = Brushes.Transparent,
                Margin = new Thickness(5, 4, 0, 0),
                Name = $"Tab{tabCounter++}"
            };

            var border = new Border()
            {
                BorderBrush = (Brush)new BrushConverter().ConvertFromString("#090909"),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(5),
                Child = tabGrid
            };

            var newTextBlock = new TextBlock()
            {
                Text = "New Tab",
                FontSize = 9,
                Foreground = Brushes.White,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(3, 5, 0, 0)
            };

            tabGrid.Children.Add(newTextBlock);

            var closeButton = new Button()
            {
                Style = (Style)FindResource("NoHoverButtonStyle"),
                Width = 9,
                Height = 9,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(44, 6, 0, 0),
                Tag = tabGrid
            };

            var closeIcon = new PackIcon()
            {
                Kind = PackIconKind.CloseCircle,
                Foreground = Brushes.White,
                Width = 7,
                Height = 7,
            };

            closeButton.Content = closeIcon;

            closeButton.Click += CloseTabButton_Click;
            tabGrid.Children.Add(closeButton);

            // Inserts before the last existing child. For example, with 3 children the new tab
            // goes to index 2. Math.Max keeps an empty panel from producing index -1.
            int newTabIndex = Math.Max(0, TabPanel.Children.Count - 1);
            TabPanel.Children.Insert(newTabIndex, border);
        }

        private void CloseTabButton_Click(object sender, RoutedEventArgs e)
        {
            Button closeButton = (Button)sender;
            Grid tabToRemove = (Grid)closeButton.Tag;
            // Removes the Border, not the Grid, because the Border is the panel's direct child.
            TabPanel.Children.Remove(tabToRemove.Parent as UIElement);
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException if the left button is not down, so other
            // buttons are filtered out first.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
