/*
 * Describes an Onshape appearance as an RGB colour, a generated flag and an integer opacity, with
 * Json.NET keys.
 */
namespace Monarch.Models
{
    public class OnshapeAppearance
    {
        [Newtonsoft.Json.JsonProperty("color")]
        public OnshapeColor Color { get; set; }

        [Newtonsoft.Json.JsonProperty("isGenerated")]
        public bool IsGenerated { get; set; }

        [Newtonsoft.Json.JsonProperty("opacity")]
        public int Opacity { get; set; }

        public OnshapeAppearance Clone()
        {
            // The colour is cloned too, so the copy never shares its colour object with the
            // original. Color must be non-null here.
            return new OnshapeAppearance()
            {
                Color = Color.Clone(),
                IsGenerated = IsGenerated,
                Opacity = Opacity
            };
        }
    }

    public class OnshapeColor
    {

        [Newtonsoft.Json.JsonProperty("red")]
        public int Red { get; set; }
        [Newtonsoft.Json.JsonProperty("green")]
        public int Green { get; set; }
        [Newtonsoft.Json.JsonProperty("blue")]
        public int Blue { get; set; }

        /// <summary>
        /// Red, Green and Blue are stored as given, with no range check.
        /// </summary>
        public OnshapeColor(int r, int g, int b)
        {
            Red = r; Green = g; Blue = b;
        }

        public OnshapeColor Clone()
        {
            return new(Red, Green, Blue);
        }
    }
}
