/// <summary>
/// One row of the economy file's [ENGINE INFO] section: the computer opponent's chances, one row per
/// room in room order.
/// </summary>
public class mEngineInfo
{
	/// <summary>
	/// Every field is an int that starts at 0, so a chance that is never set reads back as 0. No
	/// field is checked against a range, and nothing here ties one field's value to another's.
	/// </summary>
	int _missingReverseWordProbability;
	int _missingWordWithSProbability;
	/// <summary>
	/// The MissingCommonWords fields run by suffix from 2 up to 8 and end with one 9Plus field,
	/// eight fields in all.
	/// </summary>
	int _missingCommonWords2Probability;
	int _missingCommonWords3Probability;
	int _missingCommonWords4Probability;
	int _missingCommonWords5Probability;
	int _missingCommonWords6Probability;
	int _missingCommonWords7Probability;
	int _missingCommonWords8Probability;
	int _missingCommonWords9PlusProbability;
	/// <summary>
	/// The Missing...Words fields follow the same run of suffixes, 2 to 8 and then 9Plus, again
	/// eight fields.
	/// </summary>
	int _missing2WordsProbability;
	int _missing3WordsProbability;
	int _missing4WordsProbability;
	int _missing5WordsProbability;
	int _missing6WordsProbability;
	int _missing7WordsProbability;
	int _missing8WordsProbability;
	int _missing9PlusWordsProbability;
	/// <summary>
	/// The Words...Probability fields repeat that run once more, so each suffix from 2 to 9Plus
	/// appears exactly once in each of the three runs.
	/// </summary>
	int _words2Probability;
	int _words3Probability;
	int _words4Probability;
	int _words5Probability;
	int _words6Probability;
	int _words7Probability;
	int _words8Probability;
	int _words9PlusProbability;

	/// <summary>
	/// Each property only reads or writes its own field. There are no checks, no rounding and no
	/// side effects, so whatever value is set is read back unchanged.
	/// </summary>
	public int MissingReverseWordProbability{
		get{ return _missingReverseWordProbability;}
		set{ _missingReverseWordProbability = value;}
	}
	public int MissingWordWithSProbability{
		get{ return _missingWordWithSProbability;}
		set{ _missingWordWithSProbability = value;}
	}
	/// <summary>
	/// The MissingCommonWords properties follow, one for each field above, in the same suffix order
	/// from 2 to 9Plus.
	/// </summary>
	public int MissingCommonWords2Probability{
		get{ return _missingCommonWords2Probability;}
		set{ _missingCommonWords2Probability = value;}
	}
	public int MissingCommonWords3Probability{
		get{ return _missingCommonWords3Probability;}
		set{ _missingCommonWords3Probability = value;}
	}
	public int MissingCommonWords4Probability{
		get{ return _missingCommonWords4Probability;}
		set{ _missingCommonWords4Probability = value;}
	}
	public int MissingCommonWords5Probability{
		get{ return _missingCommonWords5Probability;}
		set{ _missingCommonWords5Probability = value;}
	}
	public int MissingCommonWords6Probability{
		get{ return _missingCommonWords6Probability;}
		set{ _missingCommonWords6Probability = value;}
	}
	public int MissingCommonWords7Probability{
		get{ return _missingCommonWords7Probability;}
		set{ _missingCommonWords7Probability = value;}
	}
	public int MissingCommonWords8Probability{
		get{ return _missingCommonWords8Probability;}
		set{ _missingCommonWords8Probability = value;}
	}
	public int MissingCommonWords9PlusProbability{
		get{ return _missingCommonWords9PlusProbability;}
		set{ _missingCommonWords9PlusProbability = value;}
	}
	/// <summary>
	/// The Missing...Words properties follow in the same way, matching their fields suffix by
	/// suffix.
	/// </summary>
	public int Missing2WordsProbability{
		get{ return _missing2WordsProbability;}
		set{ _missing2WordsProbability = value;}
	}
	public int Missing3WordsProbability{
		get{ return _missing3WordsProbability;}
		set{ _missing3WordsProbability = value;}
	}
	public int Missing4WordsProbability{
		get{ return _missing4WordsProbability;}
		set{ _missing4WordsProbability = value;}
	}
	public int Missing5WordsProbability{
		get{ return _missing5WordsProbability;}
		set{ _missing5WordsProbability = value;}
	}
	public int Missing6WordsProbability{
		get{ return _missing6WordsProbability;}
		set{ _missing6WordsProbability = value;}
	}
	public int Missing7WordsProbability{
		get{ return _missing7WordsProbability;}
		set{ _missing7WordsProbability = value;}
	}
	public int Missing8WordsProbability{
		get{ return _missing8WordsProbability;}
		set{ _missing8WordsProbability = value;}
	}
	public int Missing9PlusWordsProbability{
		get{ return _missing9PlusWordsProbability;}
		set{ _missing9PlusWordsProbability = value;}
	}
	/// <summary>
	/// The Words...Probability properties come last, and they too map one to one onto their fields.
	/// </summary>
	public int Words2Probability{
		get{ return _words2Probability;}
		set{ _words2Probability = value;}
	}
	public int Words3Probability{
		get{ return _words3Probability;}
		set{ _words3Probability = value;}
	}
	public int Words4Probability{
		get{ return _words4Probability;}
		set{ _words4Probability = value;}
	}
	public int Words5Probability{
		get{ return _words5Probability;}
		set{ _words5Probability = value;}
	}
	public int Words6Probability{
		get{ return _words6Probability;}
		set{ _words6Probability = value;}
	}
	public int Words7Probability{
		get{ return _words7Probability;}
		set{ _words7Probability = value;}
	}
	public int Words8Probability{
		get{ return _words8Probability;}
		set{ _words8Probability = value;}
	}
	/// <summary>
	/// This property serves the 9Plus field of the Words run. With it, the class has 26 fields and
	/// 26 properties, one property for each field.
	/// </summary>
	public int Words9PlusProbability{
		get{ return _words9PlusProbability;}
		set{ _words9PlusProbability = value;}
	}
}
