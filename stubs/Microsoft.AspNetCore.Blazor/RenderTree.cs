// Stand-in for the early Blazor package's Microsoft.AspNetCore.Blazor.RenderTree namespace: the
// builder the components fill by hand, wrapping the builder of Microsoft.AspNetCore.Components.
using Microsoft.AspNetCore.Components;
using Served = Microsoft.AspNetCore.Components.Rendering;

namespace Microsoft.AspNetCore.Blazor.RenderTree
{
    public class RenderTreeBuilder
    {
        private readonly Served.RenderTreeBuilder _builder;
        private readonly IHandleEvent _receiver;

        internal RenderTreeBuilder(Served.RenderTreeBuilder builder, IHandleEvent receiver)
        {
            _builder = builder;
            _receiver = receiver;
        }

        public void OpenElement(int sequence, string elementName) => _builder.OpenElement(sequence, elementName);

        public void CloseElement() => _builder.CloseElement();

        public void OpenComponent<TComponent>(int sequence) where TComponent : IComponent => _builder.OpenComponent<TComponent>(sequence);

        public void CloseComponent() => _builder.CloseComponent();

        /// <summary>
        /// Adds a value as text, or a fragment such as a layout's Body as its own frames.
        /// </summary>
        public void AddContent(int sequence, object textContent)
        {
            if (textContent is RenderFragment fragment)
            {
                _builder.AddContent(sequence, fragment);
            }
            else
            {
                _builder.AddContent(sequence, textContent);
            }
        }

        /// <summary>
        /// A delegate becomes an event handler of the component that builds the tree, so that
        /// component renders again after the handler runs, whatever the lambda captures.
        /// </summary>
        public void AddAttribute(int sequence, string name, object value)
        {
            if (value is System.MulticastDelegate handler)
            {
                _builder.AddAttribute(sequence, name, new EventCallback(_receiver, handler));
            }
            else
            {
                _builder.AddAttribute(sequence, name, value);
            }
        }
    }
}
