/*
 * Builds two Avalonia XAML roots in code: a resource dictionary of 28 keyed entries whose values
 * come from builder functions, and a Styles collection holding two template styles for
 * BackgroundComponent. Each Create method makes an empty root and passes it to its Populate
 * method. Populate builds a XamlIlContext from the service provider, a singleton factory object
 * and the source avares URI, then registers entries that hold static function pointers plus that
 * shared context. No value is built here; each builder runs later through the context. Both
 * Populate methods end by handling the context's name scope.
 */
#pragma warning disable 105
#pragma warning disable 108
#pragma warning disable 810
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Styling;
using Gml.Launcher.Views.Components;
#nullable disable
namespace CompiledAvaloniaXaml
{
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class AppXamlLoaders {
        /// <summary>
        /// Fills a dictionary it is given rather than making one, so the capacity reserve adds to
        /// whatever Count the dictionary already has.
        /// </summary>
        public static unsafe void PopulateColorResources(System.IServiceProvider serviceProvider, global::Avalonia.Controls.ResourceDictionary rootInstance)
        {
            // One context is shared by every deferred entry below, so each builder sees the same
            // service provider, parent-object array and source URI.
            XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary> context = new XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary>(serviceProvider, new object[] { ColorsInstanceFactory.Singleton }, "avares://CydaVan/Assets/Styles/Colors.axaml");
            // Root and intermediate root are both the dictionary itself, and both are set before
            // any entry is registered, so a builder invoked later resolves this dictionary as its
            // root.
            context.RootObject = rootInstance;
            context.IntermediateRoot = rootInstance;
            // The reserve of 28 matches the 28 AddDeferred calls below, so adding or removing
            // an entry should change this figure too.
            rootInstance.EnsureCapacity(rootInstance.Count + 28);
            // AddDeferred stores the key with a factory instead of a value, so Build_1 runs only
            // when "PrimaryColor" is first looked up, and a failing builder surfaces at lookup
            // time, not during this call. Build numbers pair with keys by position, so reordering
            // pointers moves values between keys.
            rootInstance.AddDeferred("PrimaryColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_1, context));
            rootInstance.AddDeferred("PrimaryColorHover", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_2, context));
            rootInstance.AddDeferred("PrimaryTransparentColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_3, context));
            rootInstance.AddDeferred("HeadlineColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_4, context));
            rootInstance.AddDeferred("ContentColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_5, context));
            rootInstance.AddDeferred("BackgroundColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_6, context));
            rootInstance.AddDeferred("FrameBackgroundColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_7, context));
            rootInstance.AddDeferred("FrameBackgroundBorderColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_8, context));
            rootInstance.AddDeferred("SecondaryColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_9, context));
            rootInstance.AddDeferred("SecondaryColorHover", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_10, context));
            rootInstance.AddDeferred("FormBackgroundColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_11, context));
            rootInstance.AddDeferred("FormBackgroundHoverColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_12, context));
            rootInstance.AddDeferred("FormBorderColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_13, context));
            rootInstance.AddDeferred("FormBorderHoverColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_14, context));
            rootInstance.AddDeferred("PrimaryTextColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_15, context));
            rootInstance.AddDeferred("AccentOrangeColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_16, context));
            rootInstance.AddDeferred("BadgeBorder", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_17, context));
            rootInstance.AddDeferred("DangerColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_18, context));
            rootInstance.AddDeferred("DangerBoxBackground", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_19, context));
            rootInstance.AddDeferred("DangerBoxBorder", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_20, context));
            rootInstance.AddDeferred("CakeTealColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_21, context));
            rootInstance.AddDeferred("CakeOrangeColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_22, context));
            rootInstance.AddDeferred("CakeCreamColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_23, context));
            rootInstance.AddDeferred("CakeRedColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_24, context));
            rootInstance.AddDeferred("CakePlateColor", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_25, context));
            // The values are typed as object, so a builder may return any resource type, not only
            // a colour.
            rootInstance.AddDeferred("ProfileLinearGradient", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_26, context));
            rootInstance.AddDeferred("ProfileImageLinearGradient", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_27, context));
            rootInstance.AddDeferred("BackgroundOverlay", XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate*<IServiceProvider, object>)&ColorsBuilders.Build_28, context));
            // The name scope is attached only when the root is a StyledElement; the Complete call
            // below runs either way.
            if ((object)rootInstance is global::Avalonia.StyledElement styledRoot) {NameScope.SetNameScope(styledRoot, context.AvaloniaNameScope);}
            // Complete runs after all 28 entries are registered, closing the scope to further
            // registrations.
            context.AvaloniaNameScope.Complete();
        }
        /// <summary>
        /// Returns a fresh dictionary that holds exactly the 28 deferred entries added by the
        /// Populate method.
        /// </summary>
        public static global::Avalonia.Controls.ResourceDictionary CreateColorResources(System.IServiceProvider serviceProvider)
        {
            global::Avalonia.Controls.ResourceDictionary rootInstance;
            rootInstance = new global::Avalonia.Controls.ResourceDictionary();
            PopulateColorResources(serviceProvider, rootInstance);
            return rootInstance;
        }
        /// <summary>
        /// Same shape as the colour loader, but the root is a Styles collection and the context
        /// points at the BackgroundComponent document.
        /// </summary>
        public static unsafe void PopulateBackgroundStyles(System.IServiceProvider serviceProvider, global::Avalonia.Styling.Styles rootInstance)
        {
            XamlIlContext.Context<global::Avalonia.Styling.Styles> context = new XamlIlContext.Context<global::Avalonia.Styling.Styles>(serviceProvider, new object[] { BackgroundInstanceFactory.Singleton }, "avares://CydaVan/Views/Components/BackgroundComponent.axaml");
            context.RootObject = rootInstance;
            context.IntermediateRoot = rootInstance;
            // OfType matches BackgroundComponent by exact type, not subclasses, and Class narrows
            // it to instances carrying the "Image" class.
            Style imageStyle = new Style { Selector = Selectors.Class(Selectors.OfType(null, typeof(BackgroundComponent)), "Image") };
            // The setter replaces the control's Template. The template content is a deferred
            // factory over Build_1, so the visual tree is produced by calling the builder when the
            // template is applied, not while the style is created.
            imageStyle.Add(new Setter { Property = TemplatedControl.TemplateProperty, Value = new ControlTemplate { Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&BackgroundBuilders.Build_1, context) } });
            rootInstance.Add(imageStyle);
            // Identical to the image style except for the "Gif" class and Build_2. A control
            // carrying both classes matches both styles, and the one added later takes precedence
            // for the Template property.
            Style gifStyle = new Style { Selector = Selectors.Class(Selectors.OfType(null, typeof(BackgroundComponent)), "Gif") };
            gifStyle.Add(new Setter { Property = TemplatedControl.TemplateProperty, Value = new ControlTemplate { Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((IntPtr)(delegate*<IServiceProvider, object>)&BackgroundBuilders.Build_2, context) } });
            // Both styles land in the one collection, in this order.
            rootInstance.Add(gifStyle);
            // Styles is not guaranteed to be a StyledElement, so this test decides whether the
            // name scope is attached; Complete still follows.
            if ((object)rootInstance is global::Avalonia.StyledElement styledRoot) {NameScope.SetNameScope(styledRoot, context.AvaloniaNameScope);}
            // Completing the scope after both styles are added means names registered by either
            // template's builder share this one scope.
            context.AvaloniaNameScope.Complete();
        }
        /// <summary>
        /// Returns a new Styles collection holding only the two background template styles, image
        /// first, then gif.
        /// </summary>
        public static global::Avalonia.Styling.Styles CreateBackgroundStyles(System.IServiceProvider serviceProvider)
        {
            global::Avalonia.Styling.Styles rootInstance;
            rootInstance = new global::Avalonia.Styling.Styles();
            PopulateBackgroundStyles(serviceProvider, rootInstance);
            return rootInstance;
        }
    }
}
