// Stand-in for CommunityToolkit.Maui's TouchBehavior (the toolkit is not served here): press feedback (opacity, scale,
// vertical shift), a tap command, and a long-press command once the press lasts LongPressDuration, driven by MAUI's
// pointer gestures.
using System.Diagnostics;
using System.Windows.Input;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class TouchBehavior : Behavior<View>
{
    public static readonly BindableProperty CommandProperty = Bindable(nameof(Command), typeof(ICommand), null);
    public static readonly BindableProperty CommandParameterProperty = Bindable(nameof(CommandParameter), typeof(object), null);
    public static readonly BindableProperty LongPressCommandProperty = Bindable(nameof(LongPressCommand), typeof(ICommand), null);
    public static readonly BindableProperty LongPressDurationProperty = Bindable(nameof(LongPressDuration), typeof(int), 500);
    public static readonly BindableProperty DefaultOpacityProperty = Bindable(nameof(DefaultOpacity), typeof(double), 1d);
    public static readonly BindableProperty PressedOpacityProperty = Bindable(nameof(PressedOpacity), typeof(double), 1d);
    public static readonly BindableProperty DefaultScaleProperty = Bindable(nameof(DefaultScale), typeof(double), 1d);
    public static readonly BindableProperty PressedScaleProperty = Bindable(nameof(PressedScale), typeof(double), 1d);
    public static readonly BindableProperty DefaultTranslationYProperty = Bindable(nameof(DefaultTranslationY), typeof(double), 0d);
    public static readonly BindableProperty PressedTranslationYProperty = Bindable(nameof(PressedTranslationY), typeof(double), 0d);

    readonly PointerGestureRecognizer pointer = new();
    readonly Stopwatch pressTime = new();
    View? view;

    public TouchBehavior()
    {
        pointer.PointerPressed += (_, _) => Press();
        pointer.PointerReleased += (_, _) => Release(completed: true);
        pointer.PointerExited += (_, _) => Release(completed: false);
    }

    public event EventHandler<TouchGestureCompletedEventArgs>? TouchGestureCompleted;
    public event EventHandler<TouchStateChangedEventArgs>? CurrentTouchStateChanged;

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    public ICommand? LongPressCommand { get => (ICommand?)GetValue(LongPressCommandProperty); set => SetValue(LongPressCommandProperty, value); }
    public int LongPressDuration { get => (int)GetValue(LongPressDurationProperty); set => SetValue(LongPressDurationProperty, value); }
    public double DefaultOpacity { get => (double)GetValue(DefaultOpacityProperty); set => SetValue(DefaultOpacityProperty, value); }
    public double PressedOpacity { get => (double)GetValue(PressedOpacityProperty); set => SetValue(PressedOpacityProperty, value); }
    public double DefaultScale { get => (double)GetValue(DefaultScaleProperty); set => SetValue(DefaultScaleProperty, value); }
    public double PressedScale { get => (double)GetValue(PressedScaleProperty); set => SetValue(PressedScaleProperty, value); }
    public double DefaultTranslationY { get => (double)GetValue(DefaultTranslationYProperty); set => SetValue(DefaultTranslationYProperty, value); }
    public double PressedTranslationY { get => (double)GetValue(PressedTranslationYProperty); set => SetValue(PressedTranslationYProperty, value); }

    public TouchState CurrentTouchState { get; private set; } = TouchState.Default;

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        view = bindable;
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += OnViewBindingContextChanged;
        bindable.GestureRecognizers.Add(pointer);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.GestureRecognizers.Remove(pointer);
        bindable.BindingContextChanged -= OnViewBindingContextChanged;
        view = null;
        base.OnDetachingFrom(bindable);
    }

    void OnViewBindingContextChanged(object? sender, EventArgs e) => BindingContext = view?.BindingContext;

    void Press()
    {
        pressTime.Restart();
        SetState(TouchState.Pressed);
    }

    void Release(bool completed)
    {
        if (CurrentTouchState != TouchState.Pressed) return;
        pressTime.Stop();
        SetState(TouchState.Default);
        if (!completed || view is not { IsEnabled: true }) return;

        // This stub picks the long-press command only at release, from how long the press lasted.
        // CommunityToolkit.Maui's TouchBehavior runs LongPressCommand as soon as LongPressDuration
        // has passed while the press is still held.
        var command = LongPressCommand is not null && pressTime.ElapsedMilliseconds >= LongPressDuration ? LongPressCommand : Command;
        if (command?.CanExecute(CommandParameter) == true) command.Execute(CommandParameter);
        TouchGestureCompleted?.Invoke(view, new TouchGestureCompletedEventArgs(CommandParameter));
    }

    void SetState(TouchState state)
    {
        CurrentTouchState = state;
        if (view is not null)
        {
            var pressed = state == TouchState.Pressed;
            view.Opacity = pressed ? PressedOpacity : DefaultOpacity;
            view.Scale = pressed ? PressedScale : DefaultScale;
            view.TranslationY = pressed ? PressedTranslationY : DefaultTranslationY;
        }
        CurrentTouchStateChanged?.Invoke(view, new TouchStateChangedEventArgs(state));
    }

    static BindableProperty Bindable(string name, Type type, object? defaultValue) =>
        BindableProperty.Create(name, type, typeof(TouchBehavior), defaultValue);
}
