/*
 * Carries login data: credentials, a password change request, profile fields, the menu options of
 * the user and a token with a status.
 */
using System.Collections.Generic;

namespace Entities.Dtos
{
    public class LoginDto
    {
        public string Login { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// NewPassword and ConfNewPassword carry a requested password and its confirmation.
        /// </summary>
        public string NewPassword { get; set; }
        public string ConfNewPassword { get; set; }

        public string nombre { get; set; }

        public string tipo { get; set; }

        public string Correo { get; set; }
        public string Activo { get; set; }
        /// <summary>
        /// Menu entries of the user as UserOptionDto items.
        /// </summary>
        public List<UserOptionDto> options { get; set; }

        public string OptionsUs { get; set; }
        /// <summary>
        /// A bool, unlike the text Comments fields on the certificate types.
        /// </summary>
        public bool Comments { get; set; }
        public string Sistema { get; set; }
        public string Token { get; set; }
        public string Status { get; set; }
    }
}
