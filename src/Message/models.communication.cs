/*
 * Data shapes for gateway diagnostics: name/value pairs, a request that carries a product type and
 * a list of pairs, and two responses, one a list of pairs and one holding two address strings.
 */
using System.Collections.Generic;

namespace com.honeywell.usp.message.models.communication
{
    public class USPDictionary
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class CommonGWDiagnosticsCommandResponse
    {
        public List<USPDictionary> GatewayProps { get; set; } = new List<USPDictionary>();
    }

    public class GatewayDiagnosticsCommandRequest
    {
        public string ProductType { get; set; }

        public List<USPDictionary> GatewayDiagnosticsList { get; set; }
    }

    public class GWDiagnosticsCommandViewIPAddressResponse
    {
        public string BWIPAddresses { get; set; }

        public string RAEIPAddresses { get; set; }
    }
}
