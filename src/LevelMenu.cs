/*
 * Sets up a level button from saved PlayerPrefs when the object wakes, first fading it to
 * hideColor instantly. Keys are built from the character name and the zero-padded level number. A
 * level more than one past the character's highest saved level is locked and its collider
 * disabled. Otherwise the sprite shows zero to three stars, one for each gems, time or tokens flag
 * saved as the string "true". displayMe and hideMe fade to showColor or hideColor over the given
 * time.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {

    private SpriteRenderer levelSpriteRenderer;
    public playerPrefLevels playerPrefLevel = playerPrefLevels.level01;
    public Sprite locked;
    public Sprite star00;
    public Sprite star01;
    public Sprite star02;
    public Sprite star03;
    public TextMesh starCountText;
    public TextMesh starCountTextShadow;
    public enum playerPrefLevels{level01=1,level02=2,level03=3,level04=4,level05=5};
    public enum playerPrefNames{axl=0,fern=1,milton=2,iggy=3,shred=4}
    public playerPrefNames playerPrefName;
    private string gemsKey;
    private string timeKey;
    private string tokensKey;
    private string levelKey;

    public Color hideColor;
    public Color showColor;

	void Awake () {
        initDisplay();
	}

    void initDisplay() {
        hideMe(0.0f);
        levelSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        string currentPlayerPref = playerPrefName.ToString();
        string level = ((int)playerPrefLevel).ToString();
        // Pads to two digits, so level03 for iggy gives keys such as iggy-03-gems.
        if(level.Length==1){
            level="0"+level;
        }
        string keyBase = currentPlayerPref+"-"+level+"-";
        gemsKey=keyBase+"gems";
        timeKey=keyBase+"time";
        tokensKey=keyBase+"tokens";
        levelKey=currentPlayerPref+"-highest-level";

        int highLevel = PlayerPrefs.GetInt(levelKey);
        // A missing key reads as 0 and negatives are clamped to 0, so with no saved progress only
        // level 1 is open.
        if(highLevel<1){
            highLevel=0;
        }
        // Example: with highest level 2, levels 1 to 3 stay open and levels 4 and 5 are locked.
        if((int)playerPrefLevel > highLevel+1){
            levelSpriteRenderer.sprite = locked;
            gameObject.collider.enabled=false;
        }else{
            gameObject.collider.enabled=true;
            string gems = PlayerPrefs.GetString(gemsKey);
            string time = PlayerPrefs.GetString(timeKey);
            string tokens = PlayerPrefs.GetString(tokensKey);
            int score = 0;
            if(gems=="true"){
                score++;
            }
            if(time=="true"){
                score++;
            }
            if(tokens=="true"){
                score++;
            }
            switch(score){
            case 3:
               levelSpriteRenderer.sprite=star03;
               break;
            case 2:
               levelSpriteRenderer.sprite=star02;
               break;
            case 1:
               levelSpriteRenderer.sprite=star01;
               break;
            case 0:
              levelSpriteRenderer.sprite=star00;
              break;
            }
        }
    }

    public void displayMe(float time){
        setDisplay(showColor,time);
    }
    public void hideMe(float time){
        setDisplay(hideColor,time);
    }

    public void setDisplay(Color color,float time){
        gameObject.ColorTo(color,time,0.0f);
    }
}
