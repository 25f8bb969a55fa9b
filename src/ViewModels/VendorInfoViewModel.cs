/*
 * Gathers the data for one vendor information view in a single object. It holds the vendor's own
 * sections (registration, info, contact, bank, tax, credit, additional info and user profile) and
 * one KeysValuesModel list per lookup category, such as warehouse, trade type, payment term,
 * country, state or bank name. The constructor creates every nested object and list before use.
 * CompanyName, State and City sit outside the nested models as plain labelled strings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class VendorInfoViewModel
    {
        /// <summary>
        /// Every object and list property is initialised here, so a view can enumerate a list and
        /// get zero items instead of a NullReferenceException. A property added later without a
        /// line here would start as null.
        /// </summary>
        public VendorInfoViewModel()
        {
            RegisterViewModels = new RegisterViewModel();
            VendorInfoModels = new VendorInfoModel();
            // VendorInfoModelList is a separate collection from the single VendorInfoModels, and
            // nothing in this class keeps the two in step.
            VendorInfoModelList = new List<VendorInfoModel>();
            WarehouseModelList = new List<KeysValuesModel>();
            OperationModelList = new List<KeysValuesModel>();
            TradeTypeModelList = new List<KeysValuesModel>();
            DeliveryModeModelList = new List<KeysValuesModel>();
            LegalStatusModelList = new List<KeysValuesModel>();
            AcceptReturnsModelList = new List<KeysValuesModel>();
            PaymentTermModelList = new List<KeysValuesModel>();
            PackagingTermModelList = new List<KeysValuesModel>();
            InvoicingTermModelList = new List<KeysValuesModel>();
            SellerPanelUsageModelList = new List<KeysValuesModel>();
            VendorSourceModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            CategoryModelList = new List<KeysValuesModel>();
            VendorContactModels = new VendorContactModel();
            CountryModelList = new List<KeysValuesModel>();
            StateModelList = new List<KeysValuesModel>();
            VendorBankModels = new VendorBankModel();
            BankNameModelList = new List<KeysValuesModel>();
            VendorTaxModels = new VendorTaxModel();
            VendorCreditModels = new VendorCreditModel();
            CreditTypeModelList = new List<KeysValuesModel>();
            PayInitFormModelList = new List<KeysValuesModel>();
            CreditNoteTermsModelList = new List<KeysValuesModel>();
            VendorAdtlInfoModels = new VendorAdtlInfoModel();
            UserProfileModels = new UserProfileModel();
        }

        /// <summary>
        /// Each property has a public setter, so any caller can replace these instances; assigning
        /// null removes the constructor's non-null guarantee for that property.
        /// </summary>
        public RegisterViewModel RegisterViewModels { get; set; }
        public VendorInfoModel VendorInfoModels { get; set; }
        public List<VendorInfoModel> VendorInfoModelList { get; set; }
        public List<KeysValuesModel> WarehouseModelList { get; set; }
        public List<KeysValuesModel> OperationModelList { get; set; }
        public List<KeysValuesModel> TradeTypeModelList { get; set; }
        public List<KeysValuesModel> DeliveryModeModelList { get; set; }
        public List<KeysValuesModel> LegalStatusModelList { get; set; }
        public List<KeysValuesModel> AcceptReturnsModelList { get; set; }
        public List<KeysValuesModel> PaymentTermModelList { get; set; }
        public List<KeysValuesModel> PackagingTermModelList { get; set; }
        public List<KeysValuesModel> InvoicingTermModelList { get; set; }
        public List<KeysValuesModel> SellerPanelUsageModelList { get; set; }
        public List<KeysValuesModel> VendorSourceModelList { get; set; }
        public List<KeysValuesModel> BrandModelList { get; set; }
        public List<KeysValuesModel> CategoryModelList { get; set; }
        public VendorContactModel VendorContactModels { get; set; }
        public List<KeysValuesModel> CountryModelList { get; set; }
        public List<KeysValuesModel> StateModelList { get; set; }
        public VendorBankModel VendorBankModels { get; set; }
        public List<KeysValuesModel> BankNameModelList { get; set; }
        public VendorTaxModel VendorTaxModels { get; set; }
        public VendorCreditModel VendorCreditModels { get; set; }
        public List<KeysValuesModel> CreditTypeModelList { get; set; }
        public List<KeysValuesModel> PayInitFormModelList { get; set; }
        public List<KeysValuesModel> CreditNoteTermsModelList { get; set; }
        public VendorAdtlInfoModel VendorAdtlInfoModels { get; set; }
        public UserProfileModel UserProfileModels { get; set; }

        /// <summary>
        /// These three strings carry only display names, with no validation and no initialiser, so
        /// they are null until a caller sets them.
        /// </summary>
        [Display(Name = "Company Name")]
        public string CompanyName { get; set; }
        [Display(Name = "State")]
        public string State { get; set; }
        [Display(Name = "City")]
        public string City { get; set; }
    }
}
