/*
 * Opens and closes the profile view while keeping room selection in step: particles go off and its
 * blocker on when opening, and the blocker goes off again on Close or Destroy.
 */
using DG.Tweening;
using UnityEngine;

public class cUserProfile : Singleton<cUserProfile>
{
	public cUserProfileView userProfileView;

	public void Open()
	{
        userProfileView = new cUserProfileView();

        Singleton<cRoomSelection>.Instance.SetParticleEnable(false);

		userProfileView.Open();

		Singleton<cRoomSelection>.Instance.SetBlockerActive(true);
	}

	public void Close()
	{
        userProfileView.Close();

		Singleton<cRoomSelection>.Instance.SetBlockerActive(false);
	}

	public void Destroy()
	{
		userProfileView.Destroy();

		Singleton<cRoomSelection>.Instance.SetBlockerActive(false);
	}
}
