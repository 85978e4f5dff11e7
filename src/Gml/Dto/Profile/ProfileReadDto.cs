namespace Gml.Dto.Profile;

/// <summary>
/// A server (profile) as the backend lists it.
/// </summary>
public record ProfileReadDto(string Name, string IconBase64, int Online);
