/*
 * Holds one WarehouseModel, a list of warehouses, and KeysValuesModel lists for states and
 * countries. The constructor creates all four properties, so each list starts empty and can be
 * used at once.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class WarehouseViewModel
    {
        public WarehouseViewModel()
        {
            WarehouseModels = new WarehouseModel();

            WarehouseModelList = new List<WarehouseModel>();
            StateModelList = new List<KeysValuesModel>();
            CountryModelList = new List<KeysValuesModel>();
        }

        public Models.WarehouseModel WarehouseModels { get; set; }
        public List<Models.WarehouseModel> WarehouseModelList { get; set; }
        public List<Models.KeysValuesModel> StateModelList { get; set; }
        public List<Models.KeysValuesModel> CountryModelList { get; set; }
    }
}
