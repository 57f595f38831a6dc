/*
 * Shows an icon on a styled plate and forwards a command to an inner hit target, dimming the plate
 * while it is pressed or disabled. The three bindable properties push their values straight into
 * the named children Glyph, Plate and Hit from their change callbacks. Plate opacity is driven by
 * the pressed and released handlers and by changes to Hit's enabled state.
 */
using Microsoft.Maui.Controls;
using System;
using System.Windows.Input;

namespace DraneTro.Mobile.Controls.IconActionButton
{
    public partial class IconActionButton : ContentView
    {
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(
                nameof(Icon),
                typeof(ImageSource),
                typeof(IconActionButton),
                propertyChanged: (b, _, v) => ((IconActionButton)b).Glyph.Source = (ImageSource?)v);

        /// <summary>
        /// Defaults to Outline, and the change callback does not run for a default value, so the
        /// constructor calls ApplyKind itself to style the plate on first display.
        /// </summary>
        public static readonly BindableProperty KindProperty =
            BindableProperty.Create(
                nameof(Kind),
                typeof(IconActionKind),
                typeof(IconActionButton),
                IconActionKind.Outline,
                propertyChanged: (b, _, _) => ((IconActionButton)b).ApplyKind());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                nameof(Command),
                typeof(ICommand),
                typeof(IconActionButton),
                propertyChanged: (b, _, v) => ((IconActionButton)b).Hit.Command = (ICommand?)v);

        private const double DisabledOpacity = 0.35;
        private const double PressedOpacity = 0.7;

        public ImageSource? Icon
        {
            get => (ImageSource?)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public IconActionKind Kind
        {
            get => (IconActionKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }

        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public IconActionButton()
        {
            InitializeComponent();
            // Listens to Hit's own IsEnabled rather than this view's; nameof yields the same
            // "IsEnabled" string, so the plate dims whenever the hit target becomes disabled.
            Hit.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(IsEnabled))
                {
                    UpdateOpacity();
                }
            };
            ApplyKind();
        }

        private void ApplyKind()
        {
            // Any unlisted kind, including Outline, falls back to the outline pair, and Accent is
            // the only kind with its own glyph style.
            var (plateKey, glyphKey) = Kind switch
            {
                IconActionKind.Accent => ("OaIconBtnAccent", "OaIconBtnGlyphOnAccent"),
                IconActionKind.Success => ("OaIconBtnSuccess", "OaIconBtnGlyphOnFill"),
                IconActionKind.Danger => ("OaIconBtnDanger", "OaIconBtnGlyphOnFill"),
                IconActionKind.Violet => ("OaIconBtnViolet", "OaIconBtnGlyphOnFill"),
                IconActionKind.Purple => ("OaIconBtnPurple", "OaIconBtnGlyphOnFill"),
                _ => ("OaIconBtnOutline", "OaIconBtnGlyphOutline"),
            };

            Plate.Style = Find(plateKey);
            Glyph.Style = Find(glyphKey);
        }

        /// <summary>
        /// Yields null when there is no current application, the key is missing, or the resource is
        /// not a Style, so the child's style is cleared instead of throwing.
        /// </summary>
        private static Style? Find(string key) =>
            Application.Current?.Resources.TryGetValue(key, out var value) == true ? value as Style : null;

        private void OnPressed(object? sender, EventArgs e) => Plate.Opacity = PressedOpacity;

        private void OnReleased(object? sender, EventArgs e) => UpdateOpacity();

        /// <summary>
        /// After a release, opacity returns to 1 only if Hit is still enabled; otherwise it stays
        /// at 0.35.
        /// </summary>
        private void UpdateOpacity() => Plate.Opacity = Hit.IsEnabled ? 1 : DisabledOpacity;
    }
}
