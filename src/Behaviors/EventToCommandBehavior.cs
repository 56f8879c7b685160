/*
 * Lets XAML run a bound command when a named event fires on a visual element. On attach it finds
 * the event by name through reflection and hooks OnEvent to it. It also copies the element's
 * binding context and keeps it in sync, so that Command and CommandParameter bindings resolve. On
 * detach it unhooks both the event handler and the context handler.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace RalleLia.Behaviors
{
    /// <summary>
    /// Ejecuta Command cuando el elemento lanza el evento EventName
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create("EventName", typeof(string), typeof(EventToCommandBehavior));
        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(EventToCommandBehavior));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(EventToCommandBehavior));
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        private EventInfo _eventInfo;
        private Delegate _handler;

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            // A behavior does not inherit its element's binding context, so it is copied here for
            // Command and CommandParameter bindings to resolve.
            BindingContext = bindable.BindingContext;
            // Keeps the copied context current when the element's context changes after attach.
            bindable.BindingContextChanged += OnBindingContextChanged;
            // EventName is read only once, here, so it must be set before the behavior is
            // attached. A name the element's type does not expose yields null, and the next line
            // then throws.
            _eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            // OnEvent takes two object parameters, so it can be bound to any event handler type
            // whose sender and argument are reference types.
            _handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            // Removes the same handler instance that was added on attach, so that the element no
            // longer calls into this behavior.
            _eventInfo.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = ((BindableObject)sender).BindingContext;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            // The event arguments are ignored, and CommandParameter is passed to both CanExecute
            // and Execute. When CanExecute returns false, the event does nothing.
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }
    }
}
