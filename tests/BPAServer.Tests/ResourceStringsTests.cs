/*
 * Checks that refusing a session fills the response from the server's text resources. A small
 * ServerBase subclass exposes the response-configuration helper and the credential broker error
 * text to the test. The test refuses with a bad-password reason, then asserts the failure flag,
 * the credential result code, the error text's opening words and that the broker text is
 * non-empty.
 */
using BelveNex.BPAServer;
using BelveNex.Messages.WCF;
using Xunit;

namespace BPAServer.Tests
{
    public class ResourceStringsTests
    {
        private class RefusingServer : ServerBase
        {
            public OpenSessionResponseMessage Refuse(ConnectionRefusedReason Reason)
            {
                OpenSessionResponseMessage theResponse = new OpenSessionResponseMessage();
                // The response goes by ref, so the helper may fill it in place or replace it, and
                // the caller returns whatever it leaves.
                ConfigOpenSessionResponseMessage(ref theResponse, Reason);
                return theResponse;
            }

            public string BrokerErrorText { get { return CredentialBrokerErrorMessage; } }
        }

        [Fact]
        public void RefusedSessionCarriesTheEmbeddedServerAndLoggingTexts()
        {
            RefusingServer theServer = new RefusingServer();

            OpenSessionResponseMessage theResponse = theServer.Refuse(ConnectionRefusedReason.BadPassword);

            Assert.False(theResponse.ResponseResult);
            Assert.Equal(AuthenticationResult.InvalidCredentials, theResponse.AuthenticationResultCode);
            // Only the opening words are checked, so the rest of the resource wording can change
            // without failing the test.
            Assert.StartsWith("The password", theResponse.ResponseErrorText);
            Assert.False(string.IsNullOrEmpty(theServer.BrokerErrorText));
        }
    }
}
