/*
 * Entity holding token data per email: access and refresh tokens, issue and expiry times stored as
 * strings, and flags for lockout, email verification and password reset.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Vendor_Zenrino
{
    public partial class tbl_token_customer
    {
        /// <summary>
        /// Id becomes the key through Entity Framework's naming convention.
        /// </summary>
        public long Id { get; set; }
        [Required]
        [StringLength(500)]
        public string Email { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// IssuedAt and ExpiresAt are strings of up to 100 characters, so comparing them as times
        /// requires parsing.
        /// </summary>
        [StringLength(100)]
        public string IssuedAt { get; set; }
        [StringLength(100)]
        public string ExpiresAt { get; set; }
        public bool IsLockoutEnabled { get; set; }
        public bool IsEmailVerified { get; set; }
        public string RefreshToken { get; set; }
        public bool IsPasswordReset { get; set; }
        public Guid? ResetPasswordCode { get; set; }
    }
}
