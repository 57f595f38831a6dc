namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsOpen_Two_Way_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Action<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool> setter = (source, value) => source.OverpayOpen = value;
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayOpen, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, setter,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayOpen")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsVisible_OneWay_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayIsCash, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayIsCash")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsVisible_OneWay_Converter_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayIsCash, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayIsCash")}) { Converter = @extension.Converter };
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> handler = source => (source.CancelOverpayCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "CancelOverpayCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Amount_TwoWay_Converter_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Action<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, decimal> setter = (source, value) => source.PendingOverpay = value;
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (decimal, bool)> handler = source => (source.PendingOverpay, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, decimal>(handler, setter,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "PendingOverpay")}) { Converter = @extension.Converter };
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Text_OneWay_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (string, bool)> handler = source => (source.OverpayModifierName, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, string>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayModifierName")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsVisible_OneWay_TypedBinding_3(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayModifierVisible, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayModifierVisible")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsVisible_OneWay_TypedBinding_1(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayIsCash, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayIsCash")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_Commands_Action_ObjectObject_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool)> handler = source => (source.ConfirmOverpayReturnChangeCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "ConfirmOverpayReturnChangeCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_Commands_Action_ObjectObject_TypedBinding_1(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool)> handler = source => (source.ConfirmOverpayIncludeCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "ConfirmOverpayIncludeCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsVisible_OneWay_Converter_TypedBinding_1(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.OverpayIsCash, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "OverpayIsCash")}) { Converter = @extension.Converter };
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_Commands_Action_ObjectObject_TypedBinding_2(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> handler = source => (source.CancelOverpayCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "CancelOverpayCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_Commands_Action_ObjectObject_TypedBinding_3(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IAsyncRelayCommand, bool)> handler = source => (source.ConfirmOverpayIncludeCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IAsyncRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "ConfirmOverpayIncludeCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase IsOpen_Two_Way_TypedBinding_1(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Action<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool> setter = (source, value) => source.SplitsOpen = value;
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (bool, bool)> handler = source => (source.SplitsOpen, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, bool>(handler, setter,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "SplitsOpen")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Command_OneWay_Commands_Action_ObjectObject_TypedBinding_4(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (CommunityToolkit.Mvvm.Input.IRelayCommand, bool)> handler = source => (source.CloseSplitsCommand, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, CommunityToolkit.Mvvm.Input.IRelayCommand>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "CloseSplitsCommand")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase ItemsSource_OneWay_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, (System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow>, bool)> handler = source => (source.Splits, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, System.Collections.ObjectModel.ObservableCollection<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow>>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.PaymentSheetViewModel, object>, string>[] { new(source => source, "Splits")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Source_OneWay_TypedBinding(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, (string, bool)> handler = source => (source.Icon, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, string>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, object>, string>[] { new(source => source, "Icon")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Text_OneWay_TypedBinding_6(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, (string, bool)> handler = source => (source.MethodLabel, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, string>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, object>, string>[] { new(source => source, "MethodLabel")});
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "11.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal static global::Microsoft.Maui.Controls.BindingBase Text_OneWay_TypedBinding_1(Microsoft.Maui.Controls.Xaml.BindingExtension @extension)
	{
		System.Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, (decimal, bool)> handler = source => (source.Amount, true);
		return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, decimal>(handler, null,
			new Tuple<Func<global::DraneTro.Mobile.ViewModels.Payment.SplitEntryRow, object>, string>[] { new(source => source, "Amount")}) { Converter = @extension.Converter };
	}
}
