/// <summary>
/// Kind of fiend prop, coded as in the economy file's [FIEND PROPS] col 0.
/// </summary>
public enum PropType
{
	Character = 1,
	Headgear = 2,
	Eyewear = 3,
	Neckgear = 4
}
