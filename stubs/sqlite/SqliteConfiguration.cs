// Part of the SQLite stand-in for SQL Server, named by codeConfigurationType in the config file.
// Entity Framework emits the SQL Server function CHARINDEX for string.Contains; SQLite has none, so
// it is registered here, before the first query.
using System;
using System.Data.Entity;
using System.Data.SQLite;

namespace SqliteStandIn
{
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SQLiteFunction.RegisterFunction(typeof(CharIndex));
        }
    }

    /// <summary>
    /// CHARINDEX(needle, haystack): the 1-based place of needle in haystack, 0 when absent.
    /// </summary>
    [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class CharIndex : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) return DBNull.Value;
            return (long)(Convert.ToString(args[1]).IndexOf(Convert.ToString(args[0]), StringComparison.Ordinal) + 1);
        }
    }
}
