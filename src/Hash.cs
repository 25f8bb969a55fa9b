namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Scheduler hash fields; Key and Field are required and capped at 100 characters each.
    /// </summary>
    [Table("HangFire.Hash")]
    public class Hash
    {
        public int Id { get; set; }

        [Required]
        [StringLength(100)]
        public string Key { get; set; }

        [Required]
        [StringLength(100)]
        public string Field { get; set; }

        public string Value { get; set; }

        public DateTime? ExpireAt { get; set; }
    }
}
