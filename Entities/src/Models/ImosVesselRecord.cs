/*
 * Holds a vessel code and vessel name pair.
 */
namespace Entities.Models
{
    public class ImosVesselRecord
    {
        public string VesselCode { get; set; }
        public string Name { get; set; }
    }
}
