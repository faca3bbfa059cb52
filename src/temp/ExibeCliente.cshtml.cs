/*
 * Shows a page at /ExibeCliente that lists clients fetched from the server. On initialization it
 * requests a JSON array from /api/Cliente/Index through the injected HttpClient and stores it in
 * listaClientes. The render tree reads that field: it shows a loading message while the field is
 * still null, and a table with one row per client once it is set. Each row links to edit and
 * delete pages built from the client's id.
 */
using Blazor_Crud.Shared.Models;
using Microsoft.AspNetCore.Blazor;
using Microsoft.AspNetCore.Blazor.Components;
using Microsoft.AspNetCore.Blazor.RenderTree;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Blazor_Crud.Client.temp
{
    [Route("/ExibeCliente")]
    public class ExibeCliente : BlazorComponent
    {
        /// <summary>
        /// Stays null until the fetch completes; BuildRenderTree uses that null to choose the
        /// loading branch over the table.
        /// </summary>
        Cliente[] listaClientes;

        /// <summary>
        /// Supplied by the framework's dependency injection before initialization runs.
        /// </summary>
        [Inject]
        HttpClient Http { get; set; }

        /// <summary>
        /// Runs when the component starts; the framework renders again after it completes, so the
        /// table appears only once the awaited response is assigned.
        /// </summary>
        protected override async Task OnInitAsync()
        {
            listaClientes = await Http.GetJsonAsync<Cliente[]>("/api/Cliente/Index");
        }

        /// <summary>
        /// Sequence numbers are fixed per code location rather than counted at runtime, so the loop
        /// reuses 39 to 65 for every row; the diffing compares these numbers between renders, so
        /// changing them alters how elements are matched.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            builder.OpenElement(0, "h1");
            builder.AddContent(1, "Clientes");
            builder.CloseElement();
            // The whitespace strings reproduce the template's line breaks and indentation as text
            // nodes; they don't affect the element structure.
            builder.AddContent(2, "\n");
            builder.OpenElement(3, "p");
            builder.AddContent(4, "\n    ");
            builder.OpenElement(5, "a");
            builder.AddAttribute(6, "href", "/addcliente");
            builder.AddContent(7, "Criar Novo Cliente");
            builder.CloseElement();
            builder.AddContent(8, "\n");
            builder.CloseElement();
            builder.AddContent(9, "\n");
            // Only null selects the loading message: an empty array from the server still renders
            // the table headers, just with no rows.
            if (listaClientes == null)
            {
                builder.AddContent(10, "    ");
                builder.OpenElement(11, "p");
                builder.OpenElement(12, "em");
                builder.AddContent(13, "carregando...");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddContent(14, "\n");
            }
            else
            {
                builder.AddContent(15, "    ");
                builder.OpenElement(16, "table");
                builder.AddAttribute(17, "class", "table");
                builder.AddContent(18, "\n        ");
                builder.OpenElement(19, "thead");
                builder.AddContent(20, "\n            ");
                builder.OpenElement(21, "tr");
                builder.AddContent(22, "\n                ");
                builder.OpenElement(23, "th");
                builder.AddContent(24, "Codigo");
                builder.CloseElement();
                builder.AddContent(25, "\n                ");
                builder.OpenElement(26, "th");
                builder.AddContent(27, "Nome");
                builder.CloseElement();
                builder.AddContent(28, "\n                ");
                builder.OpenElement(29, "th");
                builder.AddContent(30, "Email");
                builder.CloseElement();
                builder.AddContent(31, "\n                ");
                builder.OpenElement(32, "th");
                builder.AddContent(33, "Pais");
                builder.CloseElement();
                builder.AddContent(34, "\n            ");
                builder.CloseElement();
                builder.AddContent(35, "\n        ");
                builder.CloseElement();
                builder.AddContent(36, "\n        ");
                builder.OpenElement(37, "tbody");
                builder.AddContent(38, "\n");
                // Adds one tr per client in array order; an empty array leaves the tbody holding
                // only whitespace.
                foreach (var cl in listaClientes)
                {
                    builder.AddContent(39, "                ");
                    builder.OpenElement(40, "tr");
                    builder.AddContent(41, "\n                    ");
                    builder.OpenElement(42, "td");
                    builder.AddContent(43, cl.ClienteId);
                    builder.CloseElement();
                    builder.AddContent(44, "\n                    ");
                    builder.OpenElement(45, "td");
                    builder.AddContent(46, cl.Nome);
                    builder.CloseElement();
                    builder.AddContent(47, "\n                    ");
                    builder.OpenElement(48, "td");
                    builder.AddContent(49, cl.Email);
                    builder.CloseElement();
                    builder.AddContent(50, "\n                    ");
                    builder.OpenElement(51, "td");
                    builder.AddContent(52, cl.Pais);
                    builder.CloseElement();
                    builder.AddContent(53, "\n                    ");
                    builder.OpenElement(54, "td");
                    builder.AddContent(55, "\n                        ");
                    builder.OpenElement(56, "a");
                    // The id is concatenated into both links, so an id of 5 gives /editcliente/5
                    // here and /deletecliente/5 below.
                    builder.AddAttribute(57, "href", "/editcliente/" + cl.ClienteId);
                    builder.AddContent(58, "Editar");
                    builder.CloseElement();
                    builder.AddContent(59, "  |\n                        ");
                    builder.OpenElement(60, "a");
                    builder.AddAttribute(61, "href", "/deletecliente/" + cl.ClienteId);
                    builder.AddContent(62, "Deletar");
                    builder.CloseElement();
                    builder.AddContent(63, "\n                    ");
                    builder.CloseElement();
                    builder.AddContent(64, "\n                ");
                    builder.CloseElement();
                    builder.AddContent(65, "\n");
                }
                // These closes end tbody and then table; each CloseElement pairs with an earlier
                // OpenElement, so any added element needs its matching close.
                builder.AddContent(66, "        ");
                builder.CloseElement();
                builder.AddContent(67, "\n    ");
                builder.CloseElement();
                builder.AddContent(68, "\n");
            }
        }
    }
}
