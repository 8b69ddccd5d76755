/*
 * Holds references, set in the Unity inspector, to the endless end-of-run menu's elements: the
 * leaderboard button, the "you died" and total-score effects and text, and on/off and scale
 * objects for the dead-time, wave and rank rows. The rank row also has loading and offline
 * objects, and there is a highscore stamp. Its shown code has no methods, only public fields for
 * other components to read and set.
 */
using UnityEngine;

public class EndlessWinMenu : MonoBehaviour {
	public tk2dUIItem leaderboardButton;
	
	public tk2dUISpriteAnimator youDiedEffect;
	public tk2dTextMesh youDiedText;
	
	public tk2dTextMesh totalScoreTextMesh;
	public tk2dUISpriteAnimator totalScoreEffect;
	
	

	public GameObject deadForScaleObj;
	public GameObject deadOnObj;
	public GameObject deadOffObj;
	public tk2dUISpriteAnimator deadEffect;
	public tk2dTextMesh deadTimeTextMesh;


	public GameObject waveForScaleObj;
	public GameObject waveOnObj;
	public GameObject waveOffObj;
	public tk2dUISpriteAnimator waveEffect;
	public tk2dTextMesh waveTextMesh;	
	
	
	
	
	public GameObject rankForScaleObj;
	public GameObject rankLoadingObj;
	public GameObject rankOfflineObj;
	public GameObject rankOnObj;
	public GameObject rankOffObj;


	public tk2dUISpriteAnimator rankEffect;
	public tk2dTextMesh rankTextMesh;
	
	
	
	
	
	
	
	
	public GameObject highscoreStamp;
	
	

	/// <summary>
	/// Player 0 fields hold a user name and best all-time score, while player 1 and 2 hold a score
	/// and revive count.
	/// </summary>
	public TextMesh player0UserNameText;
	public TextMesh player0StatsEnemiesKilled;
	public TextMesh player0StatsHighestCombo;
	public TextMesh player0StatsBestAllTimeScore;
	
	public TextMesh player1StatsScore;
	public TextMesh player1StatsEnemiesKilled;
	public TextMesh player1StatsHighestCombo;
	public TextMesh player1StatsNumberOfRevives;
	
	public TextMesh player2StatsScore;
	public TextMesh player2StatsEnemiesKilled;
	public TextMesh player2StatsHighestCombo;
	public TextMesh player2StatsNumberOfRevives;


}
