/*
 * Entity Framework classes mapped by Table attributes onto three tables in the HangFire schema:
 * Server, Set and State. Each is a plain property bag in which attributes set column length limits
 * and which fields are required, and State links to a Job entity through JobId.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("HangFire.Server")]
    public class Server
    {
        /// <summary>
        /// By EF's naming convention Id is the key here, and it is a string capped at 100
        /// characters.
        /// </summary>
        [StringLength(100)]
        public string Id { get; set; }

        public string Data { get; set; }

        public DateTime LastHeartbeat { get; set; }
    }

    [Table("HangFire.Set")]
    public class Set
    {
        public int Id { get; set; }

        [Required]
        [StringLength(100)]
        public string Key { get; set; }

        public double Score { get; set; }

        [Required]
        [StringLength(256)]
        public string Value { get; set; }

        public DateTime? ExpireAt { get; set; }
    }

    [Table("HangFire.State")]
    public class State
    {
        public int Id { get; set; }

        public int JobId { get; set; }

        [Required]
        [StringLength(20)]
        public string Name { get; set; }

        [StringLength(100)]
        public string Reason { get; set; }

        public DateTime CreatedAt { get; set; }

        public string Data { get; set; }

        /// <summary>
        /// Virtual so that EF6 can lazy-load the related Job through a proxy, with JobId matched as
        /// its foreign key by naming convention.
        /// </summary>
        public virtual Job Job { get; set; }
    }
}
