using System;

namespace Gml.Launcher.Models;

/// <summary>
/// One game start from this launcher, as the history page lists it.
/// </summary>
public record LaunchRecord(string ProfileName, DateTime DateTime);
