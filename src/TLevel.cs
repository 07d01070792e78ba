/*
 * Handles the level-select screen. Clicking an icon loads that level's mission into
 * GamePlay.STATIC_MISSION and opens the GamePlay scene, unless a rate or like gate blocks it. The
 * chosen index is kept in a static field that survives the scene load. After a win, tryToSetStars
 * uses it to raise the saved highest level and to record completion and star flags.
 */
using UnityEngine;

public class TLevel : MonoBehaviour {

	private static SuperInt MAXLEVE_ ;
	public static SuperInt MAXLEVE {
		get {
			// Created on first read, starting at 0.
			if(MAXLEVE_ == null )
			{
				MAXLEVE_ = new SuperInt (0,"sddff");
			}			
			return MAXLEVE_ ; 
		}
	}
	// Use this for initialization
	void Start () {
		SoundTheme.SetPlay ();
	}
	
	// Update is called once per frame
	void Update () {
		
	} 
	public void OnClick(MadLevelManager.MadLevelIcon icon){		
		// Level name and mission are set before the gates are checked, so they change even when
		// the level stays locked.
		MadLevelManager.MadLevel.currentLevelName = icon.name ; 
		GamePlay.STATIC_MISSION = st_missionTable.getst_missionByID (icon.levelIndex);
		if (icon.levelIndex == 10 && PlayerInfo .IS_RATE .Get () == 0) {
			
			TW.I.AddWarningYN(string.Empty,"You must rate this game to unlock this level" ,ONClickRate );
		}
		else if (icon.levelIndex == 20 && PlayerInfo .IS_FACE .Get () == 0) {
			
			TW.I.AddWarningYN(string.Empty,"You must like ALNELIN fanpage to unlock this level" ,ONClickFAce );
		}
		else {
			TW.AddLoading(null,0);
			playinglevel = icon.levelIndex ;
			Application.LoadLevel ("GamePlay");
		}
	}

	public void ONClickRate(){
		// The flag is saved before the external action opens, so the next click on level 10 passes
		// the gate.
		PlayerInfo .IS_RATE.SetAndSave (1 );
		TI.ClickRate () ;
	}

	public void ONClickFAce(){
		PlayerInfo .IS_FACE.SetAndSave(1);
		TI.ClickFace ();
	}
	static int playinglevel ;
	public static void tryToSetStars(bool is_win ,int stars )
	{
		if (is_win == true)
		{

			if (playinglevel > MAXLEVE .Get ())
			{				
				MAXLEVE.SetAndSave(playinglevel );
			}
			MadLevelManager.MadLevelProfile.SetCompleted( MadLevelManager.MadLevel.currentLevelName ,true );
			// Star results only ever add flags. A 1-star win sets star_1 only if star_2 is unset,
			// and a 2-star win after an earlier 3-star result leaves all flags as they were.
			if (stars == 1)
			{
				if (MadLevelManager.MadLevelProfile.GetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_2") == false )
					MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_1",true );
			}
			else if (stars == 2 )
			{
				if (MadLevelManager.MadLevelProfile.GetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_3") == false )
				{
					MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_2",true );
					MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_1",true );
				}
			}
			else if (stars == 3)
			{
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_1",true );
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_2",true );
				MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_3",true );
			}


		}

	}

	public void OnClickBack(){		
		Application.LoadLevel ("MainMenu");
	}
}
