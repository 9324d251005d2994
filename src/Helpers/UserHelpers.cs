/*
 * Bridges the signed-in user's claims and the backend API. ValidateUser reads five claims from the
 * identity, puts them with the auction id into a JSON object and POSTs it with a bearer token.
 * ConvertSessionToJsonWebSecurityToken turns the session's claims identity into a signed JWT that
 * API calls can carry. It uses the issuer, thumbprint and audience from the federation
 * configuration and a certificate from the local machine store. ValidateUserNext builds a fixed
 * Information result without using its inputs.
 */
using System;
using System.IdentityModel.Protocols.WSTrust;
using System.IdentityModel.Services;
using System.IdentityModel.Services.Tokens;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using IdentityModel.Client;
using Newtonsoft.Json.Linq;

namespace eAuctions.Web.Helpers
{
    public class UserHelpers
    {
        public static async Task ValidateUser(ClaimsIdentity claimIdentity, string token, string serviceBase, string serviceVersion, string auctionId)
        {
            using (var client = new HttpClient())
            {
                // The full endpoint becomes the base address, so the POST below sends to an empty
                // relative path.
                client.BaseAddress = new Uri(serviceBase + serviceVersion + "user/CreateUser");
                client.SetBearerToken(token);
                // Each claim must be present: FirstOrDefault gives null for a missing one, and
                // reading .Value on it throws NullReferenceException.
                var name =
                    claimIdentity.Claims.FirstOrDefault(c =>
                        c.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name").Value;
                var userCode =
                    claimIdentity.Claims.FirstOrDefault(c =>
                        c.Type == "http://www.alnedex.com/AlneDex.STS.Claim/LoggedInUserCode").Value;
                var userName =
                    claimIdentity.Claims.FirstOrDefault(c =>
                        c.Type == "http://www.alnedex.com/AlneDex.STS.Claim/LoggedInUserName").Value;
                var companyCode =
                    claimIdentity.Claims.FirstOrDefault(c =>
                        c.Type == "http://www.alnedex.com/AlneDex.STS.Claim/LoggedInCompanyCode").Value;
                var companyName =
                    claimIdentity.Claims.FirstOrDefault(c =>
                        c.Type == "http://www.alnedex.com/AlneDex.STS.Claim/LoggedInCompanyName").Value;

                var jsonObject = new JObject
                {
                    {"CompanyCode", companyCode},
                    {"CompanyName", companyName},
                    {"UserCode", userCode},
                    {"Username", userName},
                    {"Name", name},
                    {"AuctionId", auctionId}
                };

                var content = new StringContent(jsonObject.ToString(), Encoding.UTF8, "application/json");
                try
                {
                    // The response is not read, so a non-success status does not raise here; only
                    // transport failures propagate.
                    await client.PostAsync("", content);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public static Controllers.Information ValidateUserNext(ClaimsIdentity claimIdentity, string token, string serviceBase, string serviceVersion)
        {
            return new Controllers.Information
            {
                IsValidOnNext = true,
                IsOwner = false
            };
        }

        public static string ConvertSessionToJsonWebSecurityToken(SessionSecurityToken sessionToken, ClaimsIdentity identity)
        {
            string jwt = null;
            // The cast gives null when the registered session handler is of another type, and the
            // method then returns null.
            var tokenHandler = FederatedAuthentication.FederationConfiguration.IdentityConfiguration.SecurityTokenHandlers[
                    typeof(SessionSecurityToken)] as MachineKeySessionSecurityTokenHandler;

            if (tokenHandler != null)
            {
                var issuerRegistry = (ConfigurationBasedIssuerNameRegistry)tokenHandler.Configuration.IssuerNameRegistry;
                // Only the first configured trusted issuer is used, both for the issuer name and
                // for the certificate thumbprint.
                var issuer = issuerRegistry.ConfiguredTrustedIssuers.First().Value;
                string thumbprint = issuerRegistry.ConfiguredTrustedIssuers.First().Key;
                var audience = tokenHandler.Configuration.AudienceRestriction.AllowedAudienceUris.First().AbsoluteUri;

                X509Certificate2 cert = null;
                var certStore = new X509Store(StoreLocation.LocalMachine);
                try
                {
                    certStore.Open(OpenFlags.ReadOnly);
                    // With validOnly set to true, only certificates that pass chain validation can
                    // match.
                    var certCollection = certStore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, true);
                    // Exactly one match is required; zero or several leave cert null, and the
                    // method returns null.
                    if (certCollection.Count == 1)
                        cert = certCollection[0];
                }
                finally
                {
                    // The store is closed in finally, so it is released even when Find throws.
                    certStore.Close();
                }

                if (cert == null)
                    return null;

                // Create security token
                var credentials = new X509SigningCredentials(cert);
                var tokenDescriptor = new SecurityTokenDescriptor
                {
                    Subject = identity,
                    TokenIssuerName = issuer,
                    AppliesToAddress = audience,
                    SigningCredentials = credentials,
                    Lifetime = new Lifetime(sessionToken.ValidFrom, sessionToken.ValidFrom.AddDays(1))
                };

                // RequireExpirationTime is turned off, so the handler does not demand an
                // expiration when it processes tokens.
                var security = new JwtSecurityTokenHandler { RequireExpirationTime = false };
                var securityToken = security.CreateToken(tokenDescriptor);

                // API call can use security token
                jwt = security.WriteToken(securityToken);
            }

            return jwt;
        }
    }
}
