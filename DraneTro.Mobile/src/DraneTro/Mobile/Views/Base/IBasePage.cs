/*
 * Page contract: one SetContext overload for intent-typed view models, one for plain ones.
 */
using System;
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.Views.Base;

public interface IBasePage : IDisposable
{
    void SetContext<TI>(BaseViewModel<TI> viewModel) where TI : IBaseIntent;
    void SetContext(BaseViewModel viewModel);
}
