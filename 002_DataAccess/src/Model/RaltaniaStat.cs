/*
 * Declares RaltaniaStat, an empty class with only a parameterless constructor.
 */
using System.Data.SqlClient;


namespace DataAccess.Model
{
    public class RaltaniaStat
    {
        public RaltaniaStat() { }

    }
}
