/*
 * Holds a generic code and value pair, such as a lookup entry.
 */
namespace Entities.Dtos
{
    public class CommonDto
    {
        public string Code { get; set; }
        public string Value { get; set; }
    }
}
