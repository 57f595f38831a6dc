using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Reports;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>What the venue holds today for one category, being typed in before Period reconciliation.</summary>
public sealed partial class AlcoholPermitDraft : ObservableObject
{
    /// <summary>The category is carried from the preview row so reconciliation can build its set by value rather than re-reading the form.</summary>
    public AlcoholCategory Category { get; init; }

    /// <summary>Whether the category is held today at all.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private bool _isHeld;

    [ObservableProperty] private string _number = string.Empty;

    /// <summary>The start of the permit's validity window.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private DateOnly _validFrom;

    /// <summary>The end of the validity window, entered separately from the start.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private DateOnly _validTo;

    /// <summary>The area the permit covers.</summary>
    [ObservableProperty] private AlcoholPermitScope _scope;

    /// <summary>Whether the window is well-formed — an inverted one is not valid for a held category.</summary>
    public bool IsValid => !IsHeld || ValidTo >= ValidFrom;
}
