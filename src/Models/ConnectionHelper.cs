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
        /// Always returns the same fixed string built in code and does not read configuration.
        /// </summary>
        public static string ConStr()
        {
            string constr = "Data Source=203.0.113.10,452322;Initial Catalog=SampleDb; User ID=<db-user>;Password=<db-password>";
            //Return
            return constr;

        }
    }
}
