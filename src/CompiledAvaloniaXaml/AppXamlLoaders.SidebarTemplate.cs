/*
 * Builds the visual tree for a sidebar template. The root is a fixed-width Border holding a
 * five-row Grid. The Grid contains a faint decorative ellipse, a logo and title row, four
 * navigation buttons, and a bottom area with an online-count card and an account row with a logout
 * button. BuildTree works depth-first: for each element it creates it, adds it to its parent, sets
 * its properties and then closes it. A parent stack on the shared context is pushed and popped in
 * step, so each resource lookup starts at the element being built. Theme values come from named
 * resources routed through SetResource. Commands, active flags and the online count come from
 * template bindings to SidebarComponent properties, and the user name comes from compiled
 * bindings.
 */
#pragma warning disable 1584,1711,1572,1581,1580
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Svg.Skia;
using Gml.Launcher.Views.Components;

namespace CompiledAvaloniaXaml
{
    using Svg = Avalonia.Svg.Skia.Svg;

    public partial class AppXamlLoaders
    {
        private partial class SidebarTemplateClosure
        {
            /// <summary>
            /// Returns the finished root Border typed as object. The caller's service provider is
            /// handed to CreateContext, and the context it returns is what every markup extension
            /// and every Svg control below reads from.
            /// </summary>
            public static object BuildTree(global::System.IServiceProvider param)
            {
                // The context carries the parent stack, the property currently being provided and
                // the intermediate root, and it is threaded through the whole build.
                var context = CreateContext(param);
                var root = new Border();
                // IntermediateRoot is set before any extension runs, so extensions evaluated
                // during construction can reach the tree's root while the tree is still
                // incomplete.
                context.IntermediateRoot = root;
                // This BeginInit is matched by the EndInit just before the return. Every element
                // below gets the same bracket, and children always call EndInit before their
                // parents, so an element counts as initialized only once its whole subtree is in
                // place.
                root.BeginInit();
                // Every PushParent below is matched by a PopParent in reverse order. An extra or
                // missing push or pop would make later resource lookups start from the wrong
                // element.
                context.PushParent(root);
                // A width of 300, with a 1-unit right border and 20-unit padding on each side,
                // leaves 259 units for the grid (300 - 1 - 20 - 20).
                root.SetValue(Layoutable.WidthProperty, 300, BindingPriority.LocalValue);
                // ProvideTargetProperty is set only around each ProvideValue call, so the
                // extension knows which property it is resolving for. It is cleared straight
                // afterwards so it cannot leak into the next extension.
                context.ProvideTargetProperty = Border.BackgroundProperty;
                var rootBackground = new StaticResourceExtension("SecondaryColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                // A resource extension can hand back either a finished value or an IBinding.
                // SetResource picks Bind or SetValue to match, so this same call shape is used for
                // every static resource in the tree.
                SetResource(root, Border.BackgroundProperty, rootBackground);
                context.ProvideTargetProperty = Border.BorderBrushProperty;
                var rootBorderBrush = new StaticResourceExtension("FrameBackgroundBorderColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(root, Border.BorderBrushProperty, rootBorderBrush);
                // Only the right edge has thickness, which draws a single vertical divider along
                // the sidebar's right side.
                root.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 1, 0), BindingPriority.LocalValue);
                root.SetValue(Decorator.PaddingProperty, new Thickness(20, 24, 20, 24), BindingPriority.LocalValue);

                var layoutGrid = new Grid();
                layoutGrid.BeginInit();
                root.Child = layoutGrid;
                context.PushParent(layoutGrid);
                // Rows are: 0 Auto for the brand, 1 a fixed 36-unit gap, 2 Auto for navigation, 3
                // Star, 4 Auto for the bottom panel. Rows 1 and 3 hold no children, and the Star
                // row absorbs all leftover height, which pushes row 4 to the bottom. Example: a
                // 700-tall grid whose Auto rows measure 70, 200 and 150 gives row 3 a height of
                // 700 - 70 - 36 - 200 - 150 = 244.
                var rowDefinitions = new RowDefinitions();
                rowDefinitions.Capacity = 5;
                rowDefinitions.Add(new RowDefinition(GridLength.Auto));
                rowDefinitions.Add(new RowDefinition(new GridLength(36, GridUnitType.Pixel)));
                rowDefinitions.Add(new RowDefinition(GridLength.Auto));
                rowDefinitions.Add(new RowDefinition(GridLength.Star));
                rowDefinitions.Add(new RowDefinition(GridLength.Auto));
                layoutGrid.RowDefinitions = rowDefinitions;
                // With clipping off, the glow can draw outside the grid's own area even though its
                // negative margins push it up and left, instead of being cut at the grid's edge.
                layoutGrid.SetValue(Visual.ClipToBoundsProperty, false, BindingPriority.LocalValue);

