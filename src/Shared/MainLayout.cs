using Microsoft.AspNetCore.Blazor.Layouts;
using Microsoft.AspNetCore.Blazor.RenderTree;

namespace Blazor_Crud.Client.Shared
{
    /// <summary>
    /// The layout the pages name with [Layout]. Body holds the page itself.
    /// </summary>
    public class MainLayout : BlazorLayoutComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "main");
            builder.AddContent(2, "\n    ");
            builder.AddContent(3, Body);
            builder.AddContent(4, "\n");
            builder.CloseElement();
        }
    }
}
