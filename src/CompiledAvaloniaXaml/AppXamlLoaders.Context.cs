/*
 * Supplies the service provider that the XAML builders hand to markup extensions and controls,
 * along with property accessors and marker singletons. A Context answers the root, parent stack,
 * value target and URI services itself and resolves the name scope lazily. Any other request goes
 * first to its static providers in array order and then to its parent provider, so contexts chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Data.Core;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Styling;
using Gml.Launcher.Models;

namespace CompiledAvaloniaXaml
{
    public partial class AppXamlLoaders
    {
        public static class XamlIlContext
        {
            /// <summary>
            /// Service provider of one compiled XAML document: its root, the stack of parents being
            /// built (newest first, then the parent provider's), the target of the markup extension
            /// being resolved and the document's base URI.
            /// </summary>
            public class Context<T> : IServiceProvider, IRootObjectProvider, IAvaloniaXamlIlParentStackProvider, IProvideValueTarget, IUriContext
            {
                private readonly IServiceProvider _parent;
                private readonly object[] _staticProviders;
                /// <summary>
                /// PushParent appends to the end of this list, and Parents reverses it so the most
                /// recently pushed parent comes first.
                /// </summary>
                private readonly List<object> _parents = new();
                private INameScope? _nameScope;

                public Context(IServiceProvider parent, object[] staticProviders, string baseUri)
                {
                    _parent = parent;
                    _staticProviders = staticProviders;
                    BaseUri = new Uri(baseUri);
                }

                public T RootObject { get; set; } = default!;
                public object IntermediateRoot { get; set; } = default!;
                public object? ProvideTargetObject { get; set; }
                public object? ProvideTargetProperty { get; set; }
                public Uri BaseUri { get; set; }
                /// <summary>
                /// Resolved once and then cached: the parent's INameScope if it has one, otherwise
                /// a new empty NameScope held by this context.
                /// </summary>
                public INameScope AvaloniaNameScope => _nameScope ??= _parent.GetService(typeof(INameScope)) as INameScope ?? new NameScope();

                object IRootObjectProvider.RootObject => RootObject!;
                object IRootObjectProvider.IntermediateRootObject => IntermediateRoot;
                object IProvideValueTarget.TargetObject => ProvideTargetObject!;
                object IProvideValueTarget.TargetProperty => ProvideTargetProperty!;

                /// <summary>
                /// Example: after PushParent(a) then PushParent(b), with a parent provider whose
                /// Parents are [p], this yields b, a, p. The local list is read when the sequence
                /// is enumerated, not when the property is read.
                /// </summary>
                public IEnumerable<object> Parents => Enumerable.Reverse(_parents)
                    .Concat((_parent.GetService(typeof(IAvaloniaXamlIlParentStackProvider)) as IAvaloniaXamlIlParentStackProvider)?.Parents ?? Array.Empty<object>());

                public void PushParent(object parent) => _parents.Add(parent);

                /// <summary>
                /// Removes the newest entry. Calling it with nothing pushed throws
                /// ArgumentOutOfRangeException, so every PushParent needs exactly one matching
                /// PopParent.
                /// </summary>
                public void PopParent() => _parents.RemoveAt(_parents.Count - 1);

                public object? GetService(Type serviceType)
                {
                    if (serviceType == typeof(IRootObjectProvider) || serviceType == typeof(IAvaloniaXamlIlParentStackProvider)
                        || serviceType == typeof(IProvideValueTarget) || serviceType == typeof(IUriContext))
                        return this;
                    if (serviceType == typeof(INameScope))
                        return AvaloniaNameScope;
                    // A static provider matches when it is an instance of the requested type, and
                    // the first match wins. The parent is asked only when none matches.
                    return _staticProviders.FirstOrDefault(serviceType.IsInstanceOfType) ?? _parent.GetService(serviceType);
                }
            }
        }

        public static class XamlIlHelpers
        {
            /// <summary>
            /// A read-write accessor for Setter.Value, typed object so any value fits. Both lambdas
            /// cast their target to Setter, so any other object throws InvalidCastException.
            /// </summary>
            public static IPropertyInfo SetterValueInfo() =>
                new ClrPropertyInfo(nameof(Setter.Value), o => ((Setter)o).Value, (o, v) => ((Setter)o).Value = v, typeof(object));

            /// <summary>
            /// The setter is null, so a binding through this accessor can read the user's name but
            /// never write it back.
            /// </summary>
            public static IPropertyInfo LauncherUserNameInfo() =>
                new ClrPropertyInfo(nameof(LauncherUser.Name), o => ((LauncherUser)o).Name, null, typeof(string));
        }

        /// <summary>
        /// These sealed classes hold nothing but Singleton. Placing one among a context's static
        /// providers makes GetService return it when its own type is requested.
        /// </summary>
        private sealed class ColorsInstanceFactory
        {
            public static readonly ColorsInstanceFactory Singleton = new();
        }

        private sealed class BackgroundInstanceFactory
        {
            public static readonly BackgroundInstanceFactory Singleton = new();
        }

        private sealed class SidebarComponentScope
        {
            public static readonly SidebarComponentScope Singleton = new();
        }

        private sealed class LogoComponentScope
        {
            public static readonly LogoComponentScope Singleton = new();
        }
    }
}
