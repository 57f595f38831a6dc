// Overview: Presentation module.
// Responsibilities: Provides types for DemoPresetRow.
// Boundaries: UI classes should keep Shell and navigation tokens separate from framework types.

using DraneTro.Contracts.Identity;

namespace DraneTro.Mobile.ViewModels.Auth.SignUp
{
    /// <summary>
    /// A sign-up org option in the demo preset picker.
    /// </summary>
    public sealed record DemoPresetRow(DemoOrgPreset? Preset, string Label);
}
