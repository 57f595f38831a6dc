namespace __XamlGeneratedCode__ {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    /// <summary>
    /// Generated from: <see cref="global::DraneTro.Mobile.Resources.Styles.Components" />
    /// </summary>
    [GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Resources\\Styles\\Components.xaml")]
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
    }
}
namespace __XamlGeneratedCode__ {
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Microsoft.Maui.Graphics;
    using DraneTro.Mobile;
    /// <summary>
    /// Generated from: <see cref="global::DraneTro.Mobile.Resources.Styles.Components" />
    /// </summary>
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            internal object czl()
            {
                var ext0 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var prop1 = new global::Microsoft.Maui.Controls.Setter();
                var typeArguments = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nsRoot = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var prop2 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13d,
                };
                typeArguments.Setters.Add(prop2);
                var prop3 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center,
                };
                typeArguments.Setters.Add(prop3);
                var prop4 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.NoWrap,
                };
                typeArguments.Setters.Add(prop4);
                prop1.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext0.Key = "LpMutedLight";
                var servicesProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider0);
                servicesProvider0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider0);
                servicesProvider0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2524, 17)));
                var valLight = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext0).ProvideValue((global::System.IServiceProvider)servicesProvider0);
                ext2.Light = valLight;
                ext1.Key = "LpMutedDark";
                var servicesProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                servicesProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                servicesProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2524, 17)));
                var valDark = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue((global::System.IServiceProvider)servicesProvider1);
                ext2.Dark = valDark;
                var appThemeBinding0 = new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = valLight,
                    Dark = valDark,
                };
                prop1.Value = appThemeBinding0;
                var prop5 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding0,
                };
                typeArguments.Setters.Add(prop5);
                return typeArguments;
            }
            internal object czn()
            {
                var ext0 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var prop0 = new global::Microsoft.Maui.Controls.Setter();
                var typeArguments = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                var nsRoot = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nsSetter = new global::Microsoft.Maui.Controls.Internals.NameScope();
                ext0.Key = "MmAllBtn";
                var servicesProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider2);
                servicesProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider2);
                servicesProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2539, 55)));
                typeArguments.BasedOn = (global::Microsoft.Maui.Controls.Style)((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext0).ProvideValue((global::System.IServiceProvider)servicesProvider2);
                prop0.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
                ext1.Key = "LpDangerBrush";
                var servicesProvider3 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    prop0,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsSetter,
                    iNameScope,}, this.cro);
                servicesProvider3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider3);
                servicesProvider3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider3);
                servicesProvider3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2540, 35)));
                var valLightDisabled = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue((global::System.IServiceProvider)servicesProvider3);
                prop0.Value = valLightDisabled;
                var prop1 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Border.StrokeProperty,
                    Value = valLightDisabled,
                };
                typeArguments.Setters.Add(prop1);
                var prop2 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = (global::Microsoft.Maui.Controls.Brush)new global::Microsoft.Maui.Controls.BrushTypeConverter().ConvertFromInvariantString("Transparent"),
                };
                typeArguments.Setters.Add(prop2);
                return typeArguments;
            }
            internal object czo()
            {
                var ext0 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var prop1 = new global::Microsoft.Maui.Controls.Setter();
                var typeArguments = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nsRoot = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var prop2 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterSemiBold",
                };
                typeArguments.Setters.Add(prop2);
                var prop3 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12.5d,
                };
                typeArguments.Setters.Add(prop3);
                var prop4 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
                    Value = 1,
                };
                typeArguments.Setters.Add(prop4);
                var prop5 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation,
                };
                typeArguments.Setters.Add(prop5);
                prop1.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext0.Key = "LpMutedLight";
                var servicesProvider4 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider4);
                servicesProvider4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider4);
                servicesProvider4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2560, 17)));
                var valLight = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext0).ProvideValue((global::System.IServiceProvider)servicesProvider4);
                ext2.Light = valLight;
                ext1.Key = "LpMutedDark";
                var servicesProvider5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider5 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider5);
                servicesProvider5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider5);
                servicesProvider5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2560, 17)));
                var valDark = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue((global::System.IServiceProvider)servicesProvider5);
                ext2.Dark = valDark;
                var appThemeBinding1 = new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = valLight,
                    Dark = valDark,
                };
                prop1.Value = appThemeBinding1;
                var prop6 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding1,
                };
                typeArguments.Setters.Add(prop6);
                return typeArguments;
            }
            internal object czp()
            {
                var ext0 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var prop1 = new global::Microsoft.Maui.Controls.Setter();
                var typeArguments = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nsRoot = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var prop2 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12d,
                };
                typeArguments.Setters.Add(prop2);
                prop1.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext0.Key = "LpDangerTextLight";
                var servicesProvider6 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider6 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider6);
                servicesProvider6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider6);
                servicesProvider6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2567, 17)));
                var valLight = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext0).ProvideValue((global::System.IServiceProvider)servicesProvider6);
                ext2.Light = valLight;
                ext1.Key = "LpDangerTextDark";
                var servicesProvider7 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider7 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider7);
                servicesProvider7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider7);
                servicesProvider7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2567, 17)));
                var valDark = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue((global::System.IServiceProvider)servicesProvider7);
                ext2.Dark = valDark;
                var appThemeBinding2 = new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = valLight,
                    Dark = valDark,
                };
                prop1.Value = appThemeBinding2;
                var prop3 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding2,
                };
                typeArguments.Setters.Add(prop3);
                return typeArguments;
            }
            internal object czq()
            {
                var ext0 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var prop1 = new global::Microsoft.Maui.Controls.Setter();
                var ext3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext5 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var prop2 = new global::Microsoft.Maui.Controls.Setter();
                var typeArguments = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Entry));
                var nsRoot = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope18 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var prop3 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Entry.FontSizeProperty,
                    Value = 14d,
                };
                typeArguments.Setters.Add(prop3);
                var prop4 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                    Value = global::Microsoft.Maui.Graphics.Colors.Transparent,
                };
                typeArguments.Setters.Add(prop4);
                var prop5 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center,
                };
                typeArguments.Setters.Add(prop5);
                var prop6 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.InputView.IsSpellCheckEnabledProperty,
                    Value = false,
                };
                typeArguments.Setters.Add(prop6);
                prop1.Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty;
                ext0.Key = "LpTextLight";
                var servicesProvider8 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider8 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider8);
                servicesProvider8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider8);
                servicesProvider8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2576, 38)));
                var valLight = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext0).ProvideValue((global::System.IServiceProvider)servicesProvider8);
                ext2.Light = valLight;
                ext1.Key = "LpTextDark";
                var servicesProvider9 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider9 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext2,
                    prop1,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nsRoot,
                    iNameScope,}, this.cro);
                servicesProvider9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider9);
                servicesProvider9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider9);
                servicesProvider9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2576, 38)));
                var valDark = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue((global::System.IServiceProvider)servicesProvider9);
                ext2.Dark = valDark;
                var appThemeBinding3 = new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = valLight,
                    Dark = valDark,
                };
                prop1.Value = appThemeBinding3;
                var prop8 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty,
                    Value = appThemeBinding3,
                };
                typeArguments.Setters.Add(prop8);
                prop2.Property = global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty;
                ext3.Key = "LpMutedLight";
                var servicesProvider10 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider10 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext5,
                    prop2,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nameScope18,
                    iNameScope,}, this.cro);
                servicesProvider10.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider10);
                servicesProvider10.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider10);
                servicesProvider10.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2577, 45)));
                var valLight2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext3).ProvideValue((global::System.IServiceProvider)servicesProvider10);
                ext5.Light = valLight2;
                ext4.Key = "LpMutedDark";
                var servicesProvider11 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                var valueTargetProvider11 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                    ext5,
                    prop2,
                    typeArguments,
                    __root,}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                    nameScope18,
                    iNameScope,}, this.cro);
                servicesProvider11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider11);
                servicesProvider11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider11);
                servicesProvider11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2577, 45)));
                var valDark2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext4).ProvideValue((global::System.IServiceProvider)servicesProvider11);
                ext5.Dark = valDark2;
                var appThemeBinding4 = new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = valLight2,
                    Dark = valDark2,
                };
                prop2.Value = appThemeBinding4;
                var prop9 = new global::Microsoft.Maui.Controls.Setter{
                    Property = global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty,
                    Value = appThemeBinding4,
                };
                typeArguments.Setters.Add(prop9);
                return typeArguments;
            }
        }
    }
}
