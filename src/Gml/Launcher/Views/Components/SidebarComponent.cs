using System.Windows.Input;
using Avalonia;
using Avalonia.Controls.Primitives;
using Gml.Launcher.Models;

namespace Gml.Launcher.Views.Components;

/// <summary>
/// The side panel: brand, the four sections, the players online and the signed-in account.
/// Its template comes from the sidebar styles in AppXamlLoaders.
/// </summary>
public class SidebarComponent : TemplatedControl
{
    public static readonly StyledProperty<bool> IsHomeActiveProperty = AvaloniaProperty.Register<SidebarComponent, bool>(nameof(IsHomeActive));
    public static readonly StyledProperty<bool> IsModsActiveProperty = AvaloniaProperty.Register<SidebarComponent, bool>(nameof(IsModsActive));
    public static readonly StyledProperty<bool> IsHistoryActiveProperty = AvaloniaProperty.Register<SidebarComponent, bool>(nameof(IsHistoryActive));
    public static readonly StyledProperty<bool> IsSettingsActiveProperty = AvaloniaProperty.Register<SidebarComponent, bool>(nameof(IsSettingsActive));
    public static readonly StyledProperty<ICommand?> HomeCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(HomeCommand));
    public static readonly StyledProperty<ICommand?> ModsCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(ModsCommand));
    public static readonly StyledProperty<ICommand?> HistoryCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(HistoryCommand));
    public static readonly StyledProperty<ICommand?> SettingsCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(SettingsCommand));
    public static readonly StyledProperty<ICommand?> ProfileCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(ProfileCommand));
    public static readonly StyledProperty<ICommand?> LogoutCommandProperty = AvaloniaProperty.Register<SidebarComponent, ICommand?>(nameof(LogoutCommand));
    public static readonly StyledProperty<int> TotalOnlineProperty = AvaloniaProperty.Register<SidebarComponent, int>(nameof(TotalOnline));
    public static readonly StyledProperty<LauncherUser?> CurrentUserProperty = AvaloniaProperty.Register<SidebarComponent, LauncherUser?>(nameof(CurrentUser));

    public bool IsHomeActive { get => GetValue(IsHomeActiveProperty); set => SetValue(IsHomeActiveProperty, value); }
    public bool IsModsActive { get => GetValue(IsModsActiveProperty); set => SetValue(IsModsActiveProperty, value); }
    public bool IsHistoryActive { get => GetValue(IsHistoryActiveProperty); set => SetValue(IsHistoryActiveProperty, value); }
    public bool IsSettingsActive { get => GetValue(IsSettingsActiveProperty); set => SetValue(IsSettingsActiveProperty, value); }
    public ICommand? HomeCommand { get => GetValue(HomeCommandProperty); set => SetValue(HomeCommandProperty, value); }
    public ICommand? ModsCommand { get => GetValue(ModsCommandProperty); set => SetValue(ModsCommandProperty, value); }
    public ICommand? HistoryCommand { get => GetValue(HistoryCommandProperty); set => SetValue(HistoryCommandProperty, value); }
    public ICommand? SettingsCommand { get => GetValue(SettingsCommandProperty); set => SetValue(SettingsCommandProperty, value); }
    public ICommand? ProfileCommand { get => GetValue(ProfileCommandProperty); set => SetValue(ProfileCommandProperty, value); }
    public ICommand? LogoutCommand { get => GetValue(LogoutCommandProperty); set => SetValue(LogoutCommandProperty, value); }
    public int TotalOnline { get => GetValue(TotalOnlineProperty); set => SetValue(TotalOnlineProperty, value); }
    public LauncherUser? CurrentUser { get => GetValue(CurrentUserProperty); set => SetValue(CurrentUserProperty, value); }
}
