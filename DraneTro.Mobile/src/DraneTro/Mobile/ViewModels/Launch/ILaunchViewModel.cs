using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Launch;

/// <summary>The launch view model, which decides the first screen.</summary>
public interface ILaunchViewModel : IBaseViewModel;
