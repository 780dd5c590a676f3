/// <summary>
/// Face animations, used as indexes into a fiend's Animator array. 0 is no reaction; 3 and 14 are
/// the tear animators, so they are not faces.
/// </summary>
public enum FiendsAnimIndex
{
	NORMAL = 0,
	ANGRY = 1,
	SOBBING = 2,
	HAPPY = 4,
	ANGRY_EXEG = 5,
	HALF_BLINK = 6,
	LONG_BLINK = 7,
	LONG_LIFE_HAPPY = 8,
	WISEDOM = 9,
	OOOH = 10,
	SAD = 11,
	SAD_2 = 12,
	BLINK = 13
}
