/*
 * Builds strongly typed bindings for the register configuration screen's payment-method toggle
 * list and footer block editor. Each static method takes the parsed binding markup extension and
 * returns a TypedBinding made of three parts: a getter that reads the value, an optional setter
 * for writing back, and a handlers array that names which object and property to watch for change
 * notifications. Bindings rooted at RegisterConfigurationViewModel all go through its Config
 * property, which may be null. In that case their getters yield null or false, and their setters
 * drop the write. Row-level bindings take a PaymentMethodToggleRow or FooterBlockEditRow as their
 * own context, and only some of the methods copy Converter, Mode or Source from the extension.
 */
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;

using Microsoft.Maui.Controls;

using System;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration
{
	public partial class RegisterConfigurationView : DraneTro.Mobile.Views.Base.BaseShellView<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel>, IRegisterConfigurationView, DraneTro.Mobile.Views.Base.IBaseShellView, System.IDisposable
	{
		
		/// <summary>
		/// Binds the collection of payment method rows. The first handler watches the view model
		/// itself for a changed Config. The second watches whichever Config is current for a
		/// changed PaymentMethodRows. Replacing either the Config object or the collection
		/// therefore re-reads the list. When Config is null, the getter returns null, and the true
		/// flag still marks the read as successful.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodRowsBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			// No setter is supplied, so a target control can never push a different collection
			// back into Config.
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow>> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow>>(
				getter: static __this =>  (__this.Config?.PaymentMethodRows, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "PaymentMethodRows"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Reads the Label of a single row, so the binding context must be a PaymentMethodToggleRow
		/// rather than the view model. Only that row's PropertyChanged for Label triggers a
		/// refresh.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodLabelBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.String> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.String>(
				getter: static __this =>  (__this.Label, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, object?>, string?>[]
				{
					new(static __this => (__this), "Label"),
				}
			);
			return __bindingExpression;
		}
		
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodIsOnBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			// The setter writes straight to IsOn with no null guard, because the row is the
			// binding context itself rather than something reached through Config. This is the
			// only payment-method binding here that can flow values back from the control into the
			// row.
			System.Action<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.Boolean> __set = static (__this, __value) =>  __this.IsOn = __value;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.Boolean>(
				getter: static __this =>  (__this.IsOn, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, object?>, string?>[]
				{
					new(static __this => (__this), "IsOn"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Read-only counterpart for IsUnlocked. With a null setter, the control can display the
		/// flag but never change it.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodIsUnlockedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.Boolean> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, global::System.Boolean>(
				getter: static __this =>  (__this.IsUnlocked, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Core.ViewModels.Settings.PaymentMethodToggleRow, object?>, string?>[]
				{
					new(static __this => (__this), "IsUnlocked"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Same getter, setter and handlers as PaymentMethodsErrorBinding. The only difference is
		/// that the Converter from the markup extension is attached, so the displayed value is the
		/// converted error text.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodsErrorConvertedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.String> __set = static (__this, __value) =>
			{
				// A pattern match guards the write. If Config is null, the assigned value is
				// silently discarded, and the next read still yields null.
				if (__this.Config is { } config) config.PaymentMethodsError = __value;
			};
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.String>(
				getter: static __this =>  (__this.Config?.PaymentMethodsError, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "PaymentMethodsError"),
				}
			)
			{Converter = @extension.Converter};
			return __bindingExpression;
		}
		
		/// <summary>
		/// Unconverted form of the error binding, returning the raw PaymentMethodsError string.
		/// Because it watches PaymentMethodsError on the current Config, setting the error in the
		/// view model refreshes the target.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase PaymentMethodsErrorBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.String> __set = static (__this, __value) =>
			{
				if (__this.Config is { } config) config.PaymentMethodsError = __value;
			};
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.String>(
				getter: static __this =>  (__this.Config?.PaymentMethodsError, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "PaymentMethodsError"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Exposes the close command for the payment methods panel. If Config is null, the getter
		/// gives null, so the bound control receives no command until a Config arrives and the
		/// Config handler fires.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase ClosePaymentMethodsCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand>(
				getter: static __this =>  (__this.Config?.ClosePaymentMethodsCommand, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "ClosePaymentMethodsCommand"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Same shape as the close command binding but typed as IAsyncRelayCommand. It is read-only
		/// and null while Config is missing.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase SavePaymentMethodsCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(
				getter: static __this =>  (__this.Config?.SavePaymentMethodsCommand, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "SavePaymentMethodsCommand"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Two-way flag for whether the footer editor is open. The "?? false" turns a missing
		/// Config into false instead of null. Example: with Config null, the getter reads false,
		/// and a write of true is dropped by the guarded setter, so the flag reads false again.
		/// Once a Config is assigned, writes land on Config.IsFooterEditorOpen.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase IsFooterEditorOpenBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Boolean> __set = static (__this, __value) =>
			{
				// The guard keeps a control's write from failing when Config has not been set yet.
				if (__this.Config is { } config) config.IsFooterEditorOpen = __value;
			};
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Boolean>(
				getter: static __this =>  (__this.Config?.IsFooterEditorOpen ?? false, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "IsFooterEditorOpen"),
				}
			);
			return __bindingExpression;
		}
		
		internal static global::Microsoft.Maui.Controls.BindingBase CloseFooterEditorCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand>(
				getter: static __this =>  (__this.Config?.CloseFooterEditorCommand, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "CloseFooterEditorCommand"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Read-only flag whose getter falls back to false when Config is null. A missing Config
		/// therefore reports "has rows" rather than "has no rows", until the Config handler
		/// re-reads the real value.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase HasNoFooterEditRowsBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Boolean> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Boolean>(
				getter: static __this =>  (__this.Config?.HasNoFooterEditRows ?? false, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "HasNoFooterEditRows"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Binds the footer block rows in the same two-level way as the payment method rows. It is
		/// refreshed when Config is replaced or when FooterEditRows on the current Config changes.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase FooterEditRowsBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.Settings.FooterBlockEditRow>> __set = null;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, global::System.Collections.ObjectModel.ObservableCollection<DraneTro.Core.ViewModels.Settings.FooterBlockEditRow>>(
				getter: static __this =>  (__this.Config?.FooterEditRows, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration.RegisterConfigurationViewModel, object?>, string?>[]
				{
					new(static __this => (__this), "Config"),
					new(static __this => (__this.Config), "FooterEditRows"),
				}
			);
			return __bindingExpression;
		}
		
		/// <summary>
		/// Row-level text binding for one footer block. Its setter writes Text directly on the row.
		/// The Mode is taken from the markup extension, so the markup decides whether edits flow
		/// back into the row.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase FooterBlockTextBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<DraneTro.Core.ViewModels.Settings.FooterBlockEditRow, global::System.String> __set = static (__this, __value) =>  __this.Text = __value;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<DraneTro.Core.ViewModels.Settings.FooterBlockEditRow, global::System.String>(
				getter: static __this =>  (__this.Text, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<DraneTro.Core.ViewModels.Settings.FooterBlockEditRow, object?>, string?>[]
				{
					new(static __this => (__this), "Text"),
				}
			)
			{Mode = @extension.Mode};
			return __bindingExpression;
		}
		
		/// <summary>
		/// Binds to a Button's own TextColor instead of a view model property, and the setter
		/// allows writing the colour back. The Source comes from the markup extension, so the
		/// markup chooses which Button the colour is read from, and that element must be a Button
		/// for the typed getter to apply.
		/// </summary>
		internal static global::Microsoft.Maui.Controls.BindingBase ButtonTextColorBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
		{
			System.Action<Microsoft.Maui.Controls.Button, Microsoft.Maui.Graphics.Color> __set = static (__this, __value) =>  __this.TextColor = __value;
			var __bindingExpression =  new global::Microsoft.Maui.Controls.Internals.TypedBinding<Microsoft.Maui.Controls.Button, Microsoft.Maui.Graphics.Color>(
				getter: static __this =>  (__this.TextColor, true),
				setter: __set,
				handlers: new System.Tuple<global::System.Func<Microsoft.Maui.Controls.Button, object?>, string?>[]
				{
					new(static __this => (__this), "TextColor"),
				}
			)
			{Source = @extension.Source};
			return __bindingExpression;
		}
	}
}
