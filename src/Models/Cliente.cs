namespace Blazor_Crud.Shared.Models
{
    /// <summary>
    /// A client as the API sends and receives it. A ClienteId of 0 marks one not saved yet.
    /// </summary>
    public class Cliente
    {
        public int ClienteId { get; set; }

        public string Nome { get; set; }

        public string Email { get; set; }

        public string Pais { get; set; }
    }
}
