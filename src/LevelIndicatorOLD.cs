using UnityEngine;

public class LevelIndicatorOLD : MonoBehaviour {
	
	public GameObject[] careButtons;
	public Texture2D[] myTextures;
	
	//Use the following variable to change the level up criteria
	private int myTaskCategoriesCompleted; 
	
	private int myCurrentLevel;
	
	void Awake ()
	{
		PlayerPrefs.DeleteKey("Shred Level");
		
		if(PlayerPrefs.HasKey("Shred Level")){
			myCurrentLevel = PlayerPrefs.GetInt("Shred Level");
		}else{
			myCurrentLevel = 1;
		}
		setIndicator(myCurrentLevel);
	}
	
	
	
	
	public void setIndicator(int intLevel)
	{
		// Levels are 1-based and map to myTextures[intLevel-1], so level 1 shows the first texture
		// and the valid range is 1 to myTextures.Length.
		if( intLevel < 1 || intLevel > myTextures.Length){
			print("************ Invalid Level. Unable to load Indicator ************");
		}else{
			renderer.material.mainTexture = myTextures[intLevel-1];
		}
	}
	
	
	
	/// <summary>
	/// The count is reset and then filled by each button calling
	/// incrementTaskCategoriesCompletedCount back during SendMessage, which is synchronous, so it
	/// is complete before the test below.
	/// </summary>
	public void updateIndicator()
	{
		
		//Determine what tasks have been completed and increment the myTaskCategories accordingly. 
		myTaskCategoriesCompleted = 0;
				
		foreach (GameObject buttonObj in careButtons) {
				buttonObj.SendMessage("getTaskCompletionState",SendMessageOptions.DontRequireReceiver);	
		}
		
		
		//Evalate int to determine new level indicator
		if(myTaskCategoriesCompleted >= 3){ //This is an example of what a level up test may look like, but you may use any logic you'd like. 
			// The level is not clamped here; going past myTextures.Length only prints the
			// invalid-level message in setIndicator.
			myCurrentLevel++;
		}
		
		setIndicator(myCurrentLevel);
	}
	
	public void incrementTaskCategoriesCompletedCount()
	{
		myTaskCategoriesCompleted++;
	}
	
	public void setNewLevel()
	{
		
	}
}
