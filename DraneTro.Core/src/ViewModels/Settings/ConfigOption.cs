namespace DraneTro.Core.ViewModels.Settings;

/// <summary>A value/label pair feeding the pickers.</summary>
public sealed record ConfigOption<T>(T Value, string Label);
