using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.RenderTree;
using Microsoft.AspNetCore.Blazor.Routing;

namespace Blazor_Crud.Client
{
    /// <summary>
    /// The root component that Program mounts. The router shows the page of this assembly
    /// whose route matches the URL.
    /// </summary>
    public class App : BlazorComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(Program).Assembly);
            builder.CloseComponent();
        }
    }
}
