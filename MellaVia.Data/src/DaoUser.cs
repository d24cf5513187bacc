/*
 * Manages users and their per-system options in the user database through DbUserContext, with a
 * new context in each method. Replacing a user's options takes two calls, RemoveUserOptions and
 * then InsertOptionsUser. The order matters because adding a login, option and system that already
 * exists conflicts with the key set in DbUserContext. UpdateCertificate works against the bunker
 * database instead, through DbBunkerContext.
 */
using Entities.Models;
using Entities.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaVia.Data
{
    public class DaoUser
    {
        /// <summary>
        /// An empty argument disables its filter. userName matches as a substring of either Login
        /// or nombre, while login must match exactly.
        /// </summary>
        public List<User> GetUsers(string userName, string activo, string login)
        {
            DbUserContext ctx = new DbUserContext();

            return ctx.User.Where(m =>
                                        (userName == string.Empty || m.Login.Contains(userName) || m.nombre.Contains(userName)) &&
                                        (activo == string.Empty || m.Activo == activo) &&
                                        (login == string.Empty || m.Login == login)                                        
                                        ).ToList();
        }

        public void InsertUser(User user)
        {
            DbUserContext ctx = new DbUserContext();

            ctx.User.Add(user);
            ctx.SaveChanges();
        }

        public List<Parameter> GetParameters(string tipo, string codigo)
        {
            DbUserContext ctx = new DbUserContext();

            return ctx.Parameter.Where(m =>
                                        (tipo == string.Empty || m.Tipo.Contains(tipo)) &&
                                        (codigo == string.Empty || m.Codigo.Equals(codigo))
                                        ).ToList();
        }

        /// <summary>
        /// Deletes the login's options across every Sistema, not just one system.
        /// </summary>
        public void RemoveUserOptions(string login)
        {
            DbUserContext ctx = new DbUserContext();

            IQueryable<UserOption> userOptions = ctx.UserOption.Where(a => a.Login == login);

            ctx.UserOption.RemoveRange(userOptions);

            ctx.SaveChanges();
        }

        public void InsertOptionsUser(List<UserOption> userOptions)
        {
            DbUserContext ctx = new DbUserContext();

            // An empty list skips SaveChanges; a null list throws on Count.
            if (userOptions.Count > 0)
            {
                foreach (UserOption userOption in userOptions)
                {
                    ctx.UserOption.Add(userOption);
                }

                ctx.SaveChanges();
            }

        }

        public void UpdateUser(User user)
        {
            DbUserContext ctx = new DbUserContext();

            // Login is the key, so at most one row matches; a missing user throws.
            User _user = ctx.User.SingleOrDefault(b => b.Login == user.Login);

            if (_user == null)
            {
                throw new Exception("Certificate not found to update");
            }

            Utils utils = new Utils();

            // Utils.UpdateUser receives the tracked entity by ref, and SaveChanges writes any
            // change it made to it.
            utils.UpdateUser(ref _user, user);

            ctx.SaveChanges();
        }

        public List<Option> GetOptions(string sistema)
        {
            DbUserContext ctx = new DbUserContext();

            return ctx.Option.Where(m => m.Sistema == sistema).ToList();
        }

        /// <summary>
        /// Returns the options of one login in one system, whereas GetOptions lists every option
        /// defined for a system.
        /// </summary>
        public List<UserOption> GetUserOptions(string login, string sistema)
        {
            DbUserContext ctx = new DbUserContext();

            return ctx.UserOption.Where(m => m.Login == login && m.Sistema == sistema).ToList();
        }

        /// <summary>
        /// Takes the same steps as DaoCertificate.UpdateCertificate, but the lookup uses
        /// SingleOrDefault, which throws if more than one row matches the key.
        /// </summary>
        public void UpdateCertificate(Certificate certificate, ref List<string> obs)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            Certificate certificat = ctx.Certificate.SingleOrDefault(b => b.VesselCode == certificate.VesselCode && b.VoyageNo == certificate.VoyageNo && b.VendorRefNo == certificate.VendorRefNo && b.PortUNCode == certificate.PortUNCode && b.Seq == certificate.Seq && b.IdVersion == certificate.IdVersion);

            if (certificat == null)
            {
                throw new Exception("Certificate not found to update");
            }

            Utils utils = new Utils();

            obs.AddRange(utils.CheckUpdatesCertificate(certificat, certificate));

            utils.UpdateCertificate(ref certificat, certificate);

            ctx.SaveChanges();
        }
    }
}
