/*
 * Carries one EmployeeLoginModel, a nested RegisterViewModel, and lists of login and employee
 * records for a single view. The constructor creates every object and list property, so they start
 * empty rather than null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class EmployeeLoginViewModel
    {
        public EmployeeLoginViewModel()
        {
            RegisterViewModels = new RegisterViewModel();
            EmployeeLoginModels = new EmployeeLoginModel();

            EmployeeLoginModelList = new List<EmployeeLoginModel>();
            EmployeeModelList = new List<EmployeeModel>();
        }

        public RegisterViewModel RegisterViewModels { get; set; }
        public Models.EmployeeLoginModel EmployeeLoginModels { get; set; }
        public List<Models.EmployeeLoginModel> EmployeeLoginModelList { get; set; }
        public List<Models.EmployeeModel> EmployeeModelList { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null until a caller or model binding
        /// assigns it.
        /// </summary>
        public string Act { get; set; }
    }
}
