/*
 * Entity Framework entity for table Tbl_ExceptionLogs. Each row records one exception: its
 * messages and stack trace, the controller and action names, a serialized model, the user and the
 * time.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_ExceptionLogs")]
    public class ExceptionLog
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string key, so callers need not set Id before saving
        /// it.
        /// </summary>
        public ExceptionLog()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }
        public string ExceptionMessage { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string JsonModel { get; set; }
        public string InnerExceptionMessage { get; set; }
        public string ExceptionStackTrace { get; set; }
        public string LogUser { get; set; }
        public DateTime LogTime { get; set; }
    }
}
