/// <summary>
/// Kind of fiend prop, coded as in the economy file's [FIEND PROPS] col 0.
/// </summary>
public enum PropType
{
	Character = 0,
	Headgear = 1,
	Eyewear = 2,
	Neckgear = 3
}
