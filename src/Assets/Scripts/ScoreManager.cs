using UnityEngine;

// Legacy score holder (read by showScoreAtTheEnd).
public static class ScoreManager {

	public static int gameScore;
}
