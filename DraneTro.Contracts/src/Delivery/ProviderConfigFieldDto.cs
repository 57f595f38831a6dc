namespace DraneTro.Contracts.Delivery;

/// <summary>
/// One field an aggregator configuration screen renders. <paramref name="Key"/> is the dictionary key in
/// the configuration blob the host serialises back; <paramref name="LabelKey"/> and
/// <paramref name="HintKey"/> are <b>keys</b> into the host's own locale bundle, not rendered text.
/// <paramref name="HintKey"/> is where a platform-specific note goes. The host binds the rendering to
/// <see cref="FieldType"/>.
/// </summary>
public record ProviderConfigFieldDto(
    string Key,
    string LabelKey,
    ProviderConfigFieldType FieldType,
    bool IsRequired,
    string? HintKey = null);
