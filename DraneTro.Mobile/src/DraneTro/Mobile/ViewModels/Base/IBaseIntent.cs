namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>What a page or shell view is opened with; each view model casts it to its own intent.</summary>
public interface IBaseIntent;
