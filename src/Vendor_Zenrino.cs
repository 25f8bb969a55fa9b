/*
 * Defines an Entity Framework 6 database context and a set of entity classes that it maps to
 * tables. The context reads its connection string from configuration and exposes one DbSet per
 * table. OnModelCreating sets the column types that attributes do not cover: varchar for two token
 * fields, and decimal(19,4) for money and amount fields. Several classes carry Table attributes
 * that place them in the HangFire schema. Job and JobParameter are linked by a foreign key, and
 * Job starts with empty navigation collections.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    /// <summary>
    /// Each instance opens its own connection and tracks its own entities. A context should
    /// therefore be created for one unit of work and then disposed, not shared across threads.
    /// </summary>
    public class ZenrinoMainConSetting : DbContext
    {
        /// <summary>
        /// The "name=" form tells EF to look up a connection string with exactly this name in the
        /// application's configuration file. If that entry is missing, EF throws instead of falling
        /// back to a database named by convention.
        /// </summary>
        public ZenrinoMainConSetting()
            : base("name=ZenrinoMainConSetting")
        {
        }
    
        /// <summary>
        /// EF runs this once per context type when it first builds the model, then caches the
        /// result. A change here affects the schema EF expects only after the application restarts.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // IsUnicode is only available for string properties, so IssuedAt and ExpiresAt are
            // strings here. They map to varchar rather than nvarchar, so characters outside the
            // database code page are not preserved.
            modelBuilder.Entity<tbl_token_customer>()
                .Property(e => e.IssuedAt)
                .IsUnicode(false);
    
            modelBuilder.Entity<tbl_token_customer>()
                .Property(e => e.ExpiresAt)
                .IsUnicode(false);

            // Without HasPrecision, EF6 maps a decimal to decimal(18,2), which keeps only two
            // decimal places. With (19,4), a value such as 1234.5678 keeps all four decimals, and
            // up to 15 digits fit before the point. HasPrecision only compiles against decimal
            // properties, so every property configured this way is a decimal or a nullable
            // decimal.
            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.TotalAmount)
                .HasPrecision(19, 4);

            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.CGSTAmountTotal)
                .HasPrecision(19, 4);

            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.SGSTAmountTotal)
                .HasPrecision(19, 4);

            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.IGSTAmountTotal)
                .HasPrecision(19, 4);

            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.GSTAmountTotal)
                .HasPrecision(19, 4);

            modelBuilder.Entity<tbl_VendorPDF>()
                .Property(e => e.NetAmount)
                .HasPrecision(19, 4);


            // fix_price and cfix_price get the same (19,4) precision here and on
            // tbl_product_master_new further down. A price copied between the two entities
            // therefore keeps all four decimals in both tables.
            modelBuilder.Entity<tbl_customer_product_master_new>()
                .Property(e => e.fix_price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_customer_product_master_new>()
                .Property(e => e.cfix_price)
                .HasPrecision(19, 4);
    
            // tp, vp and qp are set to the same precision on each inquiry entity that has them:
            // dispatched, material received, purchase, quoted and to-procurement. A value carried
            // from one of these tables to another is not cut to two decimals along the way.
            modelBuilder.Entity<tbl_inquiry_dispatched_details_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_dispatched_details_master>()
                .Property(e => e.vp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_dispatched_details_master>()
                .Property(e => e.qp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_dispatched_details_master>()
                .Property(e => e.courier_charges)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_materialreceived_details_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_materialreceived_details_master>()
                .Property(e => e.vp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_materialreceived_details_master>()
                .Property(e => e.qp)
                .HasPrecision(19, 4);
    
            // povalue appears on both the material-received and purchase entities and gets the
            // same precision in both. That lets an order value compare digit for digit across the
            // two tables.
            modelBuilder.Entity<tbl_inquiry_materialreceived_details_master>()
                .Property(e => e.povalue)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_materialreceived_details_master>()
                .Property(e => e.rate)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_purchase_details_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_purchase_details_master>()
                .Property(e => e.vp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_purchase_details_master>()
                .Property(e => e.qp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_purchase_details_master>()
                .Property(e => e.povalue)
                .HasPrecision(19, 4);
    
            // Every amount and tax field on the quoted entity uses the same scale. Tax parts and
            // their totals are therefore all stored to four decimals, so 100.1250 plus 18.0225 is
            // kept as 118.1475 rather than being cut to two places.
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.vp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.qp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.discount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totalprice)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totalamount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.cgstamount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.sgstamount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.igstamount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totalgst)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.netamount)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.total_tax)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totl_CGST)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totl_SGST)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_quoteted_master>()
                .Property(e => e.totl_IGST)
                .HasPrecision(19, 4);
    
            // The base price and the three level prices on the sourced entity share one precision.
            // Comparing them after a round trip to the database gives the same result as comparing
            // them in memory.
            modelBuilder.Entity<tbl_inquiry_sourced_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_sourced_master>()
                .Property(e => e.bprice)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_sourced_master>()
                .Property(e => e.l1price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_sourced_master>()
                .Property(e => e.l2price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_sourced_master>()
                .Property(e => e.l3price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.tp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.vp)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.qp)
                .HasPrecision(19, 4);
    
            // On the to-procurement entity, the vendor price, the three GST values and ItemTotal
            // all follow the same (19,4) rule as the other amount columns.
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.vendr_price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.CGSTValue)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.SGSTValue)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.IGSTValue)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_inquiry_toprocurement_master>()
                .Property(e => e.ItemTotal)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_product_master_new>()
                .Property(e => e.fix_price)
                .HasPrecision(19, 4);
    
            modelBuilder.Entity<tbl_product_master_new>()
                .Property(e => e.cfix_price)
                .HasPrecision(19, 4);
        }
    
        /// <summary>
        /// When the context is constructed, EF finds every public DbSet property with a setter and
        /// assigns it a set, so none of them is null. Each set lets callers query, add and remove
        /// rows of its entity type. Declaring them virtual lets a derived type or test double
        /// replace them.
        /// </summary>
        public virtual DbSet<tbl_Product_Master_Main> tbl_Product_Master_Main { get; set; }
        public virtual DbSet<tbl_token_customer> tbl_token_customer { get; set; }
        public virtual DbSet<tbl_VendorPDF> tbl_VendorPDF { get; set; }
        /// <summary>
        /// These sets cover the counter, hash, job, queue, list, schema, server, set and state
        /// types. Job, JobParameter, JobQueue, List and Schema are mapped by their Table attributes
        /// to tables in the HangFire schema.
        /// </summary>
        public virtual DbSet<AggregatedCounter> AggregatedCounters { get; set; }
        public virtual DbSet<Counter> Counters { get; set; }
        public virtual DbSet<Hash> Hashes { get; set; }
        public virtual DbSet<Job> Jobs { get; set; }
        public virtual DbSet<JobParameter> JobParameters { get; set; }
        public virtual DbSet<JobQueue> JobQueues { get; set; }
        public virtual DbSet<List> Lists { get; set; }
        public virtual DbSet<Schema> Schemata { get; set; }
        public virtual DbSet<Server> Servers { get; set; }
        public virtual DbSet<Set> Sets { get; set; }
        public virtual DbSet<State> States { get; set; }
        public virtual DbSet<tbl_add_inquiry_master> tbl_add_inquiry_master { get; set; }
        public virtual DbSet<tbl_brand_master> tbl_brand_master { get; set; }
        public virtual DbSet<tbl_client_details_master> tbl_client_details_master { get; set; }
        public virtual DbSet<tbl_consignor_master> tbl_consignor_master { get; set; }
        public virtual DbSet<tbl_customer_billing_address_master> tbl_customer_billing_address_master { get; set; }
        public virtual DbSet<tbl_customer_contact_details_master> tbl_customer_contact_details_master { get; set; }
        public virtual DbSet<tbl_customer_master> tbl_customer_master { get; set; }
        public virtual DbSet<tbl_customer_product_master_new> tbl_customer_product_master_new { get; set; }
        public virtual DbSet<tbl_customer_shiping_address_master> tbl_customer_shiping_address_master { get; set; }
        public virtual DbSet<tbl_district_master> tbl_district_master { get; set; }
        public virtual DbSet<tbl_docs_upload> tbl_docs_upload { get; set; }
        public virtual DbSet<tbl_document_details> tbl_document_details { get; set; }
        public virtual DbSet<tbl_inquiry_dispatched_details_master> tbl_inquiry_dispatched_details_master { get; set; }
        public virtual DbSet<tbl_inquiry_materialreceived_details_master> tbl_inquiry_materialreceived_details_master { get; set; }
        public virtual DbSet<tbl_inquiry_purchase_details_master> tbl_inquiry_purchase_details_master { get; set; }
        public virtual DbSet<tbl_inquiry_quoteted_master> tbl_inquiry_quoteted_master { get; set; }
        public virtual DbSet<tbl_inquiry_sourced_master> tbl_inquiry_sourced_master { get; set; }
        public virtual DbSet<tbl_inquiry_toprocurement_master> tbl_inquiry_toprocurement_master { get; set; }
        public virtual DbSet<tbl_payment_category_master> tbl_payment_category_master { get; set; }
        public virtual DbSet<tbl_payment_terms_master> tbl_payment_terms_master { get; set; }
        public virtual DbSet<tbl_product_category_master> tbl_product_category_master { get; set; }
        public virtual DbSet<tbl_product_image_upload> tbl_product_image_upload { get; set; }
        public virtual DbSet<tbl_product_master> tbl_product_master { get; set; }
        public virtual DbSet<tbl_product_master_new> tbl_product_master_new { get; set; }
        public virtual DbSet<tbl_products_map> tbl_products_map { get; set; }
        public virtual DbSet<tbl_quotation_details_master> tbl_quotation_details_master { get; set; }
        public virtual DbSet<tbl_reason_master> tbl_reason_master { get; set; }
        public virtual DbSet<tbl_submenu> tbl_submenu { get; set; }
        public virtual DbSet<tbl_team> tbl_team { get; set; }
        public virtual DbSet<tbl_ticket_attached_files> tbl_ticket_attached_files { get; set; }
        public virtual DbSet<tbl_ticket_master> tbl_ticket_master { get; set; }
        public virtual DbSet<tbl_ticket_reply> tbl_ticket_reply { get; set; }
        public virtual DbSet<tbl_user_role> tbl_user_role { get; set; }
        public virtual DbSet<tbl_vendor_billing_address_master> tbl_vendor_billing_address_master { get; set; }
        public virtual DbSet<tbl_vendor_contact_details_master> tbl_vendor_contact_details_master { get; set; }
        public virtual DbSet<tbl_vendor_master> tbl_vendor_master { get; set; }
        public virtual DbSet<tbl_vendor_shiping_address_master> tbl_vendor_shiping_address_master { get; set; }
        public virtual DbSet<user_master> user_master { get; set; }
        public virtual DbSet<user_master_customer> user_master_customer { get; set; }
        /// <summary>
        /// The property name is lowercase, unlike the Sheet1 class. Sheet1 has no Table attribute,
        /// so its table name comes from EF's default naming conventions rather than from this
        /// property's name.
        /// </summary>
        public virtual DbSet<Sheet1> sheet1 { get; set; }
    }

    /// <summary>
    /// The Table attribute fixes both the schema and the table name, so EF's default naming is not
    /// applied.
    /// </summary>
    [Table("HangFire.Job")]
    public class Job
    {
        /// <summary>
        /// Creating the collections here means a new Job can have parameters or states added
        /// straight away without a null check. EF fills these collections itself when it loads a
        /// Job from the database.
        /// </summary>
        public Job()
        {
            JobParameters = new HashSet<JobParameter>();
            States = new HashSet<State>();
        }
        /// <summary>
        /// Id is the key by convention, and as an int key it is treated as database-generated
        /// identity.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// StateId is nullable, so a Job row can exist with no state reference.
        /// </summary>
        public int? StateId { get; set; }
        /// <summary>
        /// A StateName longer than 20 characters fails EF validation during SaveChanges, and the
        /// column is created as length 20.
        /// </summary>
        [StringLength(20)]
        public string StateName { get; set; }
        /// <summary>
        /// Required makes the column non-null and makes SaveChanges reject a Job whose
        /// InvocationData is null. Arguments below follows the same rule.
        /// </summary>
        [Required]
        public string InvocationData { get; set; }
        [Required]
        public string Arguments { get; set; }
        /// <summary>
        /// CreatedAt is a non-nullable DateTime, so a Job saved without setting it stores
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime? ExpireAt { get; set; }
        /// <summary>
        /// Virtual navigation collections let EF's proxies load the related rows lazily, on first
        /// access.
        /// </summary>
        public virtual ICollection<JobParameter> JobParameters { get; set; }
        public virtual ICollection<State> States { get; set; }
    }

    [Table("HangFire.JobParameter")]
    public class JobParameter
    {
        public int Id { get; set; }
        /// <summary>
        /// EF's naming convention pairs JobId with the Job navigation property below. JobId
        /// therefore becomes the foreign key behind Job.JobParameters, and each parameter belongs
        /// to exactly one Job.
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// A parameter name is mandatory and limited to 40 characters. Value has no limit and may
        /// be null.
        /// </summary>
        [Required]
        [StringLength(40)]
        public string Name { get; set; }
        public string Value { get; set; }

        public virtual Job Job { get; set; }
    }

    [Table("HangFire.JobQueue")]
    public class JobQueue
    {
        public int Id { get; set; }
        /// <summary>
        /// JobQueue has no Job navigation property, so EF builds no relationship from JobId. It is
        /// stored as a plain int column that nothing in the model checks.
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// Queue is required and capped at 50 characters.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Queue { get; set; }
        /// <summary>
        /// FetchedAt is nullable, so a row can be stored without a fetch time.
        /// </summary>
        public DateTime? FetchedAt { get; set; }
    }

    [Table("HangFire.List")]
    public class List
    {
        public int Id { get; set; }
        /// <summary>
        /// Key is required and capped at 100 characters, while Value is unbounded and may be null.
        /// Nothing in the model makes Key unique, so several rows can share one Key.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string Key { get; set; }
        public string Value { get; set; }
        public DateTime? ExpireAt { get; set; }
    }

    /// <summary>
    /// Sheet1 has no attributes at all. Id becomes its identity key by convention, and every string
    /// column is nullable with no length limit.
    /// </summary>
    public class Sheet1
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ContactPersonName { get; set; }
        public string Email { get; set; }
        public string MobileNo { get; set; }
        public string Address { get; set; }
        public string Region { get; set; }
        public string State { get; set; }
        public string District { get; set; }
        public string City { get; set; }
        public string Pincode { get; set; }
        public string Tin { get; set; }
        public string CST { get; set; }
        public string Pan { get; set; }
        public string Cin { get; set; }
        public string ECC { get; set; }
        public string Stn { get; set; }
        public string Status { get; set; }
    }

    [Table("HangFire.Schema")]
    public class Schema
    {
        /// <summary>
        /// Without DatabaseGeneratedOption.None, an int key would become an identity column. With
        /// it, the caller must supply Version, and saving a Version that already exists breaks the
        /// primary key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Version { get; set; }
    }
}
