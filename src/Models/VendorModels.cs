/*
 * Sets up identity and data access. ApplicationUser extends the ASP.NET Identity user with a
 * method that builds a cookie claims identity. ApplicationDbContext combines the Identity user and
 * role tables with the application tables, each exposed as a DbSet. The context reads the
 * ZenrinoVendConSetting connection string, and the static Create returns a fresh instance on each
 * call.
 */
using System;
using System.Data.Entity;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System.ComponentModel.DataAnnotations;

namespace Vendor_Zenrino.Models
{
    public class ApplicationUser : IdentityUser
    {
        /// <summary>
        /// Delegates to the UserManager, which builds a ClaimsIdentity from this user's stored data
        /// under the application cookie authentication type.
        /// </summary>
        public async Task<ClaimsIdentity> GenerateUserIdentityAsync(UserManager<ApplicationUser> manager)
        {
            // Note the authenticationType must match the one defined in CookieAuthenticationOptions.AuthenticationType
            var userIdentity = await manager.CreateIdentityAsync(this, DefaultAuthenticationTypes.ApplicationCookie);
            // Returned unchanged, so the identity holds only the claims the manager created.
            return userIdentity;
        }
    }

    /// <summary>
    /// Inheriting IdentityDbContext&lt;ApplicationUser&gt; adds the Identity sets, such as Users
    /// and Roles, alongside the DbSets below, all sharing one connection.
    /// </summary>
    public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
    {
        /// <summary>
        /// Reads the connection string named ZenrinoVendConSetting from configuration;
        /// throwIfV1Schema false skips the check that fails on an older Identity schema.
        /// </summary>
        public ApplicationDbContext()
            : base("ZenrinoVendConSetting", throwIfV1Schema: false)
        {
        }

        /// <summary>
        /// Code First includes each DbSet's entity type in the model. Entities with a Table
        /// attribute, such as ExceptionLog, UserProfile, VendorInfo and Warehouse, map to their
        /// Tbl_ names; the others take the default convention name.
        /// </summary>
        public DbSet<City> Cities { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<CreditNoteTerm> CreditNoteTerms { get; set; }
        public DbSet<CreditType> CreditTypes { get; set; }
        public DbSet<DeliveryMode> DeliveryModes { get; set; }
        /// <summary>
        /// Each new ExceptionLog added here already carries a GUID key from its constructor.
        /// </summary>
        public DbSet<ExceptionLog> ExceptionLogs { get; set; }
        public DbSet<InvoicingTerm> InvoicingTerms { get; set; }
        public DbSet<LegalStatus> LegalStatuses { get; set; }
        public DbSet<Operation> Operations { get; set; }
        public DbSet<PackagingTerm> PackagingTerms { get; set; }
        public DbSet<PaymentInitationForm> PaymentInitationForms { get; set; }
        public DbSet<PaymentTerm> PaymentTerms { get; set; }
        public DbSet<VendorStock> VendorStocks { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<ProductCategory> ProductCategorys { get; set; }
        public DbSet<SellerPanelUsage> SellerPanelUsages { get; set; }
        public DbSet<Setting> Settings { get; set; }
        public DbSet<State> States { get; set; }
        public DbSet<TaxCode> TaxCodes { get; set; }
        public DbSet<TradeType> TradeTypes { get; set; }
        public DbSet<Uom> Uoms { get; set; }
        public DbSet<SKU> SKUs { get; set; }
        /// <summary>
        /// UserProfiles stores UserProfile rows; UserProfileModel has no set of its own here.
        /// </summary>
        public DbSet<UserProfile> UserProfiles { get; set; }
        /// <summary>
        /// VendorInfos maps to Tbl_VendorInfos and is keyed by the string Id that each VendorInfo
        /// constructor fills with a GUID.
        /// </summary>
        public DbSet<VendorInfo> VendorInfos { get; set; }
        public DbSet<VendorAdtlInfo> VendorAdtlInfos { get; set; }
        public DbSet<VendorBank> VendorBanks { get; set; }
        public DbSet<VendorContact> VendorContacts { get; set; }
        public DbSet<VendorCredit> VendorCredits { get; set; }
        public DbSet<VendorSource> VendorSources { get; set; }
        public DbSet<VendorTax> VendorTaxes { get; set; }
        public DbSet<ProductExcel> ProductExcels { get; set; }
        public DbSet<Warehouse> Warehouses { get; set; }
        public DbSet<Bank> Banks { get; set; }
        public DbSet<ProductBrand> ProductBrands { get; set; }
        public DbSet<PurOrd> PurOrds { get; set; }
        public DbSet<POGenerate> POGenerates { get; set; }
        public DbSet<PORequestPayment> PORequestPayments { get; set; }
        public DbSet<POPayment> POPayments { get; set; }
        public DbSet<InvStock> InvStocks { get; set; }
        public DbSet<PageGroup> PageGroups { get; set; }
        public DbSet<PageName> PageNames { get; set; }
        public DbSet<UserPermission> UserPermissions { get; set; }
        public DbSet<RequestInvoice> RequestInvoices { get; set; }
        public DbSet<RequestInvoiceUpload> RequestInvoiceUploads { get; set; }
        public DbSet<PODispatchDetail> PODispatchDetails { get; set; }
        public DbSet<PONotApprovedRemark> PONotApprovedRemarks { get; set; }        
        public DbSet<Enquiry> Enquiries { get; set; }
        public DbSet<Quotation> Quotations { get; set; }




        public DbSet<EnquiryNotApprovedRemark> EnquiryNotApprovedRemarks { get; set; }
        public DbSet<EnquiryRegretRemark> EnquiryRegretRemarks { get; set; }



        public DbSet<ImportEnquiry> ImportEnquiries { get; set; }
        public DbSet<ImportPurchaseOrder> ImportPurchaseOrders { get; set; }





        public DbSet<VendorBrand> VendorBrands { get; set; }
        public DbSet<VendorCategory> VendorCategories { get; set; }
        public DbSet<IndustryType> IndustryTypes { get; set; }




        public DbSet<Customer> Customers { get; set; }
        public DbSet<CustomerBillingAddress> CustomerBillingAddresses { get; set; }
        public DbSet<CustomerShippingAddress> CustomerShippingAddresses { get; set; }
        public DbSet<CustomerContactDetail> CustomerContactDetails { get; set; }


        public DbSet<CompanyGroup> CompanyGroups { get; set; }
        public DbSet<District> Districts { get; set; }


        public DbSet<EnquiryHoldRemark> EnquiryHoldRemarks { get; set; }


        public DbSet<VenSource> VenSources { get; set; }


        public DbSet<VendorMailCount> VendorMailCounts { get; set; }


        public DbSet<ImportSource> ImportSources { get; set; }



        public DbSet<ImportPOSource> ImportPOSources { get; set; }


        public DbSet<ApprovalLevel> ApprovalLevels { get; set; }


        /// <summary>
        /// Returns a new context on every call with no caching; the caller owns it and must dispose
        /// it, as with any DbContext.
        /// </summary>
        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }
    }
}
