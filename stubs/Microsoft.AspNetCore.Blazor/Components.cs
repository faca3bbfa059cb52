// Stand-in for the early Blazor package's Microsoft.AspNetCore.Blazor.Components namespace: the
// component base class, its attributes and the binding helpers, handed on to
// Microsoft.AspNetCore.Components.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.AspNetCore.Blazor.Components
{
    /// <summary>
    /// The base class of the app's components. It builds its tree through the app's
    /// RenderTreeBuilder and runs OnInitAsync once when the component initialises.
    /// </summary>
    public class BlazorComponent : ComponentBase
    {
        [Microsoft.AspNetCore.Components.Inject]
        private IServiceProvider Services { get; set; }

        protected virtual void BuildRenderTree(RenderTree.RenderTreeBuilder builder)
        {
        }

        protected virtual Task OnInitAsync() => Task.CompletedTask;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
            => BuildRenderTree(new RenderTree.RenderTreeBuilder(builder, this));

        protected override void OnInitialized()
        {
            // Fills every property marked with [Inject], private ones included, from the app's
            // services before OnInitAsync runs.
            for (var type = GetType(); type != typeof(BlazorComponent); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (property.IsDefined(typeof(InjectAttribute)))
                    {
                        property.SetValue(this, Services.GetRequiredService(property.PropertyType));
                    }
                }
            }
        }

        protected override Task OnInitializedAsync() => OnInitAsync();
    }

    /// <summary>
    /// Marks a property that is filled from the app's services.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Gives the path at which the Router shows the component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string template)
        {
            Template = template;
        }

        public string Template { get; }
    }

    /// <summary>
    /// Helpers for the value attributes and event handlers of the hand-built trees.
    /// </summary>
    public static class BindMethods
    {
        public static object GetValue<T>(T value) => BindConverter.FormatValue(value);

        /// <summary>
        /// An onchange handler that converts the input's text and passes it to the setter.
        /// </summary>
        public static Action<ChangeEventArgs> SetValueHandler(Action<string> setter, string existingValue)
            => e => setter((string)e.Value);

        /// <summary>
        /// An onchange handler that converts the input's text to an int and passes it to the
        /// setter; text that is not a number keeps the existing value.
        /// </summary>
        public static Action<ChangeEventArgs> SetValueHandler(Action<int> setter, int existingValue)
            => e => setter(BindConverter.TryConvertToInt(e.Value, null, out var value) ? value : existingValue);

        public static Action GetEventHandlerValue<TEventArgs>(Action value) => value;

        public static Func<Task> GetEventHandlerValue<TEventArgs>(Func<Task> value) => value;
    }
}
