/*
 * Describes one menu option of a user: its system, login and option code, plus the controller,
 * action, text and icon used to show it.
 */
using System;

namespace Entities.Dtos
{
    public class UserOptionDto
    {
        public string Sistema { get; set; }
        public string Login { get; set; }
        public string Opcion { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string Texto { get; set; }
        public string Icon { get; set; }
    }
}
