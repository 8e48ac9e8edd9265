/*
 * Totals the stars one character has earned across levels 1 to 5, one for each gems, time or
 * tokens flag saved as "true". Writes the sum to the text and its shadow.
 */
using UnityEngine;

public class StarCount : MonoBehaviour {

    public enum playerPrefNames{axl=0,fern=1,milton=2,iggy=3,shred=4}
    public playerPrefNames playerPrefName;
    public GameObject plural;
    public TextMesh starCountText;
    public TextMesh starCountTextShadow;
    private string gemsKey;
    private string timeKey;
    private string tokensKey;
    private string levelKey;


    void Awake () {
        initStarCount();

    }

    void initStarCount(){
        
        string currentPlayerPref = playerPrefName.ToString();
        string level = "";
        int score = 0;
        // The loop runs from 5 down to 1, but only the sum is kept, so the order does not change
        // the result, which is at most 15.
        for(int i = 5; i>0; i--){
            level = i.ToString();
            if(level.Length==1){
                level="0"+level;
            }
            gemsKey=currentPlayerPref+"-"+level+"-gems";
            timeKey=currentPlayerPref+"-"+level+"-time";
            tokensKey=currentPlayerPref+"-"+level+"-tokens";
            levelKey=currentPlayerPref+"-highest-level";
            string gems = PlayerPrefs.GetString(gemsKey);
            string time = PlayerPrefs.GetString(timeKey);
            string tokens = PlayerPrefs.GetString(tokensKey);
            if(gems=="true"){
                score++;
            }
            if(time=="true"){
                score++;
            }
            if(tokens=="true"){
                score++;
            }
        }
        // With exactly one star the plural object is hidden so the label reads singular; nothing
        // here turns it back on.
        if(score==1){
            plural.SetActive(false);
        }
        starCountText.text = score.ToString();
        starCountTextShadow.text = score.ToString();
    }
}
