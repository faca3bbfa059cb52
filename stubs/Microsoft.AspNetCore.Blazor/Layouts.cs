// Stand-in for the early Blazor package's Microsoft.AspNetCore.Blazor.Layouts namespace: the
// layout attribute and the layout base class, shown by the Router through
// Microsoft.AspNetCore.Components.LayoutView.
using System;
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Components;

namespace Microsoft.AspNetCore.Blazor.Layouts
{
    /// <summary>
    /// Names the layout that the Router renders around the page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LayoutAttribute : Attribute
    {
        public LayoutAttribute(Type layoutType)
        {
            LayoutType = layoutType;
        }

        public Type LayoutType { get; }
    }

    /// <summary>
    /// The base class of a layout. Body holds the page that the layout renders around.
    /// </summary>
    public class BlazorLayoutComponent : BlazorComponent
    {
        [Parameter]
        public RenderFragment Body { get; set; }
    }
}
