using UnityEngine;

public class scr_game_logic : MonoBehaviour {
	
	public int number_of_players = 0;//number of players
	public GUISkin gSkin;
	
	
	public void OnGUI () {
		
		GUI.skin = gSkin;
	//connection states info	
		GUILayout.Label(PhotonNetwork.connectionStateDetailed.ToString());
    	// The player cap of 6 shown here is only display text; the count is kept by the match maker.
    	number_of_players = GetComponent<scr_random_match_maker>().number_of_players;
    	GUI.Label(new Rect(0, 5, 960, 600),"Players: "+number_of_players+"/6", "text2");
	}
	

	
	public void Main () {
	
	}
}
