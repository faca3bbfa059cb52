// Stand-in for the early Blazor.Browser package: the service provider and the renderer that
// Program starts the app with, handed on to Microsoft.AspNetCore.Components.WebAssembly's host.
using System;
using System.Net.Http;
using Microsoft.AspNetCore.Blazor.Browser.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.AspNetCore.Blazor.Browser.Services
{
    /// <summary>
    /// The app's services: an HttpClient on the page's base address, then what the callback adds.
    /// </summary>
    public class BrowserServiceProvider
    {
        internal WebAssemblyHostBuilder HostBuilder { get; } = WebAssemblyHostBuilder.CreateDefault();

        public BrowserServiceProvider(Action<IServiceCollection> configure)
        {
            HostBuilder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(HostBuilder.HostEnvironment.BaseAddress) });
            configure(HostBuilder.Services);
        }
    }
}

namespace Microsoft.AspNetCore.Blazor.Browser.Rendering
{
    public class BrowserRenderer
    {
        private readonly BrowserServiceProvider _serviceProvider;

        public BrowserRenderer(BrowserServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Mounts TComponent at the element that the selector matches and starts the app. The
        /// host runs on in the browser after Main returns.
        /// </summary>
        public void AddComponent<TComponent>(string domElementSelector) where TComponent : IComponent
        {
            _serviceProvider.HostBuilder.RootComponents.Add<TComponent>(domElementSelector);
            _ = _serviceProvider.HostBuilder.Build().RunAsync();
        }
    }
}
