/*
 * Drives one language toggle: turnOff always shows the off visuals, while turnOn switches the
 * localization language and shows the on visuals only if that language exists.
 */
using UnityEngine;
using I2.Loc;

public class LanguageCheckBox : MonoBehaviour
{
		public string languageName;

		public tk2dUIToggleButton toggleBtn;

		public void turnOff ()
		{
				toggleBtn.onStateGO.SetActive (false);
				toggleBtn.offStateGO.SetActive (true);

				toggleBtn.IsOn = false;
		}

		public void turnOn ()
		{
				print ("now trying to turn on language " + languageName);
				print ("localzition manager has this language is " + LocalizationManager.HasLanguage (languageName, true, true));
				// An unknown language name leaves the box off and the current language unchanged.
				if (LocalizationManager.HasLanguage (languageName, true, true)) {
						LocalizationManager.CurrentLanguage = languageName;
						toggleBtn.onStateGO.SetActive (true);
						toggleBtn.offStateGO.SetActive (false);

						toggleBtn.IsOn = true;
				}
		}

		

}
