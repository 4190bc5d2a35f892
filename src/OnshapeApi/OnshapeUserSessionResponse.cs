/*
 * Current user's session: id, name, email, and the company object returned with them.
 */
using Newtonsoft.Json;

namespace OnshapeApi;

public class OnshapeUserSessionResponse
{
    [JsonProperty("company")]
    public OnshapeCompanyResponse Company { get; set; }
    [JsonProperty("email")]
    public string Email { get; set; }
    [JsonProperty("id")]
    public string Id { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
}
