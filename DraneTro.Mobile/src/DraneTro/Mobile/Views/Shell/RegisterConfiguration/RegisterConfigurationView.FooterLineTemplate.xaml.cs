using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration
{
    /// <summary>
    /// Vista del dialogo para editar la composicion del pie de ticket por terminal.
    /// </summary>
    public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>,
        IRegisterConfigurationView
    {
        /// <summary>
        /// Binding contra VM.Config.CloseFooterEditorCommand.
        /// </summary>
        internal static BindingBase CreateCloseFooterEditorCommandBinding()
        {
            // The path resolves against the BindingContext, so the target must expose Config with
            // this command; a wrong path leaves the button unbound without an exception.
            return new Binding("Config.CloseFooterEditorCommand");
        }

        /// <summary>
        /// Binding contra VM.Config.SaveFooterBlocksCommand.
        /// </summary>
        internal static BindingBase CreateSaveFooterBlocksCommandBinding()
        {
            return new Binding("Config.SaveFooterBlocksCommand");
        }

        /// <summary>
        /// Plantilla de una linea del pie (estilo FbcLine): alineacion segun el lado
        /// y tamano de fuente segun IsSmall/IsLarge.
        /// </summary>
        private DataTemplate CreateFooterLineTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Text");
                // A dynamic resource, so the line restyles if the FbcLine resource is replaced at
                // runtime.
                label.SetDynamicResource(VisualElement.StyleProperty, "FbcLine");

                // When neither IsLeft nor IsRight holds, alignment falls back to the FbcLine
                // style; setters revert once their condition stops matching.
                label.Triggers.Add(CreateLabelTrigger("IsLeft", Label.HorizontalTextAlignmentProperty, TextAlignment.Start));
                label.Triggers.Add(CreateLabelTrigger("IsRight", Label.HorizontalTextAlignmentProperty, TextAlignment.End));
                // Small is 11 and large is 17; a line that is neither keeps the style's font size.
                label.Triggers.Add(CreateLabelTrigger("IsSmall", Label.FontSizeProperty, 11d));
                label.Triggers.Add(CreateLabelTrigger("IsLarge", Label.FontSizeProperty, 17d));

                return label;
            });
        }

        /// <summary>
        /// Builds a trigger that applies one setter while the bound property matches "True".
        /// </summary>
        private static DataTrigger CreateLabelTrigger(string path, BindableProperty property, object value)
        {
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(path),
                Value = "True"
            };
            trigger.Setters.Add(new Setter { Property = property, Value = value });
            return trigger;
        }
    }
}
