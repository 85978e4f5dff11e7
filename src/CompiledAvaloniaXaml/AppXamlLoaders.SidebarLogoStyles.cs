using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Gml.Launcher.Views.Components;

namespace CompiledAvaloniaXaml
{
    public partial class AppXamlLoaders
    {
        public static Styles CreateSidebarStyles(IServiceProvider sp)
        {
            var rootObject = new Styles();
            PopulateSidebarStyles(sp, rootObject);
            return rootObject;
        }

        /// <summary>
        /// Styles of SidebarComponent.axaml: the component template, the navigation
        /// buttons, the account button and the text font.
        /// </summary>
        public static unsafe void PopulateSidebarStyles(IServiceProvider sp, Styles rootObject)
        {
            var context = new XamlIlContext.Context<Styles>(sp, new object[] { SidebarComponentScope.Singleton }, "avares://CydaVan/Views/Components/SidebarComponent.axaml");
            context.RootObject = rootObject;
            context.IntermediateRoot = rootObject;
            // The Styles root stays on the parent stack until CompleteStyles pops it.
            context.PushParent(rootObject);

            Selector Sidebar() => Selectors.OfType(null, typeof(SidebarComponent));
            // Matches a Button with the given class anywhere inside a SidebarComponent.
            Selector SidebarButton(string className) => Selectors.Class(Selectors.OfType(Selectors.Descendant(Sidebar()), typeof(Button)), className);
            // Targets the ContentPresenter inside the template of the matched control.
            Selector Presenter(Selector owner) => Selectors.OfType(Selectors.Template(owner), typeof(ContentPresenter));

            // SidebarComponent
            var componentStyle = BeginStyle(context, Sidebar());
            // Taking the address of a static method needs an unsafe context, which is why the
            // method is marked unsafe. The pointer is passed on as nint.
            componentStyle.Add(CreateTemplateSetter(context, (nint)(delegate*<IServiceProvider, object>)&SidebarTemplateClosure.BuildTree));
            EndStyle(context, rootObject, componentStyle);

            // SidebarComponent Button.NavItem
            var navItemStyle = BeginStyle(context, SidebarButton("NavItem"));
            // Later styles in this collection win over earlier ones for the same property, so the
            // :pointerover and Active foregrounds below replace ContentColor.
            navItemStyle.Add(new Setter { Property = TemplatedControl.BackgroundProperty, Value = new ImmutableSolidColorBrush(Colors.Transparent) });
            navItemStyle.Add(CreateResourceSetter(context, TemplatedControl.ForegroundProperty, "ContentColor"));
            // Thickness order is left, top, right, bottom: 12px on the sides and 11px on top and
            // bottom.
            navItemStyle.Add(new Setter { Property = TemplatedControl.PaddingProperty, Value = new Thickness(12, 11, 12, 11) });
            navItemStyle.Add(new Setter { Property = TemplatedControl.CornerRadiusProperty, Value = new CornerRadius(10, 10, 10, 10) });
            navItemStyle.Add(new Setter { Property = ContentControl.HorizontalContentAlignmentProperty, Value = HorizontalAlignment.Left });
            // The d suffix keeps the value a double, which is the type of FontSize.
            navItemStyle.Add(new Setter { Property = TemplatedControl.FontSizeProperty, Value = 14d });
            navItemStyle.Add(new Setter { Property = TemplatedControl.FontWeightProperty, Value = FontWeight.SemiBold });
            EndStyle(context, rootObject, navItemStyle);

            // SidebarComponent Button.NavItem /template/ ContentPresenter
            var navItemPresenterStyle = BeginStyle(context, Presenter(SidebarButton("NavItem")));
            // The presenter takes its background and padding from its Button, so values set on a
            // nav button reach the presenter.
            navItemPresenterStyle.Add(CreateParentButtonBindingSetter(context, ContentPresenter.BackgroundProperty, TemplatedControl.BackgroundProperty));
            navItemPresenterStyle.Add(new Setter { Property = ContentPresenter.CornerRadiusProperty, Value = new CornerRadius(10, 10, 10, 10) });
            navItemPresenterStyle.Add(CreateParentButtonBindingSetter(context, ContentPresenter.PaddingProperty, TemplatedControl.PaddingProperty));
            EndStyle(context, rootObject, navItemPresenterStyle);

            // SidebarComponent Button.NavItem:pointerover /template/ ContentPresenter
            var navItemHoverPresenterStyle = BeginStyle(context, Presenter(Selectors.Class(SidebarButton("NavItem"), ":pointerover")));
            navItemHoverPresenterStyle.Add(CreateResourceSetter(context, ContentPresenter.BackgroundProperty, "SecondaryColorHover"));
            EndStyle(context, rootObject, navItemHoverPresenterStyle);

            // SidebarComponent Button.NavItem:pointerover
            var navItemHoverStyle = BeginStyle(context, Selectors.Class(SidebarButton("NavItem"), ":pointerover"));
            navItemHoverStyle.Add(CreateResourceSetter(context, TemplatedControl.ForegroundProperty, "HeadlineColor"));
            EndStyle(context, rootObject, navItemHoverStyle);

            // SidebarComponent Button.NavItem.Active /template/ ContentPresenter
            var navItemActivePresenterStyle = BeginStyle(context, Presenter(Selectors.Class(SidebarButton("NavItem"), "Active")));
            // This style is added after the hover presenter style, so an active entry keeps this
            // background while it is hovered.
            navItemActivePresenterStyle.Add(CreateResourceSetter(context, ContentPresenter.BackgroundProperty, "FrameBackgroundBorderColor"));
            EndStyle(context, rootObject, navItemActivePresenterStyle);

            // SidebarComponent Button.NavItem.Active
            var navItemActiveStyle = BeginStyle(context, Selectors.Class(SidebarButton("NavItem"), "Active"));
            navItemActiveStyle.Add(CreateResourceSetter(context, TemplatedControl.ForegroundProperty, "HeadlineColor"));
            EndStyle(context, rootObject, navItemActiveStyle);

            // SidebarComponent Button.AccountButton
            var accountButtonStyle = new Style { Selector = SidebarButton("AccountButton") };
            accountButtonStyle.Add(new Setter { Property = TemplatedControl.BackgroundProperty, Value = new ImmutableSolidColorBrush(Colors.Transparent) });
            accountButtonStyle.Add(new Setter { Property = TemplatedControl.PaddingProperty, Value = new Thickness(4, 4, 4, 4) });
            accountButtonStyle.Add(new Setter { Property = TemplatedControl.CornerRadiusProperty, Value = new CornerRadius(10, 10, 10, 10) });
            rootObject.Add(accountButtonStyle);

            // SidebarComponent Button.AccountButton /template/ ContentPresenter
            var accountPresenterStyle = BeginStyle(context, Presenter(SidebarButton("AccountButton")));
            // The presenter background is set here rather than bound to the Button, so only the
            // hover style below changes it.
            accountPresenterStyle.Add(new Setter { Property = ContentPresenter.BackgroundProperty, Value = new ImmutableSolidColorBrush(Colors.Transparent) });
            accountPresenterStyle.Add(new Setter { Property = ContentPresenter.CornerRadiusProperty, Value = new CornerRadius(10, 10, 10, 10) });
            accountPresenterStyle.Add(CreateParentButtonBindingSetter(context, ContentPresenter.PaddingProperty, TemplatedControl.PaddingProperty));
            EndStyle(context, rootObject, accountPresenterStyle);

            // SidebarComponent Button.AccountButton:pointerover /template/ ContentPresenter
            var accountHoverPresenterStyle = BeginStyle(context, Presenter(Selectors.Class(SidebarButton("AccountButton"), ":pointerover")));
            accountHoverPresenterStyle.Add(CreateResourceSetter(context, ContentPresenter.BackgroundProperty, "SecondaryColorHover"));
            EndStyle(context, rootObject, accountHoverPresenterStyle);

            // SidebarComponent TextBlock
            var textStyle = BeginStyle(context, Selectors.OfType(Selectors.Descendant(Sidebar()), typeof(TextBlock)));
            // A dynamic resource, so sidebar text follows later changes to UiFont. The
            // StaticResource setters above are resolved only once.
            textStyle.Add(CreateDynamicResourceSetter(context, TextBlock.FontFamilyProperty, "UiFont"));
            EndStyle(context, rootObject, textStyle);

            CompleteStyles(context, rootObject);
        }

