/*
 * Holds one map's unlocked and selected flags as anti-cheat obscured booleans and saves or loads
 * them under per-map keys. The keys end in the map number padded to two digits, so map 3 uses
 * "isUnlockedMedium_03". One load works from an ES2 reader. The other reads obscured prefs and
 * also appends a save-slot string.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MapUnlocks  {
					
	public ObscuredBool	isUnlockedMedium	= false;
	public ObscuredBool	isSelectedEasy		= false;
	public ObscuredBool	isSelectedMedium	= false;
	public ObscuredBool	isSelectedHard	= false;

	/// <summary>
	/// Both properties read and write only the medium fields.
	/// </summary>
	public bool IsSelected{
		set{
			isSelectedMedium = value;
		}

		get{ 
			return isSelectedMedium;
		}
	}

	public bool IsUnlocked{
		set{
			isUnlockedMedium = value;
		}

		get{ 
			return isUnlockedMedium;
		}
	}
	
	
	public MapUnlocks(){
	}
	

	
	/// <summary>
	/// The reader overload reads each key without checking it, so this writer must have stored all
	/// four keys for the map first.
	/// </summary>
	public void saveUnlocks(int mapNumber,ES2Writer writer){

		string mapNumberString = mapNumber.ToString("00");

		writer.Write<bool>(isUnlockedMedium,"isUnlockedMedium_"+mapNumberString);
		writer.Write<bool>(isSelectedMedium,"isSelectedEasy_"+mapNumberString);
		writer.Write<bool>(isSelectedMedium,"isSelectedMedium_"+mapNumberString);
		writer.Write<bool>(isSelectedMedium,"isSelectedHard_"+mapNumberString);

	}
	
	public void loadUnlocks(int mapNumber,ES2Reader reader){

		string mapNumberString = mapNumber.ToString("00");
		
		isUnlockedMedium = reader.Read<bool>("isUnlockedMedium_"+mapNumberString);
		isSelectedMedium = reader.Read<bool>("isSelectedEasy_"+mapNumberString);
		isSelectedMedium = reader.Read<bool>("isSelectedHard_"+mapNumberString);
		isSelectedMedium = reader.Read<bool>("isSelectedMedium_"+mapNumberString);

	}
	
	///// PlayerPrefs
	public void loadUnlocks(int mapNumber,string slotStr){

		string mapNumberString = mapNumber.ToString("00");

		if(ObscuredPrefs.HasKey("isUnlockedMedium_"+mapNumberString+slotStr)){
			isUnlockedMedium = ObscuredPrefs.GetBool("isUnlockedMedium_"+mapNumberString+slotStr);
		}
		
		if(ObscuredPrefs.HasKey("isSelectedEasy_"+mapNumberString+slotStr)){
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedEasy_"+mapNumberString+slotStr);
		}

		if(ObscuredPrefs.HasKey("isSelectedMedium_"+mapNumberString+slotStr)){
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedMedium_"+mapNumberString+slotStr);
		}	

		if(ObscuredPrefs.HasKey("isSelectedHard_"+mapNumberString+slotStr)){
			isSelectedMedium = ObscuredPrefs.GetBool("isSelectedHard_"+mapNumberString+slotStr);
		}
	}

}
