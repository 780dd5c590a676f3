/// <summary>
/// Holds fixed English text for a rate-us prompt and a follow-up feedback prompt that offers email
/// contact.
/// </summary>
public class kRateUs {

    public const string KEY_RATE_HEADING = "LIKE THIS GAME?";
    public const string KEY_RATE_BODY = "Please rate and help us get better";
    public const string KEY_RATE_US = "Rate us";
    public const string KEY_LATER = "Later";

    /// <summary>
    /// The feedback text follows the same pattern as the rating text: a heading, a body, then one
    /// action label.
    /// </summary>
    public const string KEY_FEEDBACK_HEADING = "FEEDBACK";
    public const string KEY_FEEDBACK_BODY = "We want to hear from you what would it take to make Boggle Clash a 5 star game?";
    public const string KEY_EMAIL_US = "Email us";
}