        /// <summary>
        /// Styles of LogoComponent.axaml: the logo as an icon image or as headline text.
        /// </summary>
        public static unsafe void PopulateLogoStyles(IServiceProvider sp, Styles rootObject)
        {
            var context = new XamlIlContext.Context<Styles>(sp, new object[] { LogoComponentScope.Singleton }, "avares://CydaVan/Views/Components/LogoComponent.axaml");
            context.RootObject = rootObject;
            context.IntermediateRoot = rootObject;
            context.PushParent(rootObject);

            // LogoComponent.Icon
            var iconStyle = BeginStyle(context, Selectors.Class(Selectors.OfType(null, typeof(LogoComponent)), "Icon"));
            // The class picks the template: Icon builds the logo image and TextLogo builds the
            // text.
            iconStyle.Add(CreateTemplateSetter(context, (nint)(delegate*<IServiceProvider, object>)&LogoTemplateClosure.Build_1));
            EndStyle(context, rootObject, iconStyle);

            // LogoComponent.TextLogo
            var textLogoStyle = BeginStyle(context, Selectors.Class(Selectors.OfType(null, typeof(LogoComponent)), "TextLogo"));
            textLogoStyle.Add(CreateTemplateSetter(context, (nint)(delegate*<IServiceProvider, object>)&LogoTemplateClosure.Build_2));
            EndStyle(context, rootObject, textLogoStyle);

            CompleteStyles(context, rootObject);
        }

