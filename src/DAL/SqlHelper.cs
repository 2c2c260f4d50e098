using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Dapper;
using Npgsql;

namespace App.DAL
{
    /// <summary>
    /// Runs data-layer work on a connection to the database named by the host's "App" connection string.
    /// </summary>
    public static class SqlHelper
    {
        static SqlHelper() => DefaultTypeMap.MatchNamesWithUnderscores = true;

        public static T Run<T>(Func<IDbConnection, T> work)
        {
            using (var c = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["App"].ConnectionString))
                return work(c);
        }

        public static List<T> Query<T>(string sql, object param = null) => Run(c => c.Query<T>(sql, param).ToList());
    }
}
