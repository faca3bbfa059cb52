/*
 * Drives the client pages end to end, as a user would. Each test starts the server in-process and
 * registers its HttpClient in the bUnit services, so the rendered App calls that server. It then
 * navigates to a route and acts through clicks and input changes. Helpers seed clients through the
 * API, flatten table rows to strings and read the form's input values. The tests expect codes to
 * start at 1 and follow seeding order, relying on xUnit building a fresh class instance, and so a
 * fresh server, for every test.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using Blazor_Crud.Client;
using Blazor_Crud.Client.Pages;
using Blazor_Crud.Client.Shared;
using Blazor_Crud.Client.temp;
using Blazor_Crud.Shared.Models;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Blazor_Crud.Tests
{
    /// <summary>
    /// One test a job: App is rendered at a route, with an HttpClient on the server stand-in
    /// started in-process, and used as a user would.
    /// </summary>
    public class JobTests : BunitContext
    {
        /// <summary>
        /// Created with the test instance and disposed in Dispose, so no server outlives its test.
        /// </summary>
        private readonly WebApplicationFactory<Program> _server = new WebApplicationFactory<Program>();
        private readonly HttpClient _http;

        public JobTests()
        {
            // Bounds every WaitForAssertion and WaitForElement below, since pages fill in only
            // after real HTTP round trips.
            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            _http = _server.CreateClient();
            // Registered before any render, so every component that injects HttpClient gets this
            // client aimed at the in-process server.
            Services.AddSingleton(_http);
        }

        protected override void Dispose(bool disposing)
        {
            // Rendered components are disposed before the server they may still be calling.
            base.Dispose(disposing);
            _server.Dispose();
        }

        private IRenderedComponent<App> Open(string path)
        {
            // The path is set before the first render, so the router in App picks that page at
            // once.
            Services.GetRequiredService<NavigationManager>().NavigateTo(path);
            return Render<App>();
        }

        private void Hold(params string[] nomes)
        {
            foreach (var nome in nomes)
            {
                _http.PostAsJsonAsync("/api/Clientes/", new Cliente { Nome = nome, Email = nome + "@x.com", Pais = "Brasil" }).Result.EnsureSuccessStatusCode();
            }
        }

        // Each row as "Codigo|Nome|Email|Pais".
        private static string[] Rows(IRenderedComponent<App> cut)
            => cut.FindAll("table.table tbody tr")
                .Select(tr => string.Join("|", tr.QuerySelectorAll("td").Take(4).Select(td => td.TextContent)))
                .ToArray();

        // Finds and uses the element in one step on the renderer's thread, so that a render
        // still running cannot replace its handler in between.
        private static void Click(IRenderedComponent<App> cut, string selector, int index = 0)
            => cut.InvokeAsync(() => cut.FindAll(selector)[index].Click()).Wait();

        /// <summary>
        /// The index counts the form's inputs: 0 is Codigo, 1 Nome, 2 Email, 3 Pais, as Form reads
        /// them.
        /// </summary>
        private static void Type(IRenderedComponent<App> cut, int index, string text)
            => cut.InvokeAsync(() => cut.FindAll("form input")[index].Change(text)).Wait();

        /// <summary>
        /// Reads the value attribute written by the last render, and a missing attribute counts as
        /// an empty string.
        /// </summary>
        private static string[] Form(IRenderedComponent<App> cut)
            => cut.FindAll("form input").Select(input => input.GetAttribute("value") ?? "").ToArray();

        [Fact]
        public void Start_AppShowsThePageOfTheRouteInsideItsLayout()
        {
            var clientes = Open("/ClientesPage");
            // Finding ClientesPage inside MainLayout checks that the routed page sits within the
            // layout.
            Assert.Contains("Cadastro de Clientes", clientes.FindComponent<MainLayout>().FindComponent<ClientesPage>().Markup);

            var exibe = Open("/ExibeCliente");
            Assert.Contains("Criar Novo Cliente", exibe.FindComponent<ExibeCliente>().Markup);
        }

        [Fact]
        public void ClientesPage_ListsTheClientsOfTheServer()
        {
            Hold("Ana", "Bruno");
            var cut = Open("/ClientesPage");

            // Rows arrive only after the page's request completes, so the check is retried until
            // the timeout.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|Ana@x.com|Brasil", "2|Bruno|Bruno@x.com|Brasil" }, Rows(cut)));
        }

        [Fact]
        public void ClientesPage_AddsAClientAndClearsTheForm()
        {
            var cut = Open("/ClientesPage");
            cut.WaitForElement("table.table");

            // The btn-info button opens a blank form, and after saving the form is expected back
            // at Codigo 0 with empty fields.
            Click(cut, "button.btn-info");
            Type(cut, 1, "Ana");
            Type(cut, 2, "ana@x.com");
            Type(cut, 3, "Brasil");
            Click(cut, "button.btn-success");

            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|ana@x.com|Brasil" }, Rows(cut)));
            Assert.Equal(new[] { "0", "", "", "" }, Form(cut));
        }

        [Fact]
        public void ClientesPage_EditsTheRowItLoads()
        {
            Hold("Ana", "Bruno");
            var cut = Open("/ClientesPage");
            cut.WaitForAssertion(() => Assert.Equal(2, Rows(cut).Length));

            // Index 1 picks the second row's edit button, so Bruno with code 2 is loaded.
            Click(cut, "button.btn-primary", 1);
            cut.WaitForAssertion(() => Assert.Equal(new[] { "2", "Bruno", "Bruno@x.com", "Brasil" }, Form(cut)));
            // Codigo stays readonly, so an edit keeps the key it updates.
            Assert.True(cut.FindAll("form input")[0].HasAttribute("readonly"));
            Type(cut, 1, "Bruna");
            Click(cut, "button.btn-success");

            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|Ana@x.com|Brasil", "2|Bruna|Bruno@x.com|Brasil" }, Rows(cut)));
        }

        [Fact]
        public void ClientesPage_DeletesThatRowOnly()
        {
            Hold("Ana", "Bruno", "Carla");
            var cut = Open("/ClientesPage");
            cut.WaitForAssertion(() => Assert.Equal(3, Rows(cut).Length));

            // Deleting the middle row must leave codes 1 and 3: the remaining codes are not
            // renumbered.
            Click(cut, "button.btn-danger", 1);

            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|Ana@x.com|Brasil", "3|Carla|Carla@x.com|Brasil" }, Rows(cut)));
        }

        [Fact]
        public void ExibeCliente_ListsTheClientsWithTheirLinks()
        {
            Hold("Ana", "Bruno");
            var cut = Open("/ExibeCliente");

            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|Ana@x.com|Brasil", "2|Bruno|Bruno@x.com|Brasil" }, Rows(cut)));
            // Each row gives an edit link and a delete link carrying its Codigo, in row order.
            Assert.Equal(new[] { "/editcliente/1", "/deletecliente/1", "/editcliente/2", "/deletecliente/2" },
                cut.FindAll("table.table tbody a").Select(a => a.GetAttribute("href")));
        }

        [Theory]
        [InlineData("/ClientesPage")]
        [InlineData("/ExibeCliente")]
        public void EmptyList_ShowsTheHeaderAndNoRows(string path)
        {
            var cut = Open(path);

            // With no clients, the header still shows its four columns.
            cut.WaitForAssertion(() => Assert.Equal(4, cut.FindAll("table.table thead th").Count));
            Assert.Empty(Rows(cut));
        }

        [Fact]
        public void ClientesPage_NewClientAfterEditAddsInsteadOfUpdating()
        {
            Hold("Ana");
            var cut = Open("/ClientesPage");
            cut.WaitForAssertion(() => Assert.Single(Rows(cut)));
            Click(cut, "button.btn-primary");
            cut.WaitForAssertion(() => Assert.Equal("1", Form(cut)[0]));

            // Pressing new after loading client 1 resets Codigo to 0, so saving adds client 2
            // rather than overwriting client 1.
            Click(cut, "button.btn-info");
            Assert.Equal(new[] { "0", "", "", "" }, Form(cut));
            Type(cut, 1, "Bruno");
            Click(cut, "button.btn-success");

            // Only Nome was typed, so Email and Pais come back empty.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "1|Ana|Ana@x.com|Brasil", "2|Bruno||" }, Rows(cut)));
        }
    }
}
