/*
 * Builds the footer-block editing row used as a per-item data template, plus an add-block button,
 * all wired to view-model commands by binding path. Each row holds nine buttons for alignment,
 * size, moving and removal. Option buttons turn bold while their flag is true, and the left and
 * center ones also take the accent button's text color.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
{
    private DataTemplate CreateFooterBlockRowTemplate(Button accentButton)
    {
        // The factory runs once per item, so each row gets its own buttons, whose bindings resolve
        // against that item's binding context.
        return new DataTemplate(() =>
        {
            var row = new HorizontalStackLayout();

            row.Children.Add(CreateOptionButton("AlignLeftCommand", "IsLeft", new Binding(nameof(Button.TextColor), source: accentButton)));
            row.Children.Add(CreateOptionButton("AlignCenterCommand", "IsCenter", new Binding(nameof(Button.TextColor), source: accentButton)));
            row.Children.Add(CreateOptionButton("AlignRightCommand", "IsRight", null));

            row.Children.Add(CreateOptionButton("SizeSmallCommand", "IsSmall", null));
            row.Children.Add(CreateOptionButton("SizeNormalCommand", "IsNormal", null));
            row.Children.Add(CreateOptionButton("SizeLargeCommand", "IsLarge", null));

            row.Children.Add(CreateCommandButton("MoveUpCommand"));
            row.Children.Add(CreateCommandButton("MoveDownCommand"));
            row.Children.Add(CreateCommandButton("RemoveCommand"));

            return row;
        });
    }

    private Button CreateAddFooterBlockButton()
    {
        // The dotted path is resolved from the button's own binding context.
        return CreateCommandButton("Config.AddFooterBlockCommand");
    }

    private static Button CreateOptionButton(string commandPath, string flagPath, BindingBase selectedTextColor)
    {
        var button = CreateCommandButton(commandPath);

        var selectedTrigger = new DataTrigger(typeof(Button))
        {
            Binding = new Binding(flagPath),
            Value = true
        };
        selectedTrigger.Setters.Add(new Setter { Property = Button.FontAttributesProperty, Value = FontAttributes.Bold });
        // A null color binding leaves the selected state with only the bold setter.
        if (selectedTextColor != null)
        {
            // The setter's value is a binding, so the selected color follows the accent button's
            // current TextColor.
            selectedTrigger.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = selectedTextColor });
        }
        // The trigger's setters apply only while the flag equals true and are undone when it
        // changes.
        button.Triggers.Add(selectedTrigger);

        return button;
    }

    private static Button CreateCommandButton(string commandPath)
    {
        var button = new Button();
        // With no source given, the path resolves against the button's inherited BindingContext.
        button.SetBinding(Button.CommandProperty, new Binding(commandPath));
        return button;
    }
}
