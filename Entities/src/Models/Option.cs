/*
 * Describes one menu option of a system by code and name.
 */
namespace Entities.Models
{
    public class Option
    {
        public string Sistema { get; set; }
        public string Opcion { get; set; }
        public string Nombre { get; set; }
    }
}
