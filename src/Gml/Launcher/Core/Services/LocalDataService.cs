/*
 * Keeps settings and launch history as two JSON files in one folder, which the constructor creates
 * if it is missing. Settings stay at their defaults until Load reads the file. History is never
 * cached: every ReadLaunches and AddLaunch reads the file again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Gml.Launcher.Models;

namespace Gml.Launcher.Core.Services;

/// <summary>
/// The launcher's local data: launch history and settings, JSON files in its data folder.
/// </summary>
public class LocalDataService
{
    private readonly string _historyFile;
    private readonly string _settingsFile;

    public LocalDataService(string folder)
    {
        Directory.CreateDirectory(folder);
        _historyFile = Path.Combine(folder, "history.json");
        _settingsFile = Path.Combine(folder, "settings.json");
    }

    public LauncherSettings Settings { get; private set; } = new();

    /// <summary>
    /// A missing file, or one holding JSON null, gives default settings. Malformed JSON throws
    /// JsonException.
    /// </summary>
    public void Load() => Settings = Read<LauncherSettings>(_settingsFile) ?? new LauncherSettings();

    public void SaveSettings() => File.WriteAllText(_settingsFile, JsonSerializer.Serialize(Settings));

    /// <summary>
    /// The launches recorded so far, newest first.
    /// </summary>
    public List<LaunchRecord> ReadLaunches() =>
        (Read<List<LaunchRecord>>(_historyFile) ?? new List<LaunchRecord>()).OrderByDescending(x => x.DateTime).ToList();

    /// <summary>
    /// Rewrites the whole file with the stored records, newest first, and the new record in front.
    /// ReadLaunches sorts again on reading, so a record with an older date still lands in its date
    /// order.
    /// </summary>
    public void AddLaunch(LaunchRecord launch) =>
        File.WriteAllText(_historyFile, JsonSerializer.Serialize(ReadLaunches().Prepend(launch)));

    private static T? Read<T>(string file) =>
        File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file)) : default;
}
