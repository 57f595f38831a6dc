using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Main;

/// <summary>The main shell's view model.</summary>
public interface IMainViewModel : IBaseViewModel;
