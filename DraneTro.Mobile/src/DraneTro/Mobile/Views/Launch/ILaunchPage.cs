using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Launch;

/// <summary>The launch (splash) page, handed to its view model.</summary>
public interface ILaunchPage : IBasePage;
