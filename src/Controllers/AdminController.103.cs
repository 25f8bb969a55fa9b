#nullable disable
using Newtonsoft.Json;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Helper;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Services;

namespace Vendor_Zenrino.Controllers
{
    [Extensions.EncryptedActionParameter]
    public partial class AdminController : Controller
    {

    }
}
