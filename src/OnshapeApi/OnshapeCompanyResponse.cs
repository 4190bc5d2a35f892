/*
 * Maps a company record and its nested postal address from the service's JSON. Each property is
 * bound to its camelCase key by JsonProperty, so the C# names can differ from the keys.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeCompanyAddressResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("address")]
        public string Address { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("zip")]
        public string Zip { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("stateCode")]
        public string StateCode { get; set; }
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }
    }

    public class OnshapeCompanyResponse
    {
        /// <summary>
        /// This nested object stays null when the JSON has no "address" key or its value is null.
        /// </summary>
        [JsonProperty("address")]
        public OnshapeCompanyAddressResponse Address { get; set; }
        [JsonProperty("enterpriseBaseUrl")]
        public string EnterpriseBaseUrl { get; set; }
        [JsonProperty("ownerId")]
        public string OwnerId { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("href")]
        public string Href { get; set; }
        [JsonProperty("domainPrefix")]
        public string DomainPrefix { get; set; }
        /// <summary>
        /// The value is read as an int. A missing key leaves it at 0, and a value that is not an
        /// integer makes deserialization throw.
        /// </summary>
        [JsonProperty("enterpriseSubtype")]
        public int EnterpriseSubtype { get; set; }
    }
}
