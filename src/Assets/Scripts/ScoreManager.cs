/*
 * Holds one game score in a static field shared by all code.
 */
using UnityEngine;

public static class ScoreManager {

	public static int gameScore;
}
