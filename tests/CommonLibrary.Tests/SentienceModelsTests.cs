using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using com.honeywell.usp.Fog.CommonLibrary.SentienceModels;
using Xunit;

namespace CommonLibrary.Tests
{
    public class SentienceModelsTests
    {
        static readonly DataContractJsonSerializer Serializer = new DataContractJsonSerializer(typeof(SystemRegistrationResponse));

        [Fact]
        public void RegistrationResponseIsWrittenAndReadByItsMemberNames()
        {
            var response = new SystemRegistrationResponse
            {
                Path = "gateway/1", UserName = "gw", Password = "pw", ServerType = "Hub", AuthMode = "Sas",
                CredentialType = "Key", Credential = "secret", UseExistingConnection = true, CertificateType = "None", Certificate = "",
            };
            var stream = new MemoryStream();
            Serializer.WriteObject(stream, response);
            var json = Encoding.UTF8.GetString(stream.ToArray());

            // DataContractJsonSerializer escapes "/" as "\/", so the written path reads
            // gateway\/1.
            Assert.Contains("\"Path\":\"gateway\\/1\"", json);
            Assert.Contains("\"UseExistingConnection\":true", json);
            // The reread is done from the written bytes, so this checks the full round trip.
            var reread = (SystemRegistrationResponse)Serializer.ReadObject(new MemoryStream(stream.ToArray()));
            Assert.Equal("gateway/1", reread.Path);
            Assert.Equal("secret", reread.Credential);
            Assert.True(reread.UseExistingConnection);
        }

        [Fact]
        public void APayloadWithoutARequiredMemberIsRefused()
        {
            var json = "{\"Path\":\"gateway\",\"UserName\":\"gw\"}";

            // Only two members are given. The test expects ReadObject to refuse the payload
            // instead of leaving the rest unset.
            Assert.Throws<SerializationException>(() => Serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json))));
        }
    }
}
