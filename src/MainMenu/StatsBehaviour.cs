/*
 * Fills a row of StatsSingle pips from two fractions, then can animate the highlighted pips to
 * full.
 */
using UnityEngine;

public class StatsBehaviour : MonoBehaviour 
{
	public StatsSingle[] allSingleStatScripts;



	public void setStats(float fullVal = 0, float highLightVal = 0)
	{
		// default to all empty
		foreach(StatsSingle element in allSingleStatScripts)
		{
			element.setToEmpty();
		}

		// set full stats
		int sizeOfFullStats = (int) (allSingleStatScripts.Length * fullVal);
		for(int i = 0; i < sizeOfFullStats; i++)
		{
			allSingleStatScripts[i].setToFull();
		}

		// set highlighted stats
		int sizeOfFullStats2 = (int) (allSingleStatScripts.Length * highLightVal);
		for(int i = 0; i < sizeOfFullStats2; i++)
		{
			if(allSingleStatScripts[i].currentState == StatsSingle.statStates.empty)
			{
				allSingleStatScripts[i].setToActive();
			}
		}

	}

	public void playGlowAnim()
	{
		foreach(StatsSingle element in allSingleStatScripts)
		{
			if(element.currentState == StatsSingle.statStates.hightlighted)
			{
				element.animateToFull();
			}
		}
	}
	

}
