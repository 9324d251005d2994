// Stand-in for WIF's parts that Mono lacks (System.IdentityModel.Services, its configuration) and for the STS sign-in: each request is signed in as the user whose claims the "sts:" appSettings give.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IdentityModel.Services.Tokens;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Claims;
using System.Web;
using System.Xml;

namespace System.IdentityModel.Configuration
{
    public class SystemIdentityModelSection : IConfigurationSectionHandler
    {
        /// <summary>
        /// Hands back the raw XML node, where .NET's SystemIdentityModelSection is a
        /// ConfigurationSection with typed elements; Load below reads this node with XPath.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }
}

namespace System.IdentityModel.Services
{
    public class FederationConfiguration
    {
        public IdentityConfiguration IdentityConfiguration { get; set; }
    }

    public class IdentityConfiguration
    {
        public Dictionary<Type, SecurityTokenHandler> SecurityTokenHandlers { get; set; }
    }

    public static class FederatedAuthentication
    {
        public static readonly SessionAuthenticationModule SessionAuthenticationModule = new SessionAuthenticationModule();

        public static readonly FederationConfiguration FederationConfiguration = Load();

        private static FederationConfiguration Load()
        {
            var section = (XmlNode)ConfigurationManager.GetSection("system.identityModel");
            var registry = new ConfigurationBasedIssuerNameRegistry();
            foreach (XmlElement issuer in section.SelectNodes("identityConfiguration/issuerNameRegistry/trustedIssuers/add"))
                registry.ConfiguredTrustedIssuers.Add(issuer.GetAttribute("thumbprint"), issuer.GetAttribute("name"));
            var audience = new AudienceRestriction();
            foreach (XmlElement uri in section.SelectNodes("identityConfiguration/audienceUris/add"))
                audience.AllowedAudienceUris.Add(new Uri(uri.GetAttribute("value")));
            var handler = new MachineKeySessionSecurityTokenHandler { Configuration = new SecurityTokenHandlerConfiguration { IssuerNameRegistry = registry, AudienceRestriction = audience } };
            var handlers = new Dictionary<Type, SecurityTokenHandler> { { typeof(SessionSecurityToken), handler } };
            return new FederationConfiguration { IdentityConfiguration = new IdentityConfiguration { SecurityTokenHandlers = handlers } };
        }
    }

    public class SessionAuthenticationModule : IHttpModule
    {
        public SessionSecurityToken ContextSessionSecurityToken => (SessionSecurityToken)HttpContext.Current.Items[typeof(SessionSecurityToken)];

        public void Init(HttpApplication context)
        {
            // Signs every request in as the single user built from the sts: appSettings, where
            // WIF's module reads the session cookie and leaves requests without one signed out.
            context.AuthenticateRequest += (sender, e) =>
            {
                var settings = ConfigurationManager.AppSettings;
                var claims = settings.AllKeys.Where(k => k.StartsWith("sts:")).Select(k => new Claim(k.Substring(4), settings[k]));
                var token = new StsSessionToken(new ClaimsPrincipal(new ClaimsIdentity(claims, "Federation")));
                context.Context.Items[typeof(SessionSecurityToken)] = token;
                context.Context.User = token.ClaimsPrincipal;
            };
        }

        public void Dispose()
        {
        }
    }

    public class StsSessionToken : SessionSecurityToken
    {
        private readonly DateTime validFrom = DateTime.UtcNow;

        public StsSessionToken(ClaimsPrincipal principal) : base(principal, new UniqueId(), null, null, DateTime.UtcNow, TimeSpan.FromHours(10), new InMemorySymmetricSecurityKey(new byte[32]))
        {
        }

        public override DateTime ValidFrom => validFrom;
    }
}

namespace System.IdentityModel.Services.Tokens
{
    public class MachineKeySessionSecurityTokenHandler : SessionSecurityTokenHandler
    {
    }
}

namespace System.IdentityModel.Tokens
{
    public class ConfigurationBasedIssuerNameRegistry : IssuerNameRegistry
    {
        public IDictionary<string, string> ConfiguredTrustedIssuers { get; } = new Dictionary<string, string>();

        /// <summary>
        /// A null token gives null here, where .NET's registry throws ArgumentNullException.
        /// </summary>
        public override string GetIssuerName(SecurityToken securityToken)
        {
            string name = null;
            var x509 = securityToken as X509SecurityToken;
            if (x509 != null)
                ConfiguredTrustedIssuers.TryGetValue(x509.Certificate.Thumbprint, out name);
            return name;
        }
    }

    public class JwtSecurityTokenHandler : Jwt.JwtSecurityTokenHandler
    {
        /// <summary>
        /// Only stored; nothing in this class reads it.
        /// </summary>
        public bool RequireExpirationTime { get; set; }

        public Microsoft.IdentityModel.Tokens.SecurityToken CreateToken(SecurityTokenDescriptor descriptor)
        {
            return CreateToken(new Microsoft.IdentityModel.Tokens.SecurityTokenDescriptor
            {
                Subject = descriptor.Subject,
                Issuer = descriptor.TokenIssuerName,
                Audience = descriptor.AppliesToAddress,
                NotBefore = descriptor.Lifetime.Created,
                Expires = descriptor.Lifetime.Expires,
                SigningCredentials = new Microsoft.IdentityModel.Tokens.X509SigningCredentials(((X509SigningCredentials)descriptor.SigningCredentials).Certificate)
            });
        }
    }
}
