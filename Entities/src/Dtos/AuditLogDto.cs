/*
 * Carries one audit log entry with its date, note and user name, all as text.
 */
namespace Entities.Dtos
{
    public class AuditLogDto
    {
        public string LogDate { get; set; }
        public string Obs { get; set; }
        public string UserName { get; set; }
    }
}
