using System.Diagnostics.CodeAnalysis;
using DraneTro.Core.Services.Localization;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Services.Navigation;

/// <summary>
/// Holds one kept-alive instance of each shell section, keyed by its view model type, so
/// opening a section that is already open shows that instance instead of creating a new one.
/// </summary>
public sealed class KeptShellSections
{
    private readonly Dictionary<Type, IKeptShellViewModel> _sections = new();
    private readonly Dictionary<IKeptShellViewModel, object> _views = new();

    /// <summary>
    /// A language change discards the cached sections.
    /// </summary>
    public KeptShellSections(ILocalizationService localization) =>
        localization.LanguageChanged += Clear;

    /// <summary>
    /// Returns whether this shell already keeps a section of exactly <typeparamref name="TVm"/>
    /// alive.
    /// </summary>
    /// <remarks>
    /// An exact-type lookup: a section kept for a subclass is not returned for its base type.
    /// </remarks>
    public bool TryGet<TVm>([NotNullWhen(true)] out IKeptShellViewModel? section)
        where TVm : IBaseShellViewModel
    {
        return _sections.TryGetValue(typeof(TVm), out section);
    }

    /// <summary>
    /// Caches the section under <typeparamref name="TVm"/> and remembers the view it is
    /// currently shown in.
    /// </summary>
    public void Keep<TVm>(IKeptShellViewModel section)
        where TVm : IBaseShellViewModel
    {
        _sections[typeof(TVm)] = section;
        // The view is held by a weak reference; it is remembered only while still alive, and a
        // dead one leaves any earlier entry in place.
        if (section.View?.TryGetTarget(out IBaseShellView? view) ?? false)
            _views[section] = view;
    }

    /// <summary>
    /// Drops the section from the cache, together with the view remembered for it.
    /// </summary>
    public void Forget(IKeptShellViewModel section)
    {
        // Copied to a list first, since a dictionary cannot be changed while it is enumerated. One
        // section may be kept under several types, and every such key is removed.
        foreach (var type in _sections.Where(pair => pair.Value == section).Select(pair => pair.Key).ToList())
            _sections.Remove(type);
        _views.Remove(section);
    }

    /// <summary>
    /// Returns whether this instance is still cached, so it must not be disposed.
    /// </summary>
    public bool Holds(IKeptShellViewModel section) => _sections.ContainsValue(section);

    /// <summary>
    /// Every cached section.
    /// </summary>
    public IReadOnlyCollection<IKeptShellViewModel> All => _sections.Values;

    /// <summary>
    /// Discards every cached section and disposes it.
    /// </summary>
    public void Clear()
    {
        // Copied and cleared before disposing, so a Dispose that calls back into Holds or Forget
        // sees an empty cache.
        var sections = _sections.Values.ToList();
        _sections.Clear();
        _views.Clear();

        foreach (var section in sections)
            section.Dispose();
    }
}
