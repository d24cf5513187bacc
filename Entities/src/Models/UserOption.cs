/*
 * Links a login to one option code within a system.
 */
namespace Entities.Models
{
    public class UserOption
    {
        public string Sistema { get; set; }
        public string Login { get; set; }
        public string Opcion { get; set; }
    }
}
