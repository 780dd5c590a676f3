/*
 * Forwards a room button press to cRoomSelection with this object's room id. During the tutorial,
 * presses are ignored except at the tutorialCardSectionResultButtonClicked step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class eRoomInfo : MonoBehaviour 
{
	int roomId;
	
	void Start()
	{
		// Read once in Start from the rRoomInfo on the same GameObject, so later changes to that
		// roomId are not seen here.
		roomId = gameObject.GetComponent<rRoomInfo>().roomId;
	}

	public void RoomSelected()
	{
        if (Singleton<cTutorial>.Instance.isTutorialMode )
        {
            if( Singleton<cTutorial>.Instance.tutorialSteps == (int)TutorialState.tutorialCardSectionResultButtonClicked)
                Singleton<cAnalytics>.Instance.LogEvent("Tut-19");
        }

        if (Singleton<cTutorial>.Instance.isTutorialMode && Singleton<cTutorial>.Instance.tutorialSteps != (int)TutorialState.tutorialCardSectionResultButtonClicked)
			return;
			
		Singleton<cRoomSelection>.Instance.RoomSelected(roomId);
	}
}
