namespace DraneTro.Mobile.Views.Shell.OrderEntry {
    
    
    /// <summary>
    /// OrderEntryView
    /// </summary>
    public partial class OrderEntryView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, global::DraneTro.Mobile.Views.Base.IBaseShellView, global::System.IDisposable, IOrderEntryView {
        
        
        private sealed partial class en {
            internal object lkb() {
                global::Microsoft.Maui.Controls.DataTemplate dataTemplate28 = new global::Microsoft.Maui.Controls.DataTemplate();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope45 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                dataTemplate28.LoadTemplate = () =>  {
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Button button9 = new global::Microsoft.Maui.Controls.Button();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::DraneTro.Mobile.Localization.TrExtension tr = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label9 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind33 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::DraneTro.Mobile.Localization.TrExtension tr3 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label10 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind35 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind37 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label11 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind39 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat6 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label16 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout12 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind41 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Button button20 = new global::Microsoft.Maui.Controls.Button();
                        global::Microsoft.Maui.Controls.Grid grid69 = new global::Microsoft.Maui.Controls.Grid();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat8 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind42 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind43 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::DraneTro.Mobile.Localization.TrExtension tr4 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat9 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat10 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat12 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat13 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT1 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Entry entry1 = new global::Microsoft.Maui.Controls.Entry();
                        global::DraneTro.Mobile.Localization.TrExtension tr5 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind44 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat14 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Button button21 = new global::Microsoft.Maui.Controls.Button();
                        global::Microsoft.Maui.Controls.Grid grid70 = new global::Microsoft.Maui.Controls.Grid();
                        global::DraneTro.Mobile.Localization.TrExtension tr6 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat15 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat16 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat17 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind48 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Label label17 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind49 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.DataTemplate dataTemplate29 = new global::Microsoft.Maui.Controls.DataTemplate();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout13 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout15 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout16 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::DraneTro.Mobile.Localization.TrExtension tr7 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat18 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label30 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind50 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::DraneTro.Mobile.Localization.TrExtension tr8 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat19 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat20 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat22 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat23 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT4 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Entry entry2 = new global::Microsoft.Maui.Controls.Entry();
                        global::DraneTro.Mobile.Localization.TrExtension tr9 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind51 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Button button25 = new global::Microsoft.Maui.Controls.Button();
                        global::Microsoft.Maui.Controls.Grid grid71 = new global::Microsoft.Maui.Controls.Grid();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind52 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat25 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat26 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat27 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appT5 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat28 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind53 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Label label31 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind54 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind55 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.DataTemplate dataTemplate30 = new global::Microsoft.Maui.Controls.DataTemplate();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout17 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout18 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout19 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                        global::Microsoft.Maui.Controls.ScrollView scrollView9 = new global::Microsoft.Maui.Controls.ScrollView();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind56 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::DraneTro.Mobile.Localization.TrExtension tr10 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat29 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label50 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat30 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind57 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat31 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Label label51 = new global::Microsoft.Maui.Controls.Label();
                        global::Microsoft.Maui.Controls.Grid grid72 = new global::Microsoft.Maui.Controls.Grid();
                        global::DraneTro.Mobile.Localization.TrExtension tr11 = new global::DraneTro.Mobile.Localization.TrExtension();
                        global::Microsoft.Maui.Controls.Xaml.BindingExtension bind58 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                        global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat32 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                        global::Microsoft.Maui.Controls.Button button26 = new global::Microsoft.Maui.Controls.Button();
                        global::DraneTro.Mobile.Controls.FitContentGrid fitContentGrid4 = new global::DraneTro.Mobile.Controls.FitContentGrid();
                        global::Microsoft.Maui.Controls.Border border71 = new global::Microsoft.Maui.Controls.Border();
                        global::Microsoft.Maui.Controls.Grid grid138 = new global::Microsoft.Maui.Controls.Grid();
                        global::Microsoft.Maui.Controls.Internals.INameScope iNameScope46 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                        global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid138, iNameScope46);
                        button9.transientNamescope = iNameScope46;
                        border71.transientNamescope = iNameScope46;
                        fitContentGrid4.transientNamescope = iNameScope46;
                        label9.transientNamescope = iNameScope46;
                        scrollView9.transientNamescope = iNameScope46;
                        verticalStackLayout19.transientNamescope = iNameScope46;
                        verticalStackLayout16.transientNamescope = iNameScope46;
                        label10.transientNamescope = iNameScope46;
                        grid69.transientNamescope = iNameScope46;
                        verticalStackLayout12.transientNamescope = iNameScope46;
                        label11.transientNamescope = iNameScope46;
                        label16.transientNamescope = iNameScope46;
                        button20.transientNamescope = iNameScope46;
                        verticalStackLayout15.transientNamescope = iNameScope46;
                        grid70.transientNamescope = iNameScope46;
                        entry1.transientNamescope = iNameScope46;
                        button21.transientNamescope = iNameScope46;
                        label17.transientNamescope = iNameScope46;
                        verticalStackLayout13.transientNamescope = iNameScope46;
                        verticalStackLayout18.transientNamescope = iNameScope46;
                        label30.transientNamescope = iNameScope46;
                        grid71.transientNamescope = iNameScope46;
                        entry2.transientNamescope = iNameScope46;
                        button25.transientNamescope = iNameScope46;
                        label31.transientNamescope = iNameScope46;
                        verticalStackLayout17.transientNamescope = iNameScope46;
                        grid72.transientNamescope = iNameScope46;
                        label50.transientNamescope = iNameScope46;
                        label51.transientNamescope = iNameScope46;
                        button26.transientNamescope = iNameScope46;
                        stat.Key = "DialogScrim";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider97 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider286 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider286);
                        serviceProvider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider286);
                        serviceProvider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1632, 23)));
                        object obj130 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat).ProvideValue(serviceProvider97);
                        grid138.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj130);
                        stat1.Key = "DialogDismiss";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider98 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider287 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    button9,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider287);
                        serviceProvider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider287);
                        serviceProvider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1633, 29)));
                        object obj131 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat1).ProvideValue(serviceProvider98);
                        button9.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj131);
                        grid138.Children.Add(button9);
                        stat2.Key = "DialogSurface";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider99 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider288 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider99.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider288);
                        serviceProvider99.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider288);
                        serviceProvider99.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1634, 29)));
                        object obj132 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat2).ProvideValue(serviceProvider99);
                        border71.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj132);
                        border71.SetValue(global::Microsoft.Maui.Controls.VisualElement.MaximumHeightRequestProperty, 640D);
                        fitContentGrid4.SetValue(global::Microsoft.Maui.Controls.Grid.RowDefinitionsProperty, new global::Microsoft.Maui.Controls.RowDefinitionCollection(new global::Microsoft.Maui.Controls.RowDefinition[] {
                                            new global::Microsoft.Maui.Controls.RowDefinition(global::Microsoft.Maui.GridLength.Auto),
                                            new global::Microsoft.Maui.Controls.RowDefinition(global::Microsoft.Maui.GridLength.Star),
                                            new global::Microsoft.Maui.Controls.RowDefinition(global::Microsoft.Maui.GridLength.Auto),
                                            new global::Microsoft.Maui.Controls.RowDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                        fitContentGrid4.SetValue(global::Microsoft.Maui.Controls.Grid.RowSpacingProperty, 14D);
                        label9.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
                        tr.Key = "orders.pay.discount";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase43 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr).ProvideValue(null);
                        label9.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase43);
                        stat3.Key = "CardTitle";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider100 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider289 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider100.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider289);
                        serviceProvider100.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider289);
                        serviceProvider100.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1636, 89)));
                        object obj133 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat3).ProvideValue(serviceProvider100);
                        label9.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj133);
                        label9.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 20D);
                        label9.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                        fitContentGrid4.Children.Add(label9);
                        scrollView9.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 1);
                        verticalStackLayout19.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 14D);
                        verticalStackLayout16.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 6D);
                        bind33.Path = "HasDiscountCards";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase44 = OrderEntryView.awx(bind33);
                        verticalStackLayout16.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase44);
                        tr3.Key = "orders.pay.discountCard";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase45 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr3).ProvideValue(null);
                        label10.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase45);
                        stat4.Key = "SectionHeader";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider101 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider290 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label10,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider101.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider290);
                        serviceProvider101.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider290);
                        serviceProvider101.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1644, 92)));
                        object obj134 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat4).ProvideValue(serviceProvider101);
                        label10.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj134);
                        verticalStackLayout16.Children.Add(label10);
                        grid69.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection(new global::Microsoft.Maui.Controls.ColumnDefinition[] {
                                                new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Star),
                                                new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                        grid69.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 8D);
                        bind35.Path = "CardSelected";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase46 = OrderEntryView.awy(bind35);
                        grid69.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase46);
                        verticalStackLayout12.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
                        verticalStackLayout12.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
                        bind37.Path = "Discount.CommittedCardName";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase47 = OrderEntryView.awz(bind37);
                        label11.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase47);
                        stat5.Key = "CardSubtitle";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider102 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider291 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label11,
                                    verticalStackLayout12,
                                    grid69,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider102.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider291);
                        serviceProvider102.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider291);
                        serviceProvider102.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1649, 100)));
                        object obj135 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat5).ProvideValue(serviceProvider102);
                        label11.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj135);
                        label11.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                        verticalStackLayout12.Children.Add(label11);
                        bind39.Path = "Discount.CommittedCardOwner";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase48 = OrderEntryView.axa(bind39);
                        label16.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase48);
                        stat6.Key = "MutedText";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider103 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider292 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label16,
                                    verticalStackLayout12,
                                    grid69,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider103.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider292);
                        serviceProvider103.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider292);
                        serviceProvider103.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1650, 101)));
                        object obj136 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat6).ProvideValue(serviceProvider103);
                        label16.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj136);
                        label16.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12D);
                        label16.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                        verticalStackLayout12.Children.Add(label16);
                        grid69.Children.Add(verticalStackLayout12);
                        button20.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                        button20.SetValue(global::Microsoft.Maui.Controls.Button.TextProperty, "✕");
                        bind41.Path = "RemoveCardCommand";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase49 = OrderEntryView.axb(bind41);
                        button20.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase49);
                        stat7.Key = "ActionChip";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider104 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider293 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    button20,
                                    grid69,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider104.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider293);
                        serviceProvider104.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider293);
                        serviceProvider104.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1652, 116)));
                        object obj137 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat7).ProvideValue(serviceProvider104);
                        button20.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj137);
                        grid69.Children.Add(button20);
                        verticalStackLayout16.Children.Add(grid69);
                        verticalStackLayout15.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 6D);
                        stat8.Key = "InverseBoolConverter";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider105 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider294 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    bind42,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider105.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider294);
                        serviceProvider105.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider294);
                        serviceProvider105.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1657, 49)));
                        object obj138 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat8).ProvideValue(serviceProvider105);
                        bind42.Converter = ((global::Microsoft.Maui.Controls.IValueConverter)(obj138));
                        bind42.Path = "CardSelected";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase50 = OrderEntryView.axc(bind42);
                        verticalStackLayout15.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase50);
                        grid70.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection(new global::Microsoft.Maui.Controls.ColumnDefinition[] {
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Star),
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                        grid70.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 8D);
                        entry1.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
                        bind43.Mode = global::Microsoft.Maui.Controls.BindingMode.TwoWay;
                        bind43.Path = "Discount.CardSearchInput";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase51 = OrderEntryView.axd(bind43);
                        entry1.SetBinding(global::Microsoft.Maui.Controls.Entry.TextProperty, bindingBase51);
                        tr4.Key = "orders.pay.discountCard.search";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase52 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr4).ProvideValue(null);
                        entry1.SetBinding(global::Microsoft.Maui.Controls.Entry.PlaceholderProperty, bindingBase52);
                        entry1.SetValue(global::Microsoft.Maui.Controls.Entry.FontSizeProperty, 14D);
                        stat9.Key = "LpTextLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider106 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider295 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT,
                                    entry1,
                                    grid70,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider106.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider295);
                        serviceProvider106.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider295);
                        serviceProvider106.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1661, 56)));
                        object obj139 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat9).ProvideValue(serviceProvider106);
                        appT.Light = obj139;
                        stat10.Key = "LpTextDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider107 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider296 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT,
                                    entry1,
                                    grid70,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider107.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider296);
                        serviceProvider107.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider296);
                        serviceProvider107.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1661, 56)));
                        object obj140 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat10).ProvideValue(serviceProvider107);
                        appT.Dark = obj140;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj139, Dark = obj140 };
                        entry1.SetBinding(global::Microsoft.Maui.Controls.Entry.TextColorProperty, appThemeBinding);
                        stat12.Key = "LpMutedLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider108 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider297 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT1,
                                    entry1,
                                    grid70,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider108.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider297);
                        serviceProvider108.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider297);
                        serviceProvider108.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1662, 56)));
                        object obj141 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat12).ProvideValue(serviceProvider108);
                        appT1.Light = obj141;
                        stat13.Key = "LpMutedDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider109 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider298 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT1,
                                    entry1,
                                    grid70,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider109.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider298);
                        serviceProvider109.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider298);
                        serviceProvider109.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1662, 56)));
                        object obj142 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat13).ProvideValue(serviceProvider109);
                        appT1.Dark = obj142;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding1 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj141, Dark = obj142 };
                        entry1.SetBinding(global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty, appThemeBinding1);
                        grid70.Children.Add(entry1);
                        button21.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                        tr5.Key = "orders.pay.search";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase53 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr5).ProvideValue(null);
                        button21.SetBinding(global::Microsoft.Maui.Controls.Button.TextProperty, bindingBase53);
                        bind44.Path = "SearchCardsCommand";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase54 = OrderEntryView.axe(bind44);
                        button21.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase54);
                        stat14.Key = "ActionChip";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider110 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider299 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    button21,
                                    grid70,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider110.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider299);
                        serviceProvider110.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider299);
                        serviceProvider110.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1663, 150)));
                        object obj143 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat14).ProvideValue(serviceProvider110);
                        button21.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj143);
                        grid70.Children.Add(button21);
                        verticalStackLayout15.Children.Add(grid70);
                        tr6.Key = "orders.pay.discountCard.notFound";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase55 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr6).ProvideValue(null);
                        label17.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase55);
                        stat15.Key = "MutedText";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider111 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider300 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label17,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider111.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider300);
                        serviceProvider111.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider300);
                        serviceProvider111.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1665, 105)));
                        object obj144 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat15).ProvideValue(serviceProvider111);
                        label17.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj144);
                        label17.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12D);
                        stat16.Key = "LpDangerLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider112 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider301 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT2,
                                    label17,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider112.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider301);
                        serviceProvider112.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider301);
                        serviceProvider112.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1666, 52)));
                        object obj145 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat16).ProvideValue(serviceProvider112);
                        appT2.Light = obj145;
                        stat17.Key = "LpDangerDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider113 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider302 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT2,
                                    label17,
                                    verticalStackLayout15,
                                    verticalStackLayout16,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider113.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider302);
                        serviceProvider113.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider302);
                        serviceProvider113.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1666, 52)));
                        object obj146 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat17).ProvideValue(serviceProvider113);
                        appT2.Dark = obj146;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding2 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj145, Dark = obj146 };
                        label17.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, appThemeBinding2);
                        bind48.Path = "CardNotFound";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase56 = OrderEntryView.axf(bind48);
                        label17.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase56);
                        verticalStackLayout15.Children.Add(label17);
                        bind49.Path = "CardResults";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase57 = OrderEntryView.axg(bind49);
                        verticalStackLayout13.SetBinding(global::Microsoft.Maui.Controls.BindableLayout.ItemsSourceProperty, bindingBase57);
                        verticalStackLayout13.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 4D);
                        dataTemplate29.LoadTemplate = () =>  {
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat33 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind59 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat34 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Label label32 = new global::Microsoft.Maui.Controls.Label();
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind60 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat35 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Label label33 = new global::Microsoft.Maui.Controls.Label();
                                global::Microsoft.Maui.Controls.VerticalStackLayout verticalStackLayout20 = new global::Microsoft.Maui.Controls.VerticalStackLayout();
                                global::Microsoft.Maui.Controls.Border border72 = new global::Microsoft.Maui.Controls.Border();
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind62 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Button button27 = new global::Microsoft.Maui.Controls.Button();
                                global::Microsoft.Maui.Controls.Grid grid139 = new global::Microsoft.Maui.Controls.Grid();
                                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope47 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                                global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid139, iNameScope47);
                                border72.transientNamescope = iNameScope47;
                                verticalStackLayout20.transientNamescope = iNameScope47;
                                label32.transientNamescope = iNameScope47;
                                label33.transientNamescope = iNameScope47;
                                button27.transientNamescope = iNameScope47;
                                stat33.Key = "Card";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider114 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider303 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            border72,
                                            grid139,
                                            dataTemplate29,
                                            verticalStackLayout13,
                                            verticalStackLayout15,
                                            verticalStackLayout16,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope47,
                                            iNameScope46}, ljs);
                                serviceProvider114.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider303);
                                serviceProvider114.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider303);
                                serviceProvider114.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1672, 69)));
                                object obj147 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat33).ProvideValue(serviceProvider114);
                                border72.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj147);
                                border72.SetValue(global::Microsoft.Maui.Controls.Border.PaddingProperty, new global::Microsoft.Maui.Thickness(10D));
                                border72.SetValue(global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
                                verticalStackLayout20.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 2D);
                                verticalStackLayout20.SetValue(global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
                                verticalStackLayout20.SetValue(global::Microsoft.Maui.Controls.Layout.CascadeInputTransparentProperty, true);
                                bind59.Path = "Name";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase58 = OrderEntryView.axh(bind59);
                                label32.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase58);
                                stat34.Key = "CardSubtitle";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider115 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider304 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            label32,
                                            verticalStackLayout20,
                                            border72,
                                            grid139,
                                            dataTemplate29,
                                            verticalStackLayout13,
                                            verticalStackLayout15,
                                            verticalStackLayout16,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope47,
                                            iNameScope46}, ljs);
                                serviceProvider115.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider304);
                                serviceProvider115.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider304);
                                serviceProvider115.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1674, 98)));
                                object obj148 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat34).ProvideValue(serviceProvider115);
                                label32.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj148);
                                label32.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                                verticalStackLayout20.Children.Add(label32);
                                bind60.Path = "Owner";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase59 = OrderEntryView.axi(bind60);
                                label33.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase59);
                                stat35.Key = "MutedText";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider116 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider305 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            label33,
                                            verticalStackLayout20,
                                            border72,
                                            grid139,
                                            dataTemplate29,
                                            verticalStackLayout13,
                                            verticalStackLayout15,
                                            verticalStackLayout16,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope47,
                                            iNameScope46}, ljs);
                                serviceProvider116.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider305);
                                serviceProvider116.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider305);
                                serviceProvider116.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1675, 99)));
                                object obj149 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat35).ProvideValue(serviceProvider116);
                                label33.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj149);
                                label33.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12D);
                                label33.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                                verticalStackLayout20.Children.Add(label33);
                                border72.SetValue(global::Microsoft.Maui.Controls.Border.ContentProperty, verticalStackLayout20);
                                grid139.Children.Add(border72);
                                button27.SetValue(global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, global::Microsoft.Maui.Graphics.Colors.Transparent);
                                bind62.Path = "SelectCommand";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase60 = OrderEntryView.axj(bind62);
                                button27.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase60);
                                grid139.Children.Add(button27);
                                return grid139;
                            }
                        ;
                        verticalStackLayout13.SetValue(global::Microsoft.Maui.Controls.BindableLayout.ItemTemplateProperty, dataTemplate29);
                        verticalStackLayout15.Children.Add(verticalStackLayout13);
                        verticalStackLayout16.Children.Add(verticalStackLayout15);
                        verticalStackLayout19.Children.Add(verticalStackLayout16);
                        verticalStackLayout18.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 6D);
                        tr7.Key = "orders.pay.coupon";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase61 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr7).ProvideValue(null);
                        label30.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase61);
                        stat18.Key = "SectionHeader";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider117 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider306 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label30,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider117.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider306);
                        serviceProvider117.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider306);
                        serviceProvider117.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1688, 86)));
                        object obj150 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat18).ProvideValue(serviceProvider117);
                        label30.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj150);
                        verticalStackLayout18.Children.Add(label30);
                        grid71.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection(new global::Microsoft.Maui.Controls.ColumnDefinition[] {
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Star),
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                        grid71.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 8D);
                        entry2.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
                        bind50.Mode = global::Microsoft.Maui.Controls.BindingMode.TwoWay;
                        bind50.Path = "Discount.CouponInput";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase62 = OrderEntryView.axk(bind50);
                        entry2.SetBinding(global::Microsoft.Maui.Controls.Entry.TextProperty, bindingBase62);
                        tr8.Key = "orders.pay.coupon.placeholder";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase63 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr8).ProvideValue(null);
                        entry2.SetBinding(global::Microsoft.Maui.Controls.Entry.PlaceholderProperty, bindingBase63);
                        entry2.SetValue(global::Microsoft.Maui.Controls.Entry.FontSizeProperty, 14D);
                        stat19.Key = "LpTextLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider118 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider307 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT3,
                                    entry2,
                                    grid71,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider118.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider307);
                        serviceProvider118.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider307);
                        serviceProvider118.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1692, 52)));
                        object obj151 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat19).ProvideValue(serviceProvider118);
                        appT3.Light = obj151;
                        stat20.Key = "LpTextDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider119 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider308 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT3,
                                    entry2,
                                    grid71,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider119.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider308);
                        serviceProvider119.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider308);
                        serviceProvider119.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1692, 52)));
                        object obj152 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat20).ProvideValue(serviceProvider119);
                        appT3.Dark = obj152;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding3 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj151, Dark = obj152 };
                        entry2.SetBinding(global::Microsoft.Maui.Controls.Entry.TextColorProperty, appThemeBinding3);
                        stat22.Key = "LpMutedLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider120 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider309 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT4,
                                    entry2,
                                    grid71,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider120.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider309);
                        serviceProvider120.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider309);
                        serviceProvider120.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1693, 52)));
                        object obj153 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat22).ProvideValue(serviceProvider120);
                        appT4.Light = obj153;
                        stat23.Key = "LpMutedDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider121 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider310 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT4,
                                    entry2,
                                    grid71,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider121.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider310);
                        serviceProvider121.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider310);
                        serviceProvider121.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1693, 52)));
                        object obj154 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat23).ProvideValue(serviceProvider121);
                        appT4.Dark = obj154;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding4 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj153, Dark = obj154 };
                        entry2.SetBinding(global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty, appThemeBinding4);
                        grid71.Children.Add(entry2);
                        button25.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                        tr9.Key = "orders.pay.search";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase64 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr9).ProvideValue(null);
                        button25.SetBinding(global::Microsoft.Maui.Controls.Button.TextProperty, bindingBase64);
                        bind51.Path = "ApplyCouponCommand";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase65 = OrderEntryView.axl(bind51);
                        button25.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase65);
                        stat24.Key = "ActionChip";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider122 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider311 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    button25,
                                    grid71,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider122.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider311);
                        serviceProvider122.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider311);
                        serviceProvider122.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1694, 146)));
                        object obj155 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat24).ProvideValue(serviceProvider122);
                        button25.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj155);
                        grid71.Children.Add(button25);
                        verticalStackLayout18.Children.Add(grid71);
                        bind52.Path = "CouponError";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase66 = OrderEntryView.axm(bind52);
                        label31.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase66);
                        stat25.Key = "MutedText";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider123 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider312 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label31,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider123.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider312);
                        serviceProvider123.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider312);
                        serviceProvider123.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1696, 77)));
                        object obj156 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat25).ProvideValue(serviceProvider123);
                        label31.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj156);
                        label31.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12D);
                        stat26.Key = "LpDangerLight";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider124 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider313 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT5,
                                    label31,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider124.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider313);
                        serviceProvider124.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider313);
                        serviceProvider124.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1697, 48)));
                        object obj157 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat26).ProvideValue(serviceProvider124);
                        appT5.Light = obj157;
                        stat27.Key = "LpDangerDark";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider125 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider314 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    appT5,
                                    label31,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider125.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider314);
                        serviceProvider125.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider314);
                        serviceProvider125.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1697, 48)));
                        object obj158 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat27).ProvideValue(serviceProvider125);
                        appT5.Dark = obj158;
                        global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding5 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = obj157, Dark = obj158 };
                        label31.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, appThemeBinding5);
                        stat28.Key = "IsNotNullOrEmptyConverter";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider126 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider315 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    bind53,
                                    label31,
                                    verticalStackLayout18,
                                    verticalStackLayout19,
                                    scrollView9,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider126.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider315);
                        serviceProvider126.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider315);
                        serviceProvider126.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1698, 48)));
                        object obj159 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat28).ProvideValue(serviceProvider126);
                        bind53.Converter = ((global::Microsoft.Maui.Controls.IValueConverter)(obj159));
                        bind53.Path = "CouponError";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase67 = OrderEntryView.axn(bind53);
                        label31.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase67);
                        verticalStackLayout18.Children.Add(label31);
                        bind54.Path = "Coupons";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase68 = OrderEntryView.axo(bind54);
                        verticalStackLayout17.SetBinding(global::Microsoft.Maui.Controls.BindableLayout.ItemsSourceProperty, bindingBase68);
                        verticalStackLayout17.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 4D);
                        bind55.Path = "HasCoupons";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase69 = OrderEntryView.axp(bind55);
                        verticalStackLayout17.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase69);
                        dataTemplate30.LoadTemplate = () =>  {
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind59 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat33 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Label label32 = new global::Microsoft.Maui.Controls.Label();
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind60 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat34 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Label label35 = new global::Microsoft.Maui.Controls.Label();
                                global::Microsoft.Maui.Controls.Xaml.BindingExtension bind63 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension stat36 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                                global::Microsoft.Maui.Controls.Button button29 = new global::Microsoft.Maui.Controls.Button();
                                global::Microsoft.Maui.Controls.Grid grid140 = new global::Microsoft.Maui.Controls.Grid();
                                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope48 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                                global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid140, iNameScope48);
                                label32.transientNamescope = iNameScope48;
                                label35.transientNamescope = iNameScope48;
                                button29.transientNamescope = iNameScope48;
                                grid140.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection(new global::Microsoft.Maui.Controls.ColumnDefinition[] {
                                                        new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto),
                                                        new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Star),
                                                        new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                                grid140.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 8D);
                                label32.SetValue(global::Microsoft.Maui.Controls.Label.FontFamilyProperty, "InterBold");
                                label32.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
                                bind59.Path = "Code";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase70 = OrderEntryView.axq(bind59);
                                label32.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase70);
                                stat33.Key = "CardSubtitle";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider127 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider316 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            label32,
                                            grid140,
                                            dataTemplate30,
                                            verticalStackLayout17,
                                            verticalStackLayout18,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope48,
                                            iNameScope46}, ljs);
                                serviceProvider127.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider316);
                                serviceProvider127.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider316);
                                serviceProvider127.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1703, 125)));
                                object obj160 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat33).ProvideValue(serviceProvider127);
                                label32.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj160);
                                label32.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                                label32.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
                                grid140.Children.Add(label32);
                                label35.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                                bind60.Path = "Name";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase71 = OrderEntryView.axr(bind60);
                                label35.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase71);
                                stat34.Key = "MutedText";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider128 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider317 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            label35,
                                            grid140,
                                            dataTemplate30,
                                            verticalStackLayout17,
                                            verticalStackLayout18,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope48,
                                            iNameScope46}, ljs);
                                serviceProvider128.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider317);
                                serviceProvider128.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider317);
                                serviceProvider128.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1704, 102)));
                                object obj161 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat34).ProvideValue(serviceProvider128);
                                label35.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj161);
                                label35.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
                                label35.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
                                grid140.Children.Add(label35);
                                button29.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 2);
                                button29.SetValue(global::Microsoft.Maui.Controls.Button.TextProperty, "✕");
                                bind63.Path = "RemoveCommand";
                                global::Microsoft.Maui.Controls.BindingBase bindingBase72 = OrderEntryView.axs(bind63);
                                button29.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase72);
                                stat36.Key = "ActionChip";
                                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider129 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider318 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                            button29,
                                            grid140,
                                            dataTemplate30,
                                            verticalStackLayout17,
                                            verticalStackLayout18,
                                            verticalStackLayout19,
                                            scrollView9,
                                            fitContentGrid4,
                                            border71,
                                            grid138,
                                            dataTemplate28,
                                            resourceDictionary,
                                            __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                            iNameScope48,
                                            iNameScope46}, ljs);
                                serviceProvider129.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider318);
                                serviceProvider129.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider318);
                                serviceProvider129.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1705, 124)));
                                object obj162 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat36).ProvideValue(serviceProvider129);
                                button29.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj162);
                                grid140.Children.Add(button29);
                                return grid140;
                            }
                        ;
                        verticalStackLayout17.SetValue(global::Microsoft.Maui.Controls.BindableLayout.ItemTemplateProperty, dataTemplate30);
                        verticalStackLayout18.Children.Add(verticalStackLayout17);
                        verticalStackLayout19.Children.Add(verticalStackLayout18);
                        scrollView9.Content = verticalStackLayout19;
                        fitContentGrid4.Children.Add(scrollView9);
                        grid72.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 2);
                        grid72.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection(new global::Microsoft.Maui.Controls.ColumnDefinition[] {
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Star),
                                            new global::Microsoft.Maui.Controls.ColumnDefinition(global::Microsoft.Maui.GridLength.Auto)}));
                        bind56.Path = "HasDiscount";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase73 = OrderEntryView.axt(bind56);
                        grid72.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, bindingBase73);
                        label50.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
                        tr10.Key = "orders.pay.discount";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase74 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr10).ProvideValue(null);
                        label50.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase74);
                        stat29.Key = "MutedText";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider130 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider319 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label50,
                                    grid72,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider130.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider319);
                        serviceProvider130.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider319);
                        serviceProvider130.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1717, 96)));
                        object obj163 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat29).ProvideValue(serviceProvider130);
                        label50.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj163);
                        grid72.Children.Add(label50);
                        label51.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                        stat30.Key = "PriceConverter";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider131 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider320 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    bind57,
                                    label51,
                                    grid72,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider131.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider320);
                        serviceProvider131.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider320);
                        serviceProvider131.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1718, 56)));
                        object obj164 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat30).ProvideValue(serviceProvider131);
                        bind57.Converter = ((global::Microsoft.Maui.Controls.IValueConverter)(obj164));
                        bind57.Path = "DiscountAmount";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase75 = OrderEntryView.axu(bind57);
                        label51.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, bindingBase75);
                        stat31.Key = "SectionHeader";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider132 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider321 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    label51,
                                    grid72,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider132.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider321);
                        serviceProvider132.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider321);
                        serviceProvider132.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1718, 131)));
                        object obj165 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat31).ProvideValue(serviceProvider132);
                        label51.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj165);
                        label51.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 15D);
                        grid72.Children.Add(label51);
                        fitContentGrid4.Children.Add(grid72);
                        button26.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 3);
                        tr11.Key = "orders.manageMods.done";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase76 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)tr11).ProvideValue(null);
                        button26.SetBinding(global::Microsoft.Maui.Controls.Button.TextProperty, bindingBase76);
                        bind58.Path = "CloseDiscountCommand";
                        global::Microsoft.Maui.Controls.BindingBase bindingBase77 = OrderEntryView.axv(bind58);
                        button26.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, bindingBase77);
                        stat32.Key = "DialogBtnPrimary";
                        global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider133 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(ljs);
                        global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider322 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                                    button26,
                                    fitContentGrid4,
                                    border71,
                                    grid138,
                                    dataTemplate28,
                                    resourceDictionary,
                                    __root}, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                                    iNameScope46,
                                    iNameScope45}, ljs);
                        serviceProvider133.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider322);
                        serviceProvider133.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider322);
                        serviceProvider133.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1721, 134)));
                        object obj166 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)stat32).ProvideValue(serviceProvider133);
                        button26.SetValue(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, obj166);
                        fitContentGrid4.Children.Add(button26);
                        border71.SetValue(global::Microsoft.Maui.Controls.Border.ContentProperty, fitContentGrid4);
                        grid138.Children.Add(border71);
                        return grid138;
                    }
                ;
                return dataTemplate28;
            }
        }
    }
}