                // The glow is added before the brand panel. Both share row 0 with no z-index set,
                // so the glow is drawn underneath the logo and title.
                var glow = new Ellipse();
                glow.BeginInit();
                layoutGrid.Children.Add(glow);
                context.PushParent(glow);
                glow.SetValue(Grid.RowProperty, 0, BindingPriority.LocalValue);
                glow.SetValue(Layoutable.WidthProperty, 180, BindingPriority.LocalValue);
                glow.SetValue(Layoutable.HeightProperty, 180, BindingPriority.LocalValue);
                context.ProvideTargetProperty = Shape.FillProperty;
                var glowFill = new StaticResourceExtension("PrimaryColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(glow, Shape.FillProperty, glowFill);
                // At 6% opacity the PrimaryColor fill shows only as a faint tint behind the brand
                // row.
                glow.SetValue(Visual.OpacityProperty, 0.06, BindingPriority.LocalValue);
                glow.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.LocalValue);
                glow.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top, BindingPriority.LocalValue);
                // With Left/Top alignment, the -90/-110 margins place the 180-unit circle's centre
                // at (0, -20) from the row's top-left corner. The same margins shrink its measured
                // size to 90 by 70, so the Auto row 0 is at least 70 tall.
                glow.SetValue(Layoutable.MarginProperty, new Thickness(-90, -110, 0, 0), BindingPriority.LocalValue);
                context.PopParent();
                glow.EndInit();

