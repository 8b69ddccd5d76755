/*
 * Shows an upgrade's progress as a lock icon plus three boxes, each drawn by a full or an empty
 * object. updateStats maps level 0 to a locked icon with all boxes empty, and levels 1 to 3 to an
 * unlocked icon with that many boxes filled from the first. Any other level matches no case and
 * leaves every object unchanged.
 */
using UnityEngine;

public class ProgressUpgradeBoxBehaviour : MonoBehaviour
{
	public GameObject iconBoxLockedStateObj;
	public GameObject iconBoxUnlockedStateObj;

	public GameObject box01_fullObj;
	public GameObject box01_emptyObj;

	public GameObject box02_fullObj;
	public GameObject box02_emptyObj;

	public GameObject box03_fullObj;
	public GameObject box03_emptyObj;

	public void updateStats (int currentLevel)
	{

		switch (currentLevel) {
		case 0 :{
				//0 - box locked
				setIconToLocked ();
		
				break;
			}
		case 1 :{
				setIconToUnLocked ();
				box01_fullObj.SetActive (true);
				box01_emptyObj.SetActive (false);

				box02_fullObj.SetActive (false);
				box02_emptyObj.SetActive (true);

				box03_fullObj.SetActive (false);
				box03_emptyObj.SetActive (true);

				break;
			}
		case 2 :{
				setIconToUnLocked ();
				box01_fullObj.SetActive (true);
				box01_emptyObj.SetActive (false);

				box02_fullObj.SetActive (true);
				box02_emptyObj.SetActive (false);

				box03_fullObj.SetActive (false);
				box03_emptyObj.SetActive (true);

				break;
			}
		case 3 :{
				setIconToUnLocked ();
				box01_fullObj.SetActive (true);
				box01_emptyObj.SetActive (false);

				box02_fullObj.SetActive (true);
				box02_emptyObj.SetActive (false);

				box03_fullObj.SetActive (true);
				box03_emptyObj.SetActive (false);

				break;
			}
		}
	}

	/// <summary>
	/// Also resets all three boxes to empty, so case 0 needs no box calls of its own.
	/// </summary>
	void setIconToLocked()
	{
		iconBoxLockedStateObj.SetActive (true);
		iconBoxUnlockedStateObj.SetActive (false);

		box01_fullObj.SetActive (false);
		box02_fullObj.SetActive (false);
		box03_fullObj.SetActive (false);

		box01_emptyObj.SetActive (true);
		box02_emptyObj.SetActive (true);
		box03_emptyObj.SetActive (true);
	}

	/// <summary>
	/// Only swaps the icon; each calling case must set all six box objects itself.
	/// </summary>
	void setIconToUnLocked()
	{
		iconBoxLockedStateObj.SetActive (false);
		iconBoxUnlockedStateObj.SetActive (true);
	}
}
