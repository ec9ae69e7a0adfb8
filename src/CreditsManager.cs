using UnityEngine;

//These “using” commands gives us access to other software created by Unity that we will need to run certain functions

//This is the declaration of our script.
//You can see the very similar looking names on the top.
//This needs to be the same as the file name! If it isn't, it can't run.
public class CreditsManager : MonoBehaviour {
	public GameObject camUI;
	public GameObject onSteam;
	
	// Use this for initialization
	void Start () {
		// Above 1440 pixels wide, the first resolution override stops auto-scaling so the UI keeps
		// its native size instead of stretching. This assumes the camera has at least one
		// override.
		if(Screen.width>1440) camUI.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode=tk2dCameraResolutionOverride.AutoScaleMode.None;
		Cursor.visible=true;
		AudioController.PlayMusic("MusicCredits");
		AudioController.SetCategoryVolume("Music", GlobalData.MusicVolume);
		AudioController.SetCategoryVolume("SFX", GlobalData.SoundVolume);

		//Steam packaging
		if(GlobalData.isLiteVersion) onSteam.SetActive(true);
    }//End Start
    
    // Update is called once per frame
    void Update () {
	    // Input.GetButton stays true for every frame the button is held. Loading the scene
	    // repeatedly is harmless because the scene changes.
	    KeysTest();
	}//End Update
	
	
	void KeysTest(){
		if(Input.GetButton("Cancel")){
			Application.LoadLevel("Intro");
		}//End Cancel
	}


	/// <summary>
	/// No code in this class calls this or the goSite methods. They are invoked by name, so
	/// renaming any of them breaks whatever triggers them.
	/// </summary>
	void BackToIntro(){
		AudioController.Play("Click");
		Application.LoadLevel("Intro");
	}//End BackToIntro

	void goSite(){
		AudioController.Play("Click");
		Application.OpenURL("http://www.game-site.example/");
	}//End goSite

	void goSiteSteam(){
		AudioController.Play("Click");
		Application.OpenURL("http://store.steampowered.com/app/283040");
	}//End goSiteSteam

	void goSiteHumble(){
		AudioController.Play("Click");
		Application.OpenURL("https://www.humblebundle.com/store");
	}//End goSiteHumble

	void goSiteDesura(){
		AudioController.Play("Click");
		Application.OpenURL("http://www.desura.com/games/paper-dungeons");
	}//End goSiteDesura

	void goSiteFacebook(){
		AudioController.Play("Click");
		Application.OpenURL("https://www.facebook.com/paperdungeons?ref=hl");
	}//End goSiteFacebook

	
	
}//End Class
