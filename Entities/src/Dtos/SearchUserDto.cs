/*
 * Holds the filters used when searching users by name, active flag, login and system.
 */
namespace Entities.Dtos
{
    public class SearchUserDto
    {
        public string Name { get; set; }
        public string Active { get; set; }
        public string Login { get; set; }
        public string Sistema { get; set; }
    }
}
