/// <summary>
/// Groups constants for the match HUD: integer indices for character expressions, clip-name strings
/// labelled by the same expressions, and fixed display text for rounds, turns, blitz rounds and
/// match start. Nothing here is computed, and every member is a compile-time constant.
/// </summary>
public class kHud {

    /// <summary>
    /// The fifteen indices run from 0 to 14 with no gaps or repeats, so they fit a fifteen-element
    /// array indexed directly.
    /// </summary>
    public const int IDLE_INDEX = 0;
    public const int ANGRY_INDEX = 1;
    public const int CRYING_INDEX = 2;
    public const int CRYING_CHILD_TEARS_INDEX = 3;
    public const int DANCING_INDEX = 4;
    public const int ANGRY_EXEGERATED_INDEX = 5;
    public const int HALF_EYES_CLOSED_INDEX = 6;
    public const int HALF_EYES_UPPER_CLOSED_INDEX = 7;
    public const int HAPPY_LAUGH_INDEX = 8;
    public const int NERVOUS_INDEX = 9;
    public const int OOOH_INDEX = 10;
    public const int SAD_1_INDEX = 11;
    public const int SAD_2_INDEX = 12;
    public const int THUMBS_UP_INDEX = 13;
    public const int CRYING_CHILD_TEARS_RIGHT_INDEX = 14;

    /// <summary>
    /// Each clip name is an exact string value, so spellings such as HappLaugh and Dancing2 must
    /// stay exactly as written.
    /// </summary>
    public const string ANGRY_CLIP_NAME = "Angry";
    public const string CRYING_CLIP_NAME = "Crying";
    public const string CRYING_TEARS_CLIP_NAME = "Tears1";
    public const string DANCING_CLIP_NAME = "Dancing2";

    public const string ANGRY_EXEGERATED_CLIP_NAME = "AngryExegerated";
    public const string HALF_EYES_CLOSED_CLIP_NAME = "HalfEyesClosed1";
    public const string HALF_EYES_UPPER_CLOSED_CLIP_NAME = "HalfClosedUpper";
    public const string HAPPY_LAUGH_CLIP_NAME = "HappLaugh";
    public const string NERVOUS_CLIP_NAME = "Nervous";
    public const string OOOH_CLIP_NAME = "OOOH";
    public const string SAD_1_CLIP_NAME = "Sad";
    public const string SAD_2_CLIP_NAME = "Sad2";
    public const string THUMBS_UP_CLIP_NAME = "ThumbsUp";
    public const string IDLE_CLIP_NAME = "Idle";

    /// <summary>
    /// ROUND is a bare word with no number, unlike the complete turn and mode banners that follow.
    /// </summary>
    public const string ROUND = "Round";
    public const string YOUR_TURN = "YOUR TURN";
    public const string OPPONENT_TURN = "OPPONENT'S TURN";
    public const string BLITZ_MODE = "BLITZ ROUND";
    public const string INITIALIZING = "Initialising Match";
}
