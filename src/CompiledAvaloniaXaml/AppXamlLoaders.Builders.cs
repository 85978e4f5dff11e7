/*
 * Builds in code the objects behind the app's XAML resources: the colour brushes, the background
 * panel, the two logo templates and the context the sidebar template runs in. Each Build_N takes
 * the service provider its caller passes and creates a new object on every call, so each consumer
 * gets its own instance. The background and logo builders wrap that provider in a
 * XamlIlContext.Context. That context's one static provider is a marker singleton and its base URI
 * is the document's avares address, and the Svg control receives it along with a path.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Gml.Launcher.Views.Components;

namespace CompiledAvaloniaXaml
{
    using Svg = Avalonia.Svg.Skia.Svg;

    public partial class AppXamlLoaders
    {
        /// <summary>
        /// Colors.axaml: one brush per key, in the order of PopulateColorResources.
        /// </summary>
        private static class ColorsBuilders
        {
            /// <summary>
            /// Color.Parse reads #RRGGBB and #AARRGGBB strings. An eight-digit string carries its
            /// alpha byte first, and a string it cannot parse throws when the resource is built.
            /// </summary>
            private static object Solid(string color) => new ImmutableSolidColorBrush(Color.Parse(color));

            /// <summary>
            /// Relative points (0,0) and (0,1) run from the top edge to the bottom edge of whatever
            /// the brush fills, at any size. `from` sits at offset 0 and `to` at offset 1.
            /// </summary>
            private static object Gradient(string from, string to) => new LinearGradientBrush
            {
                StartPoint = new RelativePoint(0, 0, RelativeUnit.Relative),
                EndPoint = new RelativePoint(0, 1, RelativeUnit.Relative),
                GradientStops = { new GradientStop(Color.Parse(from), 0), new GradientStop(Color.Parse(to), 1) }
            };

            /// <summary>
            /// Build_1 to Build_28 follow the key order of PopulateColorResources, so inserting or
            /// removing one moves every later key onto the wrong brush. Some values repeat;
            /// Build_1, Build_14 and Build_21 pass the same string, yet each call still makes a
            /// separate brush.
            /// </summary>
            public static object Build_1(IServiceProvider sp) => Solid("#1EE3A4");
            public static object Build_2(IServiceProvider sp) => Solid("#4BEBB8");
            public static object Build_3(IServiceProvider sp) => Solid("#1F1EE3A4");
            public static object Build_4(IServiceProvider sp) => Solid("#F2F5F4");
            public static object Build_5(IServiceProvider sp) => Solid("#8E9A96");
            public static object Build_6(IServiceProvider sp) => Solid("#0D1311");
            public static object Build_7(IServiceProvider sp) => Solid("#121A17");
            public static object Build_8(IServiceProvider sp) => Solid("#1E2925");
            public static object Build_9(IServiceProvider sp) => Solid("#0C100F");
            public static object Build_10(IServiceProvider sp) => Solid("#18211E");
            public static object Build_11(IServiceProvider sp) => Solid("#0D1512");
            public static object Build_12(IServiceProvider sp) => Solid("#141E1A");
            public static object Build_13(IServiceProvider sp) => Solid("#24302C");
            public static object Build_14(IServiceProvider sp) => Solid("#1EE3A4");
            public static object Build_15(IServiceProvider sp) => Solid("#0D1311");
            public static object Build_16(IServiceProvider sp) => Solid("#F5A524");
            public static object Build_17(IServiceProvider sp) => Solid("#2A3833");
            public static object Build_18(IServiceProvider sp) => Solid("#F05252");
            public static object Build_19(IServiceProvider sp) => Solid("#1FF05252");
            public static object Build_20(IServiceProvider sp) => Solid("#66F05252");
            public static object Build_21(IServiceProvider sp) => Solid("#1EE3A4");
            public static object Build_22(IServiceProvider sp) => Solid("#F5A524");
            public static object Build_23(IServiceProvider sp) => Solid("#FFF4E0");
            public static object Build_24(IServiceProvider sp) => Solid("#F05252");
            public static object Build_25(IServiceProvider sp) => Solid("#8E9A96");
            /// <summary>
            /// Only these two entries are gradient brushes. Unlike the immutable solid brushes they
            /// are mutable objects, and each build creates a new one.
            /// </summary>
            public static object Build_26(IServiceProvider sp) => Gradient("#401EE3A4", "#000D1311");
            public static object Build_27(IServiceProvider sp) => Gradient("#000D1311", "#F00D1311");
            public static object Build_28(IServiceProvider sp) => Solid("#B30D1311");
        }

        /// <summary>
        /// BackgroundComponent.axaml: the Image and Gif templates, each the window background
        /// picture under the overlay.
        /// </summary>
        private static class BackgroundBuilders
        {
            /// <summary>
            /// Build_1 and Build_2 differ only in the SVG path they pass. Both go through Build, so
            /// the two templates share one layout.
            /// </summary>
            public static object Build_1(IServiceProvider sp) => Build(sp, "/Assets/Images/background.svg");

            public static object Build_2(IServiceProvider sp) => Build(sp, "/Assets/Images/background-animated.svg");

            private static Control Build(IServiceProvider sp, string path)
            {
                // BackgroundInstanceFactory.Singleton is the only static provider here, so a
                // request for that type is answered from it and every other service falls through
                // to sp.
                var context = new XamlIlContext.Context<Styles>(sp, new object[] { BackgroundInstanceFactory.Singleton }, "avares://CydaVan/Views/Components/BackgroundComponent.axaml");
                // Children draw in order: the SVG first, then the Border over it, so the
                // BackgroundOverlay brush covers the picture. UniformToFill keeps the picture's
                // aspect ratio and crops what overflows the panel. Both brushes are dynamic
                // resources, so replacing a key updates the panel without rebuilding it.
                return new Panel
                {
                    [!Panel.BackgroundProperty] = new DynamicResourceExtension("BackgroundColor"),
                    Children =
                    {
                        new Svg(context) { Path = path, Stretch = Stretch.UniformToFill },
                        new Border { [!Border.BackgroundProperty] = new DynamicResourceExtension("BackgroundOverlay") }
                    }
                };
            }
        }

        /// <summary>
        /// LogoComponent.axaml: the Icon and TextLogo templates, sized by LogoComponent.Size.
        /// </summary>
        private static class LogoTemplateClosure
        {
            /// <summary>
            /// Width and height both bind to LogoComponent.Size through TemplateBinding, so the
            /// icon stays square and follows Size when it changes.
            /// </summary>
            public static object Build_1(IServiceProvider sp)
            {
                var context = new XamlIlContext.Context<Styles>(sp, new object[] { LogoComponentScope.Singleton }, "avares://CydaVan/Views/Components/LogoComponent.axaml");
                return new Svg(context)
                {
                    Path = "/Assets/Images/logo.svg",
                    [!Layoutable.WidthProperty] = new TemplateBinding(LogoComponent.SizeProperty),
                    [!Layoutable.HeightProperty] = new TemplateBinding(LogoComponent.SizeProperty)
                };
            }

            /// <summary>
            /// Here the same Size becomes the font size, so one Size value scales either template.
            /// The text colour follows the HeadlineColor resource.
            /// </summary>
            public static object Build_2(IServiceProvider sp) => new TextBlock
            {
                Text = "CydaVan",
                FontWeight = FontWeight.Bold,
                VerticalAlignment = VerticalAlignment.Center,
                [!TextBlock.FontSizeProperty] = new TemplateBinding(LogoComponent.SizeProperty),
                [!TextBlock.ForegroundProperty] = new DynamicResourceExtension("HeadlineColor")
            };
        }

        private partial class SidebarTemplateClosure
        {
            /// <summary>
            /// The context of the sidebar template: the styles it belongs to are its root.
            /// </summary>
            public static XamlIlContext.Context<Styles> CreateContext(IServiceProvider sp) =>
                new(sp, new object[] { SidebarComponentScope.Singleton }, "avares://CydaVan/Views/Components/SidebarComponent.axaml")
                {
                    // sp must offer an IRootObjectProvider whose root is Styles. Without that
                    // service, reading RootObject throws a NullReferenceException, and a root of
                    // another type fails the cast.
                    RootObject = (Styles)((IRootObjectProvider)sp.GetService(typeof(IRootObjectProvider))!).RootObject
                };
        }
    }
}
