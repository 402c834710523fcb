/*
 * Reports a validation result; new instances start valid with an empty description until a check
 * changes them.
 */
using System;
namespace SyviZo.Models
{
    public class ValidationResponse
    {
        public ValidationResponse()
        {
            IsValid = true;
            Description = string.Empty;
        }

        public Boolean IsValid { get; set; }
        public string Description { get; set; }
    }
}
