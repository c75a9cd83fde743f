/*
 * Maps a RatingValue to one of four fixed display strings.
 */
namespace BELTARIA.Agent.Common.Utilities
{
    public class RatingString
    {
        public const string Excellent = "Excellent";
        public const string Acceptable = "Acceptable";
        public const string Poor = "Poor";
        public const string None = "None";

        public static string Convert(RatingValue rating)
        {
            RatingValue r = (RatingValue) rating;
            switch (r)
            {
                case RatingValue.Excellent:
                    return Excellent;
                case RatingValue.Acceptable:
                    return Acceptable;
                case RatingValue.Poor:
                    return Poor;
                case RatingValue.None:
                    return None;
                // Any value not listed above is shown as "Excellent".
                default:
                    return Excellent;
            }
        }
    }
}
