/*
 * Builds the NHibernate session factory once, lazily, on the first OpenSession call, for
 * PostgreSQL through Npgsql, with the connection string from MELTALIX_DB or a local default.
 * Mappings come from this assembly, and SchemaUpdate then alters the live database schema to match
 * them without printing the script. If building fails, Lazy keeps that exception and every later
 * OpenSession call rethrows it.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using System;

namespace Meltalix.DB
{
    /// <summary>
    /// połączenie z bazą biura (PostgreSQL, MELTALIX_DB); schemat z mapowania
    /// </summary>
    public static class SessionFactory
    {
        private static readonly Lazy<ISessionFactory> factory = new Lazy<ISessionFactory>(Build);

        public static ISession OpenSession()
        {
            return factory.Value.OpenSession();
        }

        private static ISessionFactory Build()
        {
            Configuration cfg = new Configuration();
            cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.PostgreSQL83Dialect).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.Driver.NpgsqlDriver).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString,
                System.Environment.GetEnvironmentVariable("MELTALIX_DB") ?? "Host=localhost;Database=meltalix;Username=postgres;Password=postgres");
            cfg.AddAssembly(typeof(SessionFactory).Assembly);
            new SchemaUpdate(cfg).Execute(false, true);
            return cfg.BuildSessionFactory();
        }
    }
}
