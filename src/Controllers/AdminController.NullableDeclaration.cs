#nullable disable
using Newtonsoft.Json;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.Controllers
{
    [Extensions.EncryptedActionParameter]
    public partial class AdminController : Controller
    {

    }
}
