// Stand-in for the early Blazor package's Microsoft.AspNetCore.Blazor.Routing namespace: the
// Router, which finds the page for the current path through
// Microsoft.AspNetCore.Components.NavigationManager.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using LayoutAttribute = Microsoft.AspNetCore.Blazor.Layouts.LayoutAttribute;
using RouteAttribute = Microsoft.AspNetCore.Blazor.Components.RouteAttribute;

namespace Microsoft.AspNetCore.Blazor.Routing
{
    /// <summary>
    /// Renders the component of AppAssembly whose [Route] template equals the current path,
    /// inside its [Layout] where it has one.
    /// </summary>
    public class Router : IComponent
    {
        private RenderHandle _renderHandle;

        [Microsoft.AspNetCore.Components.Inject]
        private NavigationManager Navigation { get; set; }

        [Parameter]
        public Assembly AppAssembly { get; set; }

        public void Attach(RenderHandle renderHandle)
        {
            _renderHandle = renderHandle;
        }

        public Task SetParametersAsync(ParameterView parameters)
        {
            parameters.SetParameterProperties(this);
            Render();
            return Task.CompletedTask;
        }

        private void Render()
        {
            // The query string and fragment do not take part in the match.
            var path = "/" + Navigation.ToBaseRelativePath(Navigation.Uri).Split('?', '#')[0];
            var page = AppAssembly.GetTypes().FirstOrDefault(type => type.GetCustomAttributes<RouteAttribute>()
                .Any(route => string.Equals(route.Template, path, StringComparison.OrdinalIgnoreCase)));
            _renderHandle.Render(builder =>
            {
                if (page == null)
                {
                    builder.AddContent(0, "Sorry, there's nothing at this address.");
                    return;
                }
                builder.OpenComponent<LayoutView>(1);
                builder.AddAttribute(2, nameof(LayoutView.Layout), page.GetCustomAttribute<LayoutAttribute>()?.LayoutType);
                builder.AddAttribute(3, nameof(LayoutView.ChildContent), (RenderFragment)(content =>
                {
                    content.OpenComponent(0, page);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            });
        }
    }
}
