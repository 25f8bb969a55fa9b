using System.Data.SqlClient;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Supplies the database connection string for direct SqlClient use.
    /// </summary>
    public class ConnectionHelper
    {
        /// <summary>
        /// Returns the connection string "ConStr" of Web.config.
        /// </summary>
        public static string ConStr()
        {
            string constr = System.Configuration.ConfigurationManager.ConnectionStrings["ConStr"].ConnectionString;
            //Return
            return constr;

        }
    }
}
