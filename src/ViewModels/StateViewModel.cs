namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Holds one StateModel, a list of states, and a KeysValuesModel list of countries. The
    /// constructor creates all three, so both lists start empty.
    /// </summary>
    public class StateViewModel
    {
        public StateViewModel()
        {
            StateModels = new StateModel();

            StateModelList = new List<StateModel>();
            CountryModelList = new List<KeysValuesModel>();
        }

        public Models.StateModel StateModels { get; set; }
        public List<Models.StateModel> StateModelList { get; set; }
        public List<Models.KeysValuesModel> CountryModelList { get; set; }
    }
}
