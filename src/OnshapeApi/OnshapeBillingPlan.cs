/*
 * Billing plan record read by property name, since no JsonProperty attributes are set;
 * trialPeriodDays is nullable so a missing or null value stays distinct from zero.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeBillingPlan
    {
        public string href { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public int amountCents { get; set; }
        public string interval { get; set; }
        public string description { get; set; }
        public string group { get; set; }
        public string applicationId { get; set; }
        public int? trialPeriodDays { get; set; }
    }
}
