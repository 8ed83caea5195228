/*
 * Base for classes that tag the log context of an IDataCarrier with licence and token details
 * before they log.
 */
using PrideZa.License.Tools;
using System;

namespace Licensing
{
    internal class TokenLoggingBase
    {
        private readonly IDataCarrier _ide;

        public TokenLoggingBase(IDataCarrier ide)
        {
            _ide = ide;
        }
        protected void LogTokenDetails(string tenant, JwtTokenBase token)
        {
            _ide.LogContext.SetValue(877, "License");

            _ide.LogContext.SetValue(878, "Token");

            // The tenant and the token type are written only when present; a null or empty tenant
            // or a null token is skipped.
            if (!String.IsNullOrEmpty(tenant))
                _ide.LogContext.SetValue(864, tenant);

            if (token != null)
                _ide.LogContext.SetValue(879, token.Type);
        }
    }
}
