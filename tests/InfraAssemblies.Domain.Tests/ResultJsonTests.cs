/*
 * Checks that Result keeps its side and value when serialized the way the Sync API writes it and
 * deserialized the way its clients read it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Domain.ResultModule;
using Xunit;

namespace InfraAssemblies.Domain.Tests
{
    public class ResultJsonTests
    {
        // The Sync API writes its answers camelCase with type names; its HTTP clients read them
        // back with the default settings.
        private static Result<Exception, T> CrossHttp<T>(Result<Exception, T> result)
        {
            var json = JsonHelper.Serialize(result, CultureInfo.InvariantCulture, true, true);
            // A null culture means the reader uses default settings, unlike the writer.
            return JsonHelper.Deserialize<Result<Exception, T>>(json, (CultureInfo)null);
        }

        [Fact]
        public void Result_KeepsItsSideAndValueAcrossJson()
        {
            // Assigning a list converts it into the success side.
            Result<Exception, List<string>> dns = new List<string> { "DC=corp,DC=local" };
            var success = CrossHttp(dns);
            // Result.Run catches the thrown exception and holds it as the failure.
            var failure = CrossHttp(Result.Run<bool>(() => throw new InvalidOperationException("LDAP server unavailable")));

            Assert.True(success.IsSuccess);
            Assert.Equal(new[] { "DC=corp,DC=local" }, success.Success);
            Assert.True(failure.IsFailure);
            // The exception's message survives the JSON round trip.
            Assert.Equal("LDAP server unavailable", failure.Failure.Message);
        }
    }
}
