namespace DraneTro.Mobile.ViewModels.Shell.Kds;

/// <summary>
/// Estado de carga de la página KDS.
/// </summary>
public enum KdsPageState
{
    /// <summary>
    /// Starting state until the first load succeeds or fails.
    /// </summary>
    Loading,
    Ready,
    Failed
}
