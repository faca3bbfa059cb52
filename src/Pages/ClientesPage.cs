/*
 * Lists, creates, edits and deletes customer records through the REST endpoint /api/Clientes/,
 * drawing everything from a single render method. OnInitAsync fills _clientes with the initial
 * GET, and BuildRenderTree draws a header, a form bound to the shared cliente object, and a table
 * of _clientes, with a loading message while the array is still null. The form inputs write back
 * into cliente when they change, and Salvar runs AddCliente, which sends a POST when ClienteId is
 * 0 and a PUT otherwise, then clears the form and reloads the list. Editar pulls one record into
 * cliente so the same form edits it, and Deletar removes a record and reloads. After each save or
 * delete the list is fetched again from the server rather than patched locally.
 */
#pragma warning disable 1591

namespace Blazor_Crud.Client.Pages
{
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Blazor;
    using Microsoft.AspNetCore.Blazor.Components;
    using Microsoft.AspNetCore.Blazor.Layouts;
    using Microsoft.AspNetCore.Blazor.Routing;
    using Microsoft.AspNetCore.Blazor.RenderTree;
    using Blazor_Crud.Shared.Models;

    /// <summary>
    /// The page is reached at the /ClientesPage address and rendered inside MainLayout.
    /// </summary>
    [Route("/ClientesPage")]
    [Layout(typeof(Blazor_Crud.Client.Shared.MainLayout))]
    public class ClientesPage : BlazorComponent
    {

        /// <summary>
        /// The framework injects this property before the initialization method runs, and all four
        /// data methods send their requests through it.
        /// </summary>
        [Inject]
        private HttpClient Http { get; set; }

        /// <summary>
        /// Stays null until the first GET finishes, and the render method checks for null to show
        /// the loading text. It is replaced with a whole new array after every save and delete,
        /// never edited in place.
        /// </summary>
        private Cliente[] _clientes;
        /// <summary>
        /// Holds the record shown in the form. AddCliente treats ClienteId 0 as a new record, so a
        /// fresh instance whose id is 0 puts the form in insert mode, and a record loaded by
        /// EditCliente puts it in update mode.
        /// </summary>
        private Cliente cliente = new Cliente();

        /// <summary>
        /// Holds the id last passed to EditCliente or DeleteCliente, as text, and starts as "0".
        /// </summary>
        private string ids = "0";

        private bool exibeLinhaIncluida = false; 