        public static Styles CreateLogoStyles(IServiceProvider sp)
        {
            var rootObject = new Styles();
            PopulateLogoStyles(sp, rootObject);
            return rootObject;
        }

        private static Style BeginStyle(XamlIlContext.Context<Styles> context, Selector selector)
        {
            var style = new Style();
            // The style is pushed before its setters are added, so markup extensions inside them
            // see the style as their parent. EndStyle pops it.
            context.PushParent(style);
            style.Selector = selector;
            return style;
        }

        private static void EndStyle(XamlIlContext.Context<Styles> context, Styles rootObject, Style style)
        {
            context.PopParent();
            // The style is popped first and only then added to the root, once it is fully built.
            rootObject.Add(style);
        }

        private static void CompleteStyles(XamlIlContext.Context<Styles> context, Styles rootObject)
        {
            // Pops the Styles root that the Populate method pushed.
            context.PopParent();
            if ((object)rootObject is StyledElement element)
            {
                NameScope.SetNameScope(element, context.AvaloniaNameScope);
            }
            // Marks the name scope complete once every style is in place.
            context.AvaloniaNameScope.Complete();
        }

        /// <summary>
        /// builder is a function pointer to a static method that takes an IServiceProvider and
        /// returns an object.
        /// </summary>
        private static Setter CreateTemplateSetter(XamlIlContext.Context<Styles> context, nint builder)
        {
            var setter = new Setter();
            context.PushParent(setter);
            setter.Property = TemplatedControl.TemplateProperty;
            var template = new ControlTemplate();
            context.PushParent(template);
            // The template body is not built here. The factory calls builder each time the
            // template is applied, so every control gets its own tree.
            template.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(builder, context);
            context.PopParent();
            setter.Value = template;
            context.PopParent();
            return setter;
        }

        private static Setter CreateResourceSetter(XamlIlContext.Context<Styles> context, AvaloniaProperty property, string key)
        {
            var setter = new Setter();
            context.PushParent(setter);
            setter.Property = property;
            // StaticResource resolves now, while the styles are built. A key that cannot be found
            // throws here, and later changes to the resource are not picked up.
            var resource = new StaticResourceExtension(key);
            // Tells the extension that it targets Setter.Value. It is cleared afterwards so the
            // next extension does not see a stale target.
            context.ProvideTargetProperty = XamlIlHelpers.SetterValueInfo();
            setter.Value = resource.ProvideValue(context);
            context.ProvideTargetProperty = null;
            context.PopParent();
            return setter;
        }

        private static Setter CreateDynamicResourceSetter(XamlIlContext.Context<Styles> context, AvaloniaProperty property, string key)
        {
            var setter = new Setter();
            context.PushParent(setter);
            setter.Property = property;
            var resource = new DynamicResourceExtension(key);
            context.ProvideTargetProperty = XamlIlHelpers.SetterValueInfo();
            setter.Value = resource.ProvideValue(context);
            context.ProvideTargetProperty = null;
            context.PopParent();
            return setter;
        }

        private static Setter CreateParentButtonBindingSetter(XamlIlContext.Context<Styles> context, AvaloniaProperty property, AvaloniaProperty buttonProperty)
        {
            var setter = new Setter();
            context.PushParent(setter);
            setter.Property = property;
            // Walks up to the nearest Button ancestor. Under a /template/ ContentPresenter
            // selector, that is the button that owns the template.
            var path = new CompiledBindingPathBuilder(1)
                .Ancestor(typeof(Button), 0)
                .Property(buttonProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                .Build();
            var binding = new CompiledBindingExtension(path);
            context.ProvideTargetProperty = XamlIlHelpers.SetterValueInfo();
            setter.Value = binding.ProvideValue(context);
            context.ProvideTargetProperty = null;
            context.PopParent();
            return setter;
        }
    }
}
