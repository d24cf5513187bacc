/*
 * Holds a user account with login, password, name, tipo, email and active flag, all as text.
 */
namespace Entities.Models
{
    public class User
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string nombre { get; set; }
        public string tipo { get; set; }
        public string Correo { get; set; }
        public string Activo { get; set; }
    }
}