        /// <summary>
        /// The numeric first argument of each builder call marks a fixed source position that
        /// Blazor uses to match old and new trees when diffing. New elements need sequence numbers
        /// that are not already used, and the numbers inside the row loop repeat for every row by
        /// design.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            builder.OpenElement(0, "h1");
            builder.AddContent(1, " Blazor - CRUD com EF Core");
            builder.CloseElement();
            builder.AddContent(2, "\n");
            builder.OpenElement(3, "hr");
            builder.CloseElement();
            builder.AddContent(4, "\n");
            builder.OpenElement(5, "table");
            builder.AddAttribute(6, "width", "100%");
            builder.AddAttribute(7, "style", "background:#05163D;color:honeydew");
            builder.AddContent(8, "\n    ");
            builder.OpenElement(9, "tr");
            builder.AddContent(10, "\n        ");
            builder.OpenElement(11, "td");
            builder.AddAttribute(12, "width", "20");
            builder.AddContent(13, "\u00A0");
            builder.CloseElement();
            builder.AddContent(14, "\n        ");
            builder.OpenElement(15, "td");
            builder.AddContent(16, "\n            ");
            builder.OpenElement(17, "h2");
            builder.AddContent(18, "Cadastro de Clientes");
            builder.CloseElement();
            builder.AddContent(19, "\n        ");
            builder.CloseElement();
            builder.AddContent(20, "\n        ");
            builder.OpenElement(21, "td");
            builder.AddContent(22, "\u00A0");
            builder.CloseElement();
            builder.AddContent(23, "\n        ");
            builder.OpenElement(24, "td");
            builder.AddAttribute(25, "align", "right");
            builder.AddContent(26, "\n            ");
            builder.OpenElement(27, "button");
            builder.AddAttribute(28, "class", "btn btn-info");
            // Replaces cliente with an empty instance, and the re-render after the event clears
            // the form back to insert mode.
            builder.AddAttribute(29, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(() => AddNovoCliente()));
            builder.AddContent(30, "Incluir Novo Cliente");
            builder.CloseElement();
            builder.AddContent(31, "\n        ");
            builder.CloseElement();
            builder.AddContent(32, "\n        ");
            builder.OpenElement(33, "td");
            builder.AddAttribute(34, "width", "10");
            builder.AddContent(35, "\u00A0");
            builder.CloseElement();
            builder.AddContent(36, "\n    ");
            builder.CloseElement();
            builder.AddContent(37, "\n    ");
            builder.OpenElement(38, "tr");
            builder.AddContent(39, "\n        ");
            builder.OpenElement(40, "td");
            builder.AddAttribute(41, "colspan", "2");
            builder.CloseElement();
            builder.AddContent(42, "\n    ");
            builder.CloseElement();
            builder.AddContent(43, "\n");
            builder.CloseElement();
            builder.AddContent(44, "\n");
            builder.OpenElement(45, "hr");
            builder.CloseElement();
            builder.AddContent(46, "\n");
            builder.OpenElement(47, "form");
            builder.AddContent(48, "\n    ");
            builder.OpenElement(49, "table");
            builder.AddAttribute(50, "class", "form-group");
            builder.AddContent(51, "\n        ");
            builder.OpenElement(52, "tr");
            builder.AddContent(53, "\n            ");
            builder.OpenElement(54, "td");
            builder.AddContent(55, "\n                ");
            builder.OpenElement(56, "label");
            builder.AddAttribute(57, "for", "Name");
            builder.AddAttribute(58, "class", "control-label");
            builder.AddContent(59, "Código");
            builder.CloseElement();
            builder.AddContent(60, "\n            ");
            builder.CloseElement();
            builder.AddContent(61, "\n            ");
            builder.OpenElement(62, "td");
            builder.AddContent(63, "\n                ");
            builder.OpenElement(64, "input");
            builder.AddAttribute(65, "type", "text");
            builder.AddAttribute(66, "class", "form-control");
            // The Código box cannot be typed into. Its value changes only when EditCliente loads a
            // record or when cliente is replaced with a new instance.
            builder.AddAttribute(67, "readonly", true);
            // Shows the id converted to text; the onchange handler below would parse it back into
            // the int property.
            builder.AddAttribute(68, "value", BindMethods.GetValue<int>(cliente.ClienteId));
            builder.AddAttribute(69, "onchange", BindMethods.SetValueHandler(__value => cliente.ClienteId = __value, cliente.ClienteId));
            builder.CloseElement();
            builder.AddContent(70, "\n            ");
            builder.CloseElement();
            builder.AddContent(71, "\n            ");
            builder.OpenElement(72, "td");
            builder.AddAttribute(73, "width", "20");
            builder.AddContent(74, "\u00A0");
            builder.CloseElement();
            builder.AddContent(75, "\n            ");
            builder.OpenElement(76, "td");
            builder.AddContent(77, "\n                ");
            builder.OpenElement(78, "label");
            builder.AddAttribute(79, "for", "Name");
            builder.AddAttribute(80, "class", "control-label");
            builder.AddContent(81, "Nome");
            builder.CloseElement();
            builder.AddContent(82, "\n            ");
            builder.CloseElement();
            builder.AddContent(83, "\n            ");
            builder.OpenElement(84, "td");
            builder.AddContent(85, "\n                ");
            builder.OpenElement(86, "input");
            builder.AddAttribute(87, "type", "text");
            builder.AddAttribute(88, "class", "form-control");
            // This is the two-way binding pattern used by each text box. The value is rendered
            // from cliente, and the DOM change event, which fires when the box loses focus after
            // an edit, writes the new text back to the same property.
            builder.AddAttribute(89, "value", BindMethods.GetValue<string>(cliente.Nome));
            builder.AddAttribute(90, "onchange", BindMethods.SetValueHandler(__value => cliente.Nome = __value, cliente.Nome));
            builder.CloseElement();
            builder.AddContent(91, "\n            ");
            builder.CloseElement();
            builder.AddContent(92, "\n        ");
            builder.CloseElement();
            builder.AddContent(93, "\n        ");
            builder.OpenElement(94, "tr");
            builder.AddContent(95, "\n            ");
            builder.OpenElement(96, "td");
            builder.AddContent(97, "\n                ");
            builder.OpenElement(98, "label");
            builder.AddAttribute(99, "for", "Email");
            builder.AddAttribute(100, "class", "control-label");
            builder.AddContent(101, "Email");
            builder.CloseElement();
            builder.AddContent(102, "\n            ");
            builder.CloseElement();
            builder.AddContent(103, "\n            ");
            builder.OpenElement(104, "td");
            builder.AddContent(105, "\n                ");
            builder.OpenElement(106, "input");
            builder.AddAttribute(107, "type", "text");
            builder.AddAttribute(108, "class", "form-control");
            builder.AddAttribute(109, "value", BindMethods.GetValue<string>(cliente.Email));
            builder.AddAttribute(110, "onchange", BindMethods.SetValueHandler(__value => cliente.Email = __value, cliente.Email));
            builder.CloseElement();
            builder.AddContent(111, "\n            ");
            builder.CloseElement();
            builder.AddContent(112, "\n            ");
            builder.OpenElement(113, "td");
            builder.AddAttribute(114, "width", "20");
            builder.AddContent(115, "\u00A0");
            builder.CloseElement();
            builder.AddContent(116, "\n            ");
            builder.OpenElement(117, "td");
            builder.AddContent(118, "\n                ");
            builder.OpenElement(119, "label");
            builder.AddAttribute(120, "for", "Pais");
            builder.AddAttribute(121, "class", "control-label");
            builder.AddContent(122, "Pais");
            builder.CloseElement();
            builder.AddContent(123, "\n            ");
            builder.CloseElement();
            builder.AddContent(124, "\n            ");
            builder.OpenElement(125, "td");
            builder.AddContent(126, "\n                ");
            builder.OpenElement(127, "input");
            builder.AddAttribute(128, "type", "text");
            builder.AddAttribute(129, "class", "form-control");
            builder.AddAttribute(130, "value", BindMethods.GetValue<string>(cliente.Pais));
            builder.AddAttribute(131, "onchange", BindMethods.SetValueHandler(__value => cliente.Pais = __value, cliente.Pais));
            builder.CloseElement();
            builder.AddContent(132, "\n            ");
            builder.CloseElement();
            builder.AddContent(133, "\n        ");
            builder.CloseElement();
            builder.AddContent(134, "\n        ");
            builder.OpenElement(135, "tr");
            builder.AddContent(136, "\n            ");
            builder.OpenElement(137, "td");
            builder.AddContent(138, "\n                ");
            builder.OpenElement(139, "button");
            builder.AddAttribute(140, "type", "submit");
            builder.AddAttribute(141, "class", "btn btn-success");
            // The handler awaits AddCliente, so the page re-renders with the cleared form and the
            // reloaded list only after both requests finish.
            builder.AddAttribute(142, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(async () => { await AddCliente(); }));
            builder.AddAttribute(143, "style", "width:220px;");
            builder.AddContent(144, "Salvar");
            builder.CloseElement();
            builder.AddContent(145, "\n            ");
            builder.CloseElement();
            builder.AddContent(146, "\n        ");
            builder.CloseElement();
            builder.AddContent(147, "\n    ");
            builder.CloseElement();
            builder.AddContent(148, "\n");
            builder.CloseElement();
            builder.AddContent(149, "\n\n");
            builder.OpenElement(150, "table");
            builder.AddAttribute(151, "width", "100%");
            builder.AddAttribute(152, "style", "background:#0A2464;color:honeydew");
            builder.AddContent(153, "\n    ");
            builder.OpenElement(154, "tr");
            builder.AddContent(155, "\n        ");
            builder.OpenElement(156, "td");
            builder.AddAttribute(157, "width", "20");
            builder.AddContent(158, "\u00A0");
            builder.CloseElement();
            builder.AddContent(159, "\n        ");
            builder.OpenElement(160, "td");
            builder.AddContent(161, "\n            ");
            builder.OpenElement(162, "h2");
            builder.AddContent(163, "Detalhes dos Clientes");
            builder.CloseElement();
            builder.AddContent(164, "\n        ");
            builder.CloseElement();
            builder.AddContent(165, "\n    ");
            builder.CloseElement();
            builder.AddContent(166, "\n    ");
            builder.OpenElement(167, "tr");
            builder.AddContent(168, "\n        ");
            builder.OpenElement(169, "td");
            builder.AddAttribute(170, "colspan", "2");
            builder.CloseElement();
            builder.AddContent(171, "\n    ");
            builder.CloseElement();
            builder.AddContent(172, "\n");
            builder.CloseElement();
            builder.AddContent(173, "\n\n");
            // A null array means the initial GET has not completed, or it threw before assigning.
            // An empty array is different: it renders the table header with no rows.
            if (_clientes == null)
            {
                builder.AddContent(174, "    ");
                builder.OpenElement(175, "p");
                builder.OpenElement(176, "em");
                builder.AddContent(177, "Carregando...");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddContent(178, "\n");
            }
            else
            {
                builder.AddContent(179, "    ");
                builder.OpenElement(180, "table");
                builder.AddAttribute(181, "class", "table");
                builder.AddContent(182, "\n        ");
                builder.OpenElement(183, "thead");
                builder.AddContent(184, "\n            ");
                builder.OpenElement(185, "tr");
                builder.AddContent(186, "\n                ");
                builder.OpenElement(187, "th");
                builder.AddContent(188, "Codigo");
                builder.CloseElement();
                builder.AddContent(189, "\n                ");
                builder.OpenElement(190, "th");
                builder.AddContent(191, "Nome");
                builder.CloseElement();
                builder.AddContent(192, "\n                ");
                builder.OpenElement(193, "th");
                builder.AddContent(194, "Email");
                builder.CloseElement();
                builder.AddContent(195, "\n                ");
                builder.OpenElement(196, "th");
                builder.AddContent(197, "Pais");
                builder.CloseElement();
                builder.AddContent(198, "\n            ");
                builder.CloseElement();
                builder.AddContent(199, "\n        ");
                builder.CloseElement();
                builder.AddContent(200, "\n        ");
                builder.OpenElement(201, "tbody");
                builder.AddContent(202, "\n");

                // Each row gets its own Editar and Deletar buttons. The foreach variable is a
                // fresh variable on every pass, so each lambda below keeps its own row's
                // ClienteId. For example, the button on the row for id 7 always calls
                // EditCliente(7).
                foreach (var cli in _clientes)
                {
                    builder.AddContent(203, "                ");
                    builder.OpenElement(204, "tr");
                    builder.AddContent(205, "\n                    ");
                    builder.OpenElement(206, "td");
                    // The int id is rendered as text in the cell.
                    builder.AddContent(207, cli.ClienteId);
                    builder.CloseElement();
                    builder.AddContent(208, "\n                    ");
                    builder.OpenElement(209, "td");
                    builder.AddContent(210, cli.Nome);
                    builder.CloseElement();
                    builder.AddContent(211, "\n                    ");
                    builder.OpenElement(212, "td");
                    builder.AddContent(213, cli.Email);
                    builder.CloseElement();
                    builder.AddContent(214, "\n                    ");
                    builder.OpenElement(215, "td");
                    builder.AddContent(216, cli.Pais);
                    builder.CloseElement();
                    builder.AddContent(217, "\n\n                    ");
                    builder.OpenElement(218, "td");
                    builder.OpenElement(219, "button");
                    builder.AddAttribute(220, "class", "btn btn-primary");
                    // Loads this row's record from the server into the form above, so pressing
                    // Salvar next takes the PUT path.
                    builder.AddAttribute(221, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(async () => { await EditCliente(cli.ClienteId); }));
                    builder.AddAttribute(222, "style", "width:110px;");
                    builder.AddContent(223, "Editar");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddContent(224, "\n                    ");
                    builder.OpenElement(225, "td");
                    builder.OpenElement(226, "button");
                    builder.AddAttribute(227, "class", "btn btn-danger");
                    // Deletes this row on the server and then rebuilds the whole table from a
                    // fresh GET.
                    builder.AddAttribute(228, "onclick", BindMethods.GetEventHandlerValue<UIMouseEventArgs>(async () => { await DeleteCliente(cli.ClienteId); }));
                    builder.AddContent(229, "Deletar");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddContent(230, "\n                ");
                    builder.CloseElement();
                    builder.AddContent(231, "\n");
                }

                builder.AddContent(232, "        ");
                builder.CloseElement();
                builder.AddContent(233, "\n    ");
                builder.CloseElement();
                builder.AddContent(234, "\n");
            }
        }

