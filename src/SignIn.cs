/*
 * Draws an IMGUI registration window and checks the email, password and username locally. On
 * success it sends them to a server as a hashed GET request. An empty server reply means success:
 * the credentials are stored in GlobalData and saved, then the menu closes. Any other reply, or a
 * request error, is shown in the window's message label.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class SignIn : MonoBehaviour {

    public GUISkin myGUISkin;
    private int sizeW;
    private int sizeH;

    string PlayerEmail = string.Empty;
	string PlayerPassword = string.Empty;
	string PlayerPassword2 = string.Empty;
    string PlayerName = string.Empty;
    string toggle = "Sign up to use \nthe online features";
    private bool usernameExist = false;
	/// <summary>
	/// Appended last to the hashed string so the server can check the request.
	/// </summary>
	string secretKey = "SECRET_KEY_PLACEHOLDER"; // Edit this value and make sure it's the same as the one stored on the server
	public string addUserURL = "http://www.game-server.example/paperdungeonsdatabase/adduser.php?";
    public GUIStyle style;

    public  bool IsContainSpecialCharacters(string stringToCheck)
    {
        // Matches any character outside the listed set. Register lowercases the email first, so
        // capital letters do not count against it.
        Regex regexToCheckInputFrom = new Regex("[^a-z0-9-.@_]");
        return regexToCheckInputFrom.IsMatch(stringToCheck);
    }

    void Start()
    {
        // Offsets from the screen centre, recomputed only at Start. OnGUI offsets them further
        // when placing the window.
        sizeW = Screen.width/2  - (200);
        sizeH = Screen.height/2  - (200);
        style.normal.textColor = Color.white;
    }

    void OnGUI()
    {
        // Set on every GUI pass while this window is drawn.
        GlobalData.questionAsk = true;
        GUI.skin = myGUISkin;

        GUILayout.BeginArea(new Rect(sizeW - (100), sizeH-(70), 327, 482), "Register", GUI.skin.window);

		GUI.Label(new Rect(22, 56, 64, 28), "Email");
		PlayerEmail = GUI.TextField(new Rect(24, 86, 275, 30), PlayerEmail, 30);

		GUI.Label(new Rect(22, 126, 113, 28), "Password");
		PlayerPassword =  GUI.PasswordField(new Rect(24, 154, 275, 30), PlayerPassword, "*"[0], 30);

		GUI.Label(new Rect(22, 193, 192, 28), "Retype Password");
		PlayerPassword2 = GUI.PasswordField(new Rect(24, 222, 275, 30), PlayerPassword2, "*"[0], 30);

		GUI.Label(new Rect(22, 266, 99, 28), "Username");
		PlayerName = GUI.TextField(new Rect(24, 295, 275, 30), PlayerName, 15);

		GUI.Label(new Rect(24, 347, 400, 80),toggle, style);

		if (GUI.Button(new Rect(214, 434, 96, 28), "Cancel")){
			AudioController.Play("SubClick");
            IntroManager.CancelMenu("Register");
        }

		// Checks run in order and only the first failure is shown: missing "@", a disallowed
		// character, mismatched passwords, a password under 4 characters, then a taken username.
		if (GUI.Button(new Rect(103, 434, 78, 28), "Register")) {
	        PlayerEmail = PlayerEmail.ToLower();
            if (!PlayerEmail.Contains("@"))
			{
				GUI.contentColor = Color.red;
				style.normal.textColor = Color.red;
				toggle = "Email not valid";
                AudioController.Play("NotGood");
            }
            else
                if (IsContainSpecialCharacters(PlayerEmail))
                {
                    style.normal.textColor = Color.red;
                    toggle = "Email not valid";
                    AudioController.Play("NotGood");
                }
            else
                if (PlayerPassword != PlayerPassword2)
            {
                style.normal.textColor = Color.red;
                toggle = "The Password did not match";
                AudioController.Play("NotGood");
            }
            else if (PlayerPassword.Length < 4)
			{
                style.normal.textColor = Color.red;
                toggle = "Password too short \n 4 characters minimum";
                AudioController.Play("NotGood");
            }
            else if (usernameExist)
            {
                style.normal.textColor = Color.red;
                toggle = "Username already exist";
                AudioController.Play("NotGood");
            }

            else PostUser();
        }

        GUILayout.EndArea();
    }

    /// <summary>
    /// Account type is 0 for the lite version and 1 otherwise. It is part of both the request and
    /// the hash.
    /// </summary>
    void PostUser()
    {
        int accounttype;
        if (GlobalData.isLiteVersion)
        {
            accounttype = 0;
        }
        else
        {
            accounttype = 1;
        }
        StartCoroutine(PostUsers(PlayerEmail, PlayerPassword, PlayerName, accounttype));

        
    }
IEnumerator PostUsers(string email, string password, string username, int accounttype){
	// The hash covers the values in the same order as they are concatenated here, with the account
	// type written as a number.
	string hash = GlobalData.Md5Sum(email + password + username + accounttype + secretKey);

    // Overwrites any value assigned to the public field before building the request.
    addUserURL = "http://www.game-server.example/paperdungeonsdatabase/adduser.php?";

    string post_url = addUserURL + "email=" + WWW.EscapeURL(email) + "&password=" + WWW.EscapeURL(password) + "&username=" + WWW.EscapeURL(username) + "&accounttype=" + accounttype + "&hash=" + hash; 
		
	// Post the URL to the site and create a download object to get the result.

	WWW hs_post = new WWW(post_url);	
	style.normal.textColor = Color.green;
    toggle = "Connecting...";
	yield return hs_post; // Wait until the download is done
	
	// A request error is checked first. Otherwise a non-empty body is a server message shown in
	// red, and only an empty body counts as success.
	if (hs_post.error != null)
	{
		style.normal.textColor = Color.red;
		toggle = "There was an error:\n" + hs_post.error;
        AudioController.Play("NotGood");
    }
    else
		if (hs_post.text.Length != 0)
	{
		style.normal.textColor = Color.red;
		string temp = hs_post.text;
        // Inserts a line break every 30 characters, counting breaks already inserted. For example,
        // a 70-character reply becomes lines of 30, 29 and 11 characters.
        if (temp.Length > 30)
        {
            temp = temp.Substring(0, 30) + "\n" + temp.Substring(30);
        }
        if (temp.Length > 60)
        {
            temp = temp.Substring(0, 60) + "\n" + temp.Substring(60);
        }
        if (temp.Length > 90)
        {
            temp = temp.Substring(0, 90) + "\n" + temp.Substring(90);
        }
        AudioController.Play("NotGood");
        toggle = temp;
	}else if(hs_post.text.Length == 0) // user added successfully
        {
            // The credentials are copied into GlobalData before SavePlayerPrefs, so the newly
            // registered account is what gets saved.
            GlobalData.PLAYER_ID = PlayerEmail;
            GlobalData.PLAYER_PASSWORD = PlayerPassword;
            GlobalData.PLAYER_NAME = PlayerName;
            GlobalData.ResetLogIn = true;
            SaveLevel.SavePlayerPrefs();
            AudioController.Play("HealingTile");
            IntroManager.CancelMenu("Register");
	}
}
	
}
