/*
 * Describes an error response: a message plus a list of error strings inside ModelState.
 */
using System.Collections.Generic;

namespace Entities.Models
{
    public class ModelState
    {
        public List<string> Error { get; set; }
    }

    public class BadRequest
    {
        public string Message { get; set; }

        public ModelState ModelState { get; set; }
    }
}
