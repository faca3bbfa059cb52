// Stand-in for the app's API server, which is not in this code: the client calls under /api over
// an in-memory store that starts empty, and the built client itself on the same origin.
using System.Collections.Generic;
using Blazor_Crud.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

var builder = WebApplication.CreateBuilder(args);
// The client's files come from its build output in every environment, not only Development.
builder.WebHost.UseStaticWebAssets();
var app = builder.Build();

var clientes = new List<Cliente>();
var nextId = 1;

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

app.MapGet("/api/Clientes", () => { lock (clientes) return clientes.ToArray(); });
app.MapGet("/api/Cliente/Index", () => { lock (clientes) return clientes.ToArray(); });

app.MapGet("/api/Clientes/{id:int}", (int id) =>
{
    lock (clientes)
    {
        var cliente = clientes.Find(c => c.ClienteId == id);
        return cliente == null ? Results.NotFound() : Results.Ok(cliente);
    }
});

// A new client gets the next id, whatever id the body carries.
app.MapPost("/api/Clientes", (Cliente cliente) =>
{
    lock (clientes)
    {
        cliente.ClienteId = nextId++;
        clientes.Add(cliente);
        return Results.Created("/api/Clientes/" + cliente.ClienteId, cliente);
    }
});

app.MapPut("/api/Clientes/{id:int}", (int id, Cliente dados) =>
{
    lock (clientes)
    {
        var cliente = clientes.Find(c => c.ClienteId == id);
        if (cliente == null)
        {
            return Results.NotFound();
        }
        cliente.Nome = dados.Nome;
        cliente.Email = dados.Email;
        cliente.Pais = dados.Pais;
        return Results.NoContent();
    }
});

app.MapDelete("/api/Clientes/{id:int}", (int id) =>
{
    lock (clientes)
    {
        return clientes.RemoveAll(c => c.ClienteId == id) == 0 ? Results.NotFound() : Results.NoContent();
    }
});

// Page paths such as /ClientesPage load the client, whose router shows the page.
app.MapFallbackToFile("index.html");

app.Run();
