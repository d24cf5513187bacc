/*
 * Holds one parameter entry, grouped by Tipo with a code and value.
 */
namespace Entities.Models
{
    public class Parameter
    {
        public string Tipo { get; set; }
        public string Codigo { get; set; }
        public string Valor { get; set; }
    }
}
