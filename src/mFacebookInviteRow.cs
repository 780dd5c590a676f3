/// <summary>
/// One Facebook friend who can be invited.
/// </summary>
public class mFacebookInviteRow
{
	string _id;
	string _name;
	string _pictureUrl;

	public string Id{
		get{ return _id;}
		set{ _id = value;}
	}
	public string Name{
		get{ return _name;}
		set{ _name = value;}
	}
	public string PictureUrl{
		get{ return _pictureUrl;}
		set{ _pictureUrl = value;}
	}
}