                var brandPanel = new StackPanel();
                brandPanel.BeginInit();
                layoutGrid.Children.Add(brandPanel);
                context.PushParent(brandPanel);
                brandPanel.SetValue(Grid.RowProperty, 0, BindingPriority.LocalValue);
                brandPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                brandPanel.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);
                brandPanel.SetValue(Layoutable.MarginProperty, new Thickness(6, 0, 0, 0), BindingPriority.LocalValue);
                // The logo, like the Svg icons below, is never pushed on the parent stack because
                // no markup extension resolves against it.
                var logo = new LogoComponent();
                logo.BeginInit();
                brandPanel.Children.Add(logo);
                logo.Classes.Add("Icon");
                logo.SetValue(LogoComponent.SizeProperty, 26, BindingPriority.LocalValue);
                logo.EndInit();
                var brandTitle = new TextBlock();
                brandTitle.BeginInit();
                brandPanel.Children.Add(brandTitle);
                context.PushParent(brandTitle);
                brandTitle.SetValue(TextBlock.TextProperty, "CydaVan", BindingPriority.LocalValue);
                brandTitle.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.FontFamilyProperty;
                // Unlike the static lookups elsewhere, this DynamicResource result is attached
                // with Bind, so the title's font follows later changes to the HeadlineFont
                // resource.
                var headlineFont = new DynamicResourceExtension("HeadlineFont").ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(brandTitle, TextBlock.FontFamilyProperty, headlineFont, null);
                brandTitle.SetValue(TextBlock.FontSizeProperty, 19, BindingPriority.LocalValue);
                brandTitle.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var brandTitleForeground = new StaticResourceExtension("HeadlineColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(brandTitle, TextBlock.ForegroundProperty, brandTitleForeground);
                context.PopParent();
                brandTitle.EndInit();
                context.PopParent();
                brandPanel.EndInit();

                var navPanel = new StackPanel();
                navPanel.BeginInit();
                layoutGrid.Children.Add(navPanel);
                context.PushParent(navPanel);
                navPanel.SetValue(Grid.RowProperty, 2, BindingPriority.LocalValue);
                navPanel.SetValue(StackPanel.SpacingProperty, 6, BindingPriority.LocalValue);

                var homeButton = new Button();
                homeButton.BeginInit();
                navPanel.Children.Add(homeButton);
                context.PushParent(homeButton);
                homeButton.Classes.Add("NavItem");
                // The template binding reads IsHomeActive from the templated SidebarComponent.
                // BindClass adds the Active class while the flag is true and removes it when
                // false, so styles can single out the current page's item.
                var homeActive = new TemplateBinding(SidebarComponent.IsHomeActiveProperty).ProvideValue();
                StyledElementExtensions.BindClass(homeButton, "Active", homeActive, null);
                // A click runs whatever command the owning SidebarComponent holds in HomeCommand.
                // If that property is null, the button has no command to run.
                AvaloniaObjectExtensions.Bind(homeButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.HomeCommandProperty).ProvideValue(), null);
                homeButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                var homeContent = new StackPanel();
                homeContent.BeginInit();
                homeButton.Content = homeContent;
                context.PushParent(homeContent);
                homeContent.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                homeContent.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);
                // The context is passed to the Svg control as its service provider, which it can
                // use when resolving the relative asset path. Each icon is a fixed 18 by 18
                // square.
                var homeIcon = new Svg(context);
                homeIcon.BeginInit();
                homeContent.Children.Add(homeIcon);
                homeIcon.SetValue(Svg.PathProperty, "/Assets/Images/home.svg", BindingPriority.LocalValue);
                homeIcon.SetValue(Layoutable.WidthProperty, 18, BindingPriority.LocalValue);
                homeIcon.SetValue(Layoutable.HeightProperty, 18, BindingPriority.LocalValue);
                homeIcon.EndInit();
                var homeLabel = new TextBlock();
                homeLabel.BeginInit();
                homeContent.Children.Add(homeLabel);
                // The label is read once from the resource class at build time and stored as a
                // local value, so it is not bound and will not refresh by itself.
                homeLabel.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.HomeNav, BindingPriority.LocalValue);
                homeLabel.EndInit();
                context.PopParent();
                homeContent.EndInit();
                context.PopParent();
                homeButton.EndInit();

                // Built exactly like the home button, but wired to the mods flag and command and
                // shown with the document icon.
                var modsButton = new Button();
                modsButton.BeginInit();
                navPanel.Children.Add(modsButton);
                context.PushParent(modsButton);
                modsButton.Classes.Add("NavItem");
                var modsActive = new TemplateBinding(SidebarComponent.IsModsActiveProperty).ProvideValue();
                StyledElementExtensions.BindClass(modsButton, "Active", modsActive, null);
                AvaloniaObjectExtensions.Bind(modsButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.ModsCommandProperty).ProvideValue(), null);
                modsButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                var modsContent = new StackPanel();
                modsContent.BeginInit();
                modsButton.Content = modsContent;
                context.PushParent(modsContent);
                modsContent.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                modsContent.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);
                var modsIcon = new Svg(context);
                modsIcon.BeginInit();
                modsContent.Children.Add(modsIcon);
                modsIcon.SetValue(Svg.PathProperty, "/Assets/Images/document.svg", BindingPriority.LocalValue);
                modsIcon.SetValue(Layoutable.WidthProperty, 18, BindingPriority.LocalValue);
                modsIcon.SetValue(Layoutable.HeightProperty, 18, BindingPriority.LocalValue);
                modsIcon.EndInit();
                var modsLabel = new TextBlock();
                modsLabel.BeginInit();
                modsContent.Children.Add(modsLabel);
                modsLabel.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.ModsNav, BindingPriority.LocalValue);
                modsLabel.EndInit();
                context.PopParent();
                modsContent.EndInit();
                context.PopParent();
                modsButton.EndInit();

                // Same layout again, wired to the history flag and command.
                var historyButton = new Button();
                historyButton.BeginInit();
                navPanel.Children.Add(historyButton);
                context.PushParent(historyButton);
                historyButton.Classes.Add("NavItem");
                var historyActive = new TemplateBinding(SidebarComponent.IsHistoryActiveProperty).ProvideValue();
                StyledElementExtensions.BindClass(historyButton, "Active", historyActive, null);
                AvaloniaObjectExtensions.Bind(historyButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.HistoryCommandProperty).ProvideValue(), null);
                historyButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                var historyContent = new StackPanel();
                historyContent.BeginInit();
                historyButton.Content = historyContent;
                context.PushParent(historyContent);
                historyContent.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                historyContent.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);
                var historyIcon = new Svg(context);
                historyIcon.BeginInit();
                historyContent.Children.Add(historyIcon);
                historyIcon.SetValue(Svg.PathProperty, "/Assets/Images/history.svg", BindingPriority.LocalValue);
                historyIcon.SetValue(Layoutable.WidthProperty, 18, BindingPriority.LocalValue);
                historyIcon.SetValue(Layoutable.HeightProperty, 18, BindingPriority.LocalValue);
                historyIcon.EndInit();
                var historyLabel = new TextBlock();
                historyLabel.BeginInit();
                historyContent.Children.Add(historyLabel);
                historyLabel.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.HistoryNav, BindingPriority.LocalValue);
                historyLabel.EndInit();
                context.PopParent();
                historyContent.EndInit();
                context.PopParent();
                historyButton.EndInit();

                // The fourth and last navigation item, wired to the settings flag and command.
                var settingsButton = new Button();
                settingsButton.BeginInit();
                navPanel.Children.Add(settingsButton);
                context.PushParent(settingsButton);
                settingsButton.Classes.Add("NavItem");
                var settingsActive = new TemplateBinding(SidebarComponent.IsSettingsActiveProperty).ProvideValue();
                StyledElementExtensions.BindClass(settingsButton, "Active", settingsActive, null);
                AvaloniaObjectExtensions.Bind(settingsButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.SettingsCommandProperty).ProvideValue(), null);
                settingsButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                var settingsContent = new StackPanel();
                settingsContent.BeginInit();
                settingsButton.Content = settingsContent;
                context.PushParent(settingsContent);
                settingsContent.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                settingsContent.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);
                var settingsIcon = new Svg(context);
                settingsIcon.BeginInit();
                settingsContent.Children.Add(settingsIcon);
                settingsIcon.SetValue(Svg.PathProperty, "/Assets/Images/settings.svg", BindingPriority.LocalValue);
                settingsIcon.SetValue(Layoutable.WidthProperty, 18, BindingPriority.LocalValue);
                settingsIcon.SetValue(Layoutable.HeightProperty, 18, BindingPriority.LocalValue);
                settingsIcon.EndInit();
                var settingsLabel = new TextBlock();
                settingsLabel.BeginInit();
                settingsContent.Children.Add(settingsLabel);
                settingsLabel.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.SettingsNav, BindingPriority.LocalValue);
                settingsLabel.EndInit();
                context.PopParent();
                settingsContent.EndInit();
                context.PopParent();
                settingsButton.EndInit();
                // Closes the navigation panel: four buttons stacked 6 units apart in row 2,
                // directly under the 36-unit gap.
                context.PopParent();
                navPanel.EndInit();

                // Because row 4 is Auto, this panel keeps its own measured height at the bottom of
                // the grid. Its two children, the online card and the account row, are spaced 12
                // apart.
                var bottomPanel = new StackPanel();
                bottomPanel.BeginInit();
                layoutGrid.Children.Add(bottomPanel);
                context.PushParent(bottomPanel);
                bottomPanel.SetValue(Grid.RowProperty, 4, BindingPriority.LocalValue);
                bottomPanel.SetValue(StackPanel.SpacingProperty, 12, BindingPriority.LocalValue);

                // Rounded card with a 1-unit border on all sides. Its caption and count row sit
                // inside 14/12 padding.
                var onlineCard = new Border();
                onlineCard.BeginInit();
                bottomPanel.Children.Add(onlineCard);
                context.PushParent(onlineCard);
                context.ProvideTargetProperty = Border.BackgroundProperty;
                var onlineCardBackground = new StaticResourceExtension("FrameBackgroundColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(onlineCard, Border.BackgroundProperty, onlineCardBackground);
                context.ProvideTargetProperty = Border.BorderBrushProperty;
                var onlineCardBorderBrush = new StaticResourceExtension("FrameBackgroundBorderColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(onlineCard, Border.BorderBrushProperty, onlineCardBorderBrush);
                onlineCard.SetValue(Border.BorderThicknessProperty, new Thickness(1, 1, 1, 1), BindingPriority.LocalValue);
                onlineCard.SetValue(Border.CornerRadiusProperty, new CornerRadius(12, 12, 12, 12), BindingPriority.LocalValue);
                onlineCard.SetValue(Decorator.PaddingProperty, new Thickness(14, 12, 14, 12), BindingPriority.LocalValue);
                var onlineCardContent = new StackPanel();
                onlineCardContent.BeginInit();
                onlineCard.Child = onlineCardContent;
                context.PushParent(onlineCardContent);
                onlineCardContent.SetValue(StackPanel.SpacingProperty, 8, BindingPriority.LocalValue);
                var onlineCaption = new TextBlock();
                onlineCaption.BeginInit();
                onlineCardContent.Children.Add(onlineCaption);
                context.PushParent(onlineCaption);
                onlineCaption.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.ServersOnlineCaption, BindingPriority.LocalValue);
                onlineCaption.SetValue(TextBlock.FontSizeProperty, 10, BindingPriority.LocalValue);
                onlineCaption.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var onlineCaptionForeground = new StaticResourceExtension("ContentColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(onlineCaption, TextBlock.ForegroundProperty, onlineCaptionForeground);
                context.PopParent();
                onlineCaption.EndInit();
                var onlineRow = new StackPanel();
                onlineRow.BeginInit();
                onlineCardContent.Children.Add(onlineRow);
                context.PushParent(onlineRow);
                onlineRow.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.LocalValue);
                onlineRow.SetValue(StackPanel.SpacingProperty, 8, BindingPriority.LocalValue);
                // The 7-unit dot is centred vertically so it lines up with the taller count text
                // beside it.
                var onlineDot = new Ellipse();
                onlineDot.BeginInit();
                onlineRow.Children.Add(onlineDot);
                context.PushParent(onlineDot);
                onlineDot.SetValue(Layoutable.WidthProperty, 7, BindingPriority.LocalValue);
                onlineDot.SetValue(Layoutable.HeightProperty, 7, BindingPriority.LocalValue);
                context.ProvideTargetProperty = Shape.FillProperty;
                var onlineDotFill = new StaticResourceExtension("PrimaryColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(onlineDot, Shape.FillProperty, onlineDotFill);
                onlineDot.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.LocalValue);
                context.PopParent();
                onlineDot.EndInit();
                var onlineCount = new TextBlock();
                onlineCount.BeginInit();
                onlineRow.Children.Add(onlineCount);
                context.PushParent(onlineCount);
                // TotalOnline is template-bound straight into Text. Whatever that property holds
                // is shown as-is, since no formatting, fallback or null replacement is applied
                // here.
                AvaloniaObjectExtensions.Bind(onlineCount, TextBlock.TextProperty, new TemplateBinding(SidebarComponent.TotalOnlineProperty).ProvideValue(), null);
                onlineCount.SetValue(TextBlock.FontSizeProperty, 13, BindingPriority.LocalValue);
                onlineCount.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var onlineCountForeground = new StaticResourceExtension("HeadlineColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(onlineCount, TextBlock.ForegroundProperty, onlineCountForeground);
                context.PopParent();
                onlineCount.EndInit();
                context.PopParent();
                onlineRow.EndInit();
                context.PopParent();
                onlineCardContent.EndInit();
                context.PopParent();
                onlineCard.EndInit();

                var accountGrid = new Grid();
                accountGrid.BeginInit();
                bottomPanel.Children.Add(accountGrid);
                context.PushParent(accountGrid);
                // The Star column 0 takes whatever width the Auto column 1 leaves. The account
                // button sets no column and lands in 0, while the logout button sets column 1.
                var accountGridColumns = new ColumnDefinitions();
                accountGridColumns.Capacity = 2;
                accountGridColumns.Add(new ColumnDefinition(GridLength.Star));
                accountGridColumns.Add(new ColumnDefinition(GridLength.Auto));
                accountGrid.ColumnDefinitions = accountGridColumns;

                var accountButton = new Button();
                accountButton.BeginInit();
                accountGrid.Children.Add(accountButton);
                context.PushParent(accountButton);
                accountButton.Classes.Add("AccountButton");
                AvaloniaObjectExtensions.Bind(accountButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.ProfileCommandProperty).ProvideValue(), null);
                accountButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                // Stretching the content makes the inner grid fill the button's width, so its Star
                // column has space to grow instead of shrinking to fit the text.
                accountButton.SetValue(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch, BindingPriority.LocalValue);
                var accountLayout = new Grid();
                accountLayout.BeginInit();
                accountButton.Content = accountLayout;
                context.PushParent(accountLayout);
                // Columns are: avatar (Auto), a fixed 12-unit gap, then the name block (Star). The
                // avatar sets no column and lands in 0, and the info panel explicitly takes column
                // 2.
                var accountLayoutColumns = new ColumnDefinitions();
                accountLayoutColumns.Capacity = 3;
                accountLayoutColumns.Add(new ColumnDefinition(GridLength.Auto));
                accountLayoutColumns.Add(new ColumnDefinition(new GridLength(12, GridUnitType.Pixel)));
                accountLayoutColumns.Add(new ColumnDefinition(GridLength.Star));
                accountLayout.ColumnDefinitions = accountLayoutColumns;

                var avatar = new Border();
                avatar.BeginInit();
                accountLayout.Children.Add(avatar);
                context.PushParent(avatar);
                avatar.SetValue(Layoutable.WidthProperty, 34, BindingPriority.LocalValue);
                avatar.SetValue(Layoutable.HeightProperty, 34, BindingPriority.LocalValue);
                avatar.SetValue(Border.CornerRadiusProperty, new CornerRadius(10, 10, 10, 10), BindingPriority.LocalValue);
                context.ProvideTargetProperty = Border.BackgroundProperty;
                var avatarBackground = new StaticResourceExtension("FrameBackgroundBorderColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(avatar, Border.BackgroundProperty, avatarBackground);
                var avatarText = new TextBlock();
                avatarText.BeginInit();
                avatar.Child = avatarText;
                context.PushParent(avatarText);
                // The path starts at the templated parent, reads CurrentUser as an Avalonia
                // property, then reads the user's name through a property-changed accessor. The
                // text therefore updates both when CurrentUser is replaced and when the name on
                // the current object changes.
                var avatarBinding = new CompiledBindingExtension(new CompiledBindingPathBuilder(1)
                    .TemplatedParent()
                    .Property(SidebarComponent.CurrentUserProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                    .Property(XamlIlHelpers.LauncherUserNameInfo(), PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());
                // FallbackValue applies when the path cannot produce a value, for example while
                // CurrentUser is null; the avatar then shows a question mark.
                avatarBinding.FallbackValue = "?";
                context.ProvideTargetProperty = TextBlock.TextProperty;
                // The binding is provided with TextBlock.TextProperty as the target, then attached
                // with Bind like the other bindings in this method.
                var avatarTextBinding = avatarBinding.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(avatarText, TextBlock.TextProperty, avatarTextBinding, null);
                avatarText.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.LocalValue);
                avatarText.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.LocalValue);
                avatarText.SetValue(TextBlock.FontSizeProperty, 15, BindingPriority.LocalValue);
                avatarText.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var avatarTextForeground = new StaticResourceExtension("HeadlineColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(avatarText, TextBlock.ForegroundProperty, avatarTextForeground);
                context.PopParent();
                avatarText.EndInit();
                context.PopParent();
                avatar.EndInit();

                var accountInfo = new StackPanel();
                accountInfo.BeginInit();
                accountLayout.Children.Add(accountInfo);
                context.PushParent(accountInfo);
                // Column 2 skips the 12-unit gap column, leaving a fixed space between the avatar
                // and the name block.
                accountInfo.SetValue(Grid.ColumnProperty, 2, BindingPriority.LocalValue);
                accountInfo.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.LocalValue);
                accountInfo.SetValue(StackPanel.SpacingProperty, 1, BindingPriority.LocalValue);
                var userName = new TextBlock();
                userName.BeginInit();
                accountInfo.Children.Add(userName);
                context.PushParent(userName);
                // Uses the same path as the avatar text, but sets only a TargetNullValue and no
                // FallbackValue.
                var userNameBinding = new CompiledBindingExtension(new CompiledBindingPathBuilder(1)
                    .TemplatedParent()
                    .Property(SidebarComponent.CurrentUserProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                    .Property(XamlIlHelpers.LauncherUserNameInfo(), PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());
                // TargetNullValue swaps a name that resolves to null for a dash. It does not cover
                // a path that fails to resolve, which is the case FallbackValue handles on the
                // avatar.
                userNameBinding.TargetNullValue = "—";
                context.ProvideTargetProperty = TextBlock.TextProperty;
                var userNameTextBinding = userNameBinding.ProvideValue(context);
                context.ProvideTargetProperty = null;
                AvaloniaObjectExtensions.Bind(userName, TextBlock.TextProperty, userNameTextBinding, null);
                userName.SetValue(TextBlock.FontSizeProperty, 13, BindingPriority.LocalValue);
                userName.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var userNameForeground = new StaticResourceExtension("HeadlineColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(userName, TextBlock.ForegroundProperty, userNameForeground);
                context.PopParent();
                userName.EndInit();
                var accountType = new TextBlock();
                accountType.BeginInit();
                accountInfo.Children.Add(accountType);
                context.PushParent(accountType);
                // The account-type caption is a fixed resource string in the smaller 11-point
                // size, below the 13-point name.
                accountType.SetValue(TextBlock.TextProperty, Gml.Launcher.Assets.Resources.Resources.AccountType, BindingPriority.LocalValue);
                accountType.SetValue(TextBlock.FontSizeProperty, 11, BindingPriority.LocalValue);
                context.ProvideTargetProperty = TextBlock.ForegroundProperty;
                var accountTypeForeground = new StaticResourceExtension("ContentColor").ProvideValue(context);
                context.ProvideTargetProperty = null;
                SetResource(accountType, TextBlock.ForegroundProperty, accountTypeForeground);
                context.PopParent();
                accountType.EndInit();
                context.PopParent();
                accountInfo.EndInit();
                context.PopParent();
                accountLayout.EndInit();
                context.PopParent();
                accountButton.EndInit();

                // In column 1 of the account grid, so its Auto width is taken first and the
                // account button gets the rest.
                var logoutButton = new Button();
                logoutButton.BeginInit();
                accountGrid.Children.Add(logoutButton);
                context.PushParent(logoutButton);
                logoutButton.SetValue(Grid.ColumnProperty, 1, BindingPriority.LocalValue);
                logoutButton.Classes.Add("Ghost");
                AvaloniaObjectExtensions.Bind(logoutButton, Button.CommandProperty, new TemplateBinding(SidebarComponent.LogoutCommandProperty).ProvideValue(), null);
                logoutButton.SetValue(InputElement.CursorProperty, new Cursor(StandardCursorType.Hand), BindingPriority.LocalValue);
                logoutButton.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.LocalValue);
                logoutButton.SetValue(Layoutable.MarginProperty, new Thickness(6, 0, 0, 0), BindingPriority.LocalValue);
                // Equal 8-unit padding around the 18-unit icon gives a 34-unit square content box,
                // the same size as the avatar, before any border its Ghost style adds.
                logoutButton.SetValue(TemplatedControl.PaddingProperty, new Thickness(8, 8, 8, 8), BindingPriority.LocalValue);
                var logoutIcon = new Svg(context);
                logoutIcon.BeginInit();
                logoutButton.Content = logoutIcon;
                logoutIcon.SetValue(Svg.PathProperty, "/Assets/Images/logout.svg", BindingPriority.LocalValue);
                logoutIcon.SetValue(Layoutable.WidthProperty, 18, BindingPriority.LocalValue);
                logoutIcon.SetValue(Layoutable.HeightProperty, 18, BindingPriority.LocalValue);
                logoutIcon.EndInit();
                context.PopParent();
                logoutButton.EndInit();
                context.PopParent();
                accountGrid.EndInit();
                context.PopParent();
                bottomPanel.EndInit();
                // Closes the last open levels in reverse order of opening: the layout grid, then
                // the root. After the pop at the root, the parent stack is back to how
                // CreateContext left it.
                context.PopParent();
                layoutGrid.EndInit();
                context.PopParent();
                root.EndInit();
                return root;
            }

            /// <summary>
            /// Applies a resolved resource value to a property. An IBinding is attached with Bind,
            /// so the property follows it; anything else, including null, is stored directly as a
            /// LocalValue.
            /// </summary>
            private static void SetResource(AvaloniaObject target, AvaloniaProperty property, object value)
            {
                if (value is IBinding binding)
                    AvaloniaObjectExtensions.Bind(target, property, binding, null);
                else
                    target.SetValue(property, value, BindingPriority.LocalValue);
            }
        }
    }
}
