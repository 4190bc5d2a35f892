/*
 * Wraps the "items" array of company records so a list response deserializes in one step.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Represents the collection of Companies

    public class OnshapeCompanies
    {
        [JsonProperty("items")]
        public OnshapeCompanyResponse[] Items { get; set; }
    }
}