        /// <summary>
        /// Runs once when the component initializes, and Blazor renders again after the task
        /// completes, which swaps the loading text for the table. If the request throws, _clientes
        /// stays null and the loading text remains.
        /// </summary>
        protected override async Task OnInitAsync()
        {
            _clientes = await Http.GetJsonAsync<Cliente[]>("/api/Clientes/");
        }

        /// <summary>
        /// Drops the current form object without sending anything, so any unsaved edits to a loaded
        /// record are discarded.
        /// </summary>
        private void AddNovoCliente()
        {
            cliente = new Cliente();
        }

        protected async Task AddCliente()
        {
            // With a fresh form the id is 0, so the record is sent with POST to /api/Clientes/.
            // After Editar on id 7 the id is 7, so the record is sent with PUT to /api/Clientes/7.
            if (cliente.ClienteId == 0)  // Incluir
            {
                await Http.SendJsonAsync(HttpMethod.Post, "/api/Clientes/", cliente);
            }
            else // Alterar
            {
                await Http.SendJsonAsync(HttpMethod.Put, "/api/Clientes/" + cliente.ClienteId, cliente);
            }

            // Runs only after the send returns, so if the request throws, the form keeps what the
            // user typed. The list is then fetched again so any server-assigned id and saved
            // changes appear in the table.
            cliente = new Cliente();
            _clientes = await Http.GetJsonAsync<Cliente[]>("/api/Clientes/");
            
        }

        /// <summary>
        /// Replaces the form object with the server's copy of the record, so the form shows the
        /// stored values rather than the table row's values. Because that copy carries a non-zero
        /// id, the next save becomes an update.
        /// </summary>
        protected async Task EditCliente(int clienteID)
        {
            ids = clienteID.ToString();
            cliente = await Http.GetJsonAsync<Cliente>("/api/Clientes/" + clienteID);
        }

        /// <summary>
        /// The list is reloaded once the DELETE request returns. HttpClient.DeleteAsync does not
        /// throw on an error status code, so the reload runs whatever status comes back, and the
        /// table shows whatever the server still holds.
        /// </summary>
        protected async Task DeleteCliente(int clienteID)
        {
            ids = clienteID.ToString();
            await Http.DeleteAsync("/api/Clientes/" + clienteID);
            _clientes = await Http.GetJsonAsync<Cliente[]>("/api/Clientes/");
        }
    }

}
#pragma warning restore 1591
