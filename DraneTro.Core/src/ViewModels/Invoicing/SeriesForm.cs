/*
 * Holds the editable numbering series of one sales document kind as observable fields; the format
 * counts as invalid until it contains "{seq", and each format change re-announces that flag.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Billing;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Formularz serii numeracji jednego rodzaju dokumentu: format, reset i wartość startowa.</summary>
public partial class SeriesForm : ObservableObject
{
    public required SalesDocumentKind Kind { get; init; }

    [ObservableProperty]
    private NumberSeriesDto? _current;

    [ObservableProperty]
    private string _format = string.Empty;

    [ObservableProperty]
    private NumberResetPolicy _resetPolicy = NumberResetPolicy.Never;

    [ObservableProperty]
    private long _startValue = 1;

    /// <summary>
    /// The initial empty format is invalid; the check is ordinal, so it is case-sensitive.
    /// </summary>
    public bool FormatInvalid => !Format.Contains("{seq", StringComparison.Ordinal);

    partial void OnFormatChanged(string value) => OnPropertyChanged(nameof(FormatInvalid));
}
