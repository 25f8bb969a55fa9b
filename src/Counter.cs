namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Scheduler counter increments, one row per change; Key is required and at most 100
    /// characters.
    /// </summary>
    [Table("HangFire.Counter")]
    public class Counter
    {
        public int Id { get; set; }

        [Required]
        [StringLength(100)]
        public string Key { get; set; }

        public int Value { get; set; }

        public DateTime? ExpireAt { get; set; }
    }
}
