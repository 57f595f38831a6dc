using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Device;

/// <summary>
/// In-memory holder for the current page origin.
/// </summary>
public class PageOriginProvider : IPageOriginProvider
  {
  private string? _origin;

  /// <summary>
  /// Not persisted; the origin is null after every launch until set.
  /// </summary>
  public string? GetPageOrigin() => _origin;

  public void SetPageOrigin(string? origin) => _origin = origin;
  }
